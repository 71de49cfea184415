/*
 * Plays a short burst effect each time the object is enabled. OnEnable gives it a random tilt,
 * picks one of three textures, tweens the material's fill amount from 0 to 1, and starts a
 * coroutine that hides the mesh renderer 0.2 s later. Separately, Start tints the sprite with the
 * alpha value, and Update hides the sprite once it has shown for 3 s. Awake stores the object in
 * the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Busteffect : MonoBehaviour
{
    public static Busteffect Instance { get; set;}

    public Texture2D bust1;
    public Texture2D bust2;
    public Texture2D bust3;
    public int scaleZ = 5; 
    private Material slashMaterial;
    private Renderer meshRenderer;
    string Mtexture = "_Bust";
    string vector = "_Vector2";
    string Fill_Amount = "_Fill_Amount";
    public  float alpha;
    float hideTimer;

    SpriteRenderer sr;

    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        // Only the alpha comes from the inspector field; RGB stays white so the sprite keeps its
        // own colours.
        sr.color = new Color(1f, 1f, 1f, alpha);
    }

    private void Update()
    {
        // hideTimer runs only while the sprite shows, so the sprite hides 3 s after it appears.
        if (sr.enabled == false)
        {
            hideTimer = 0;
        }
        else
            hideTimer += Time.deltaTime;

        if (hideTimer > 3f)   // 3秒後隱藏亮光
        {
            sr.enabled = false;
            hideTimer = 0;
        }
    }
    private void Awake()
    {
        // Every spawned copy overwrites Instance, so it refers to the most recently awakened
        // effect.
        Instance = this;
    }

    public void OnEnable()
    {
        hideTimer = 0;
        // Clears any hide coroutine left from an earlier enable, so only the one started below can
        // switch the renderer off.
        StopAllCoroutines();
        // 取得 MeshRenderer 與 Material
        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<Renderer>();
        }

        // 只在第一次啟用時，取得材質實例（避免修改共享材質）
        if (slashMaterial == null && meshRenderer != null)
        {
            slashMaterial = meshRenderer.material;
        }

        slashMaterial.SetVector(vector, new Vector2(1f, 1f));

        float rotationZ;

        // Random.value lies in 0..1. The 160–200 band is the -20–20 band turned half a turn, so
        // the burst faces the other way.
        if (Random.value > 0.5f)
        {
            // 50% 機率旋轉 -20~20 度
            rotationZ = Random.Range(-20f, 20f);
        }
        else
        {
            // 50% 機率旋轉 160~200 度
            rotationZ = Random.Range(160f, 200f);
        }

        // 設定旋轉
        transform.rotation = Quaternion.Euler(0f, 0f, rotationZ);

        // 隨機決定要用哪一種 Texture
        int randomTextureIndex = Random.Range(0, 3);
        meshRenderer.enabled = true;
        // Stops any fill tween still running on this material so it does not fight the new one
        // started below.
        slashMaterial.DOKill();
        // 根據隨機結果來綁定對應的 Texture 並啟動逐漸出現動畫
        if (randomTextureIndex == 0)
        {
            // The fill time differs per texture (0.1, 0.1666 or 0.2 s), and every one ends by the
            // time MainAttackRoutine hides the renderer at 0.2 s.
            slashMaterial.SetTexture(Mtexture, bust1);
            slashMaterial.SetFloat(Fill_Amount, 0f);
            slashMaterial.DOFloat(1f, Fill_Amount, 0.1f).SetEase(Ease.Linear);
            StartCoroutine(MainAttackRoutine());
        }
        else if (randomTextureIndex == 1)
        {
            slashMaterial.SetTexture(Mtexture, bust2);
            slashMaterial.SetFloat(Fill_Amount, 0f);
            slashMaterial.DOFloat(1f, Fill_Amount, 0.1666f).SetEase(Ease.Linear);
            StartCoroutine(MainAttackRoutine());
        }
        else if (randomTextureIndex == 2)
        {
            slashMaterial.SetTexture(Mtexture, bust3);
            slashMaterial.SetFloat(Fill_Amount, 0f);
            slashMaterial.DOFloat(1f, Fill_Amount, 0.2f).SetEase(Ease.Linear);
            StartCoroutine(MainAttackRoutine());
        }
        else    //隱藏
        {

            meshRenderer.enabled = false;
        }
    }

    /// <summary>
    /// 等待動畫播放完後，0.2秒後隱藏
    /// </summary>
    private IEnumerator MainAttackRoutine()
    {
        // Equals the longest fill tween, so bust3 finishes filling just as it disappears.
        yield return new WaitForSeconds(0.2f);
        // 結束後讓它消失
        meshRenderer.enabled = false;
    }
}
