/*
 * Applies hits to the player. TakeDamage checks guard flags on Datasana and Movesana, lowers the
 * shared HP, shows a pooled effect, plays an FMOD one-shot and shakes the camera. It then either
 * starts the invincibility routine, which holds isInvincible and so blocks both TakeDamage and
 * BALLEff, or calls Die. Die freezes the Rigidbody2D at once or after landing, and DieSTOP later
 * shows the death UI and sets the time scale to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using Random = UnityEngine.Random;

public class Damaged : MonoBehaviour
{
    public static Damaged Instance { get; private set; }
    public static Action OnDeath;

    public float invincibilityDuration = 0.5f;
    public bool isInvincible = false;

    public GameObject BALLeffectfab;
    public GameObject ESCstop;
    public GameObject YOUDIED;

    private GameObject currentBall;
    private Coroutine invincibility;
    private SpriteRenderer sr;
    private Rigidbody2D rb;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
    }

    public void TakeDamage(float damage)
    {
        if (isInvincible || Datasana.Instance.HP <= 0 || Movesana.Instance.shifted || Movesana.Instance.Die) return;

        //HP
        Datasana.Instance.HP -= damage;
        // Keeps HP in 0..maxHP; a negative damage value heals but never past maxHP.
        Datasana.Instance.HP =
            Mathf.Clamp(Datasana.Instance.HP, 0f, Datasana.Instance.maxHP);

        //傷害特效
        Vector3 effectPos = transform.position + new Vector3(-0.25f, 0, 0);
        GameObject dmgEffect = Objectpool.Instance.DamagedEffectPool.Get();
        dmgEffect.transform.position = effectPos;
        dmgEffect.transform.rotation = Quaternion.identity;
        StartCoroutine(ReleaseEffectGeneric(dmgEffect, 0.3f, Objectpool.Instance.DamagedEffectPool));

        //傷害音效
        RuntimeManager.PlayOneShot("event:/Damaged0", this.transform.position);

        //鏡頭畫面震動
        Cameracol.Instance.TriggerShake(0.25f, 0.3f, 2f);

        // The death check comes after the clamp, so it fires exactly when this hit brings HP to 0.
        if (Datasana.Instance.HP <= 0) Die();
        else invincibility = StartCoroutine(InvincibilityRoutine());
    }//被打到減血

    public void BALLEff()
    {
        if (isInvincible || Datasana.Instance.HP <= 0 || Movesana.Instance.shifted || Movesana.Instance.Die) return;
        // Only one ball effect plays at a time: a new one is skipped while the previous pooled
        // object is still active.
        if (currentBall != null && currentBall.activeInHierarchy)
            return; //避免重疊

        RuntimeManager.PlayOneShot("event:/RBvelo0", this.transform.position);

        Vector3 effectPos = transform.position + new Vector3(-0.25f, 0, 0);
        currentBall = Objectpool.Instance.DamagedBALLeffPool.Get();
        currentBall.transform.position = effectPos;
        currentBall.transform.rotation = Quaternion.identity;
        StartCoroutine(ReleaseEffectGeneric(currentBall, 1.6f, Objectpool.Instance.DamagedBALLeffPool));
    }//紅球特效

    IEnumerator InvincibilityRoutine()
    {
        isInvincible = true;

        //受傷動畫
        Movesana.Instance.isDamaged = true;

        Color originalColor = sr.color;
        // Hue 0, full saturation and value 0.9 give RGB (0.9, 0, 0); alpha 0.5 makes it half
        // transparent.
        Color damagedColor = Color.HSVToRGB(0f, 1f, 0.9f);
        damagedColor.a = 0.5f;
        sr.color = damagedColor;
        //亮紅
        yield return new WaitForSeconds(0.1f);
        Movesana.Instance.isDamaged = false;
        //回原色
        sr.color = originalColor;

        // The timer steps 0.25 per pass while each pass waits 0.15 s, so with the default 0.5
        // there are two passes (timer 0 and 0.25), about 0.3 s of blinking after the 0.1 s red
        // flash.
        for (float timer = 0; timer < invincibilityDuration; timer += 0.25f)//無敵時間 閃爍開關畫面
        {
            // Toggling rather than disabling hides the sprite for 0.05 s when it was visible.
            sr.enabled = !sr.enabled;
            yield return new WaitForSeconds(0.05f);
            sr.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }

        sr.enabled = true;
        isInvincible = false;
    }//無敵時間

    /// <summary>
    /// On the ground the body freezes at once. In the air the invincibility blink is stopped and the
    /// freeze waits until landing; the pooled effects still go back to their pools.
    /// </summary>
    void Die()
    {
        BGMplayer.Instance.PauseBGM();
        Movesana.Instance.Die = true;
        if (Movesana.Instance.isGrounded)
        {
            rb.bodyType = RigidbodyType2D.Static;
        }
        else
        {
            // In the air the blink routine is stopped, so it no longer toggles the sprite or
            // resets isInvincible.
            if (invincibility != null) StopCoroutine(invincibility);
            StartCoroutine(WaitUntilGrounded());
        }
        // Runs in both branches; the 0.5 s wait uses scaled time, which DieSTOP itself sets to
        // zero only afterward.
        StartCoroutine(DieSTOP(0.5f));
    }

    IEnumerator WaitUntilGrounded()
    {
        while (!Movesana.Instance.isGrounded)
        {
            yield return null; // 每幀檢查
        }
        // 等到落地後，才暫停物理
        rb.bodyType = RigidbodyType2D.Static;
    }//等到落地判定

    void Awake()
    {
        Instance = this;
    }

    IEnumerator DieSTOP(float duration)
    {
        yield return new WaitForSeconds(duration);

        if (ESCstop != null)
        {
            ESCstop.SetActive(true);
        }
        if (YOUDIED != null)
        {
            YOUDIED.SetActive(true);
        }
        Time.timeScale = 0;
        ESCSTOP.Instance.isPaused = true;
    }//死亡時全部停止

    IEnumerator ReleaseEffectGeneric(GameObject effect, float delay, UnityEngine.Pool.IObjectPool<GameObject> targetPool)
    {
        yield return new WaitForSeconds(delay);

        // Skips the release if the effect object or the pool is gone by then.
        if (effect != null && targetPool != null)
            targetPool.Release(effect);
    }
}
