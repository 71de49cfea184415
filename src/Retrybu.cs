/*
 * A retry button that respawns the player when ReloadCurrentScene is called. If Savepoint reports
 * a save and the boss is not dead, it raises the static OnGameRetry event and moves the player to
 * saveposition. It then hides the death screen, restarts the BGM, resets the boss HP via
 * SendMessage, refills HP and stamina, and unpauses. Otherwise it reloads the active scene.
 * Pointer enter and exit swap the child label between two colours.
 */
using DG.Tweening;
using FMODUnity;
using Steamworks;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Retrybu : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Vector2 saveposition = new Vector2(13, 44);
    public GameObject ESCstop;
    public static event Action OnGameRetry;
    public GameObject Bossbust;
    public GameObject YOUDIED;
    private TextMeshProUGUI _text;
    public GameObject Boss;
    public GameObject BossHPrim;
    public GameObject BossHPnaka;
    private GameObject Pplayer;

    [SerializeField] private Color normalColor = Color.black;
    [SerializeField] private Color highlightColor = Color.white;
    void Awake()
    {
        // Only pixels with alpha of at least 0.5 receive pointer events, so transparent corners of
        // the button sprite are not clickable.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.5f;
        _text = GetComponentInChildren<TextMeshProUGUI>();   // หา Text ลูก
        _text.color = normalColor;                     // ตั้งแต่แรก = ดำ
    }
    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
    }
    public void ReloadCurrentScene()
    {
        RuntimeManager.PlayOneShot("event:/UIbutton");
        
        // SkillUI.Update recomputes the fill from the skill's cooldown fields every frame, so the
        // zero fill set here lasts only until the next frame.
        F_skill.Instance.CDtime = 999f;
        R_skill.Instance.CDtime = 999f;
        SkillUI.Instance._fillImage.fillAmount = 0f;  


        // An in-place respawn needs a saved point and a living boss; any other case falls through
        // to a full scene reload.
        if (Savepoint.Instance.Saveed && !Savepoint.Instance.bossdie)
        {
            RetryGame();

            // 🔹 หา Player ใหม่ทุกครั้ง
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null)
            {
                if (player.TryGetComponent<Rigidbody2D>(out Rigidbody2D rb))
                {
                    // The body is made Dynamic and its velocity is cleared before it is moved, so
                    // the player does not carry momentum from the death into the respawn.
                    rb.bodyType = RigidbodyType2D.Dynamic;
                    rb.velocity = Vector2.zero;
                    rb.position = saveposition;
                }

                player.transform.position = saveposition;
            }

            if (YOUDIED != null)
            {
                YOUDIED.SetActive(false);
            }

            BGMplayer.Instance.PlayBGM("event:/BGMEvent2");
            BossHPAlpha();
            Movesana.Instance.Die = false;
            Datasana.Instance.HP = Datasana.Instance.maxHP;
            Datasana.Instance.Stamina = Datasana.Instance.Staminafull;

            if (ESCstop != null) ESCstop.SetActive(false);
            Time.timeScale = 1f;
            ESCSTOP.Instance.isPaused = false;
        }
        else
        {
            // Time.timeScale is global and is not reset by loading a scene, so a paused game would
            // stay frozen after the reload without the next line.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            Time.timeScale = 1f;
        }
    }

    public void BossHPAlpha()
    {
        // DontRequireReceiver means a target without a matching method is skipped silently instead
        // of logging an error.
        Boss.SendMessage("ResetHP", SendMessageOptions.DontRequireReceiver);
        BossHPrim.SendMessage("Alpha0", SendMessageOptions.DontRequireReceiver);
        BossHPnaka.SendMessage("Alpha0", SendMessageOptions.DontRequireReceiver);
    }

    public void RetryGame()
    {
        // The null-conditional invoke makes the call harmless when nothing has subscribed.
        OnGameRetry?.Invoke();
    }

    void Update()
    {

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_text != null)
        {
            _text.color = highlightColor;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (_text != null)
        {
            _text.color = normalColor;
        }
    }
}
