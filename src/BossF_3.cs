/*
 * Plays a short slash flash on this object's renderer, reachable through the static Instance set
 * in Awake. PlayFlash shows the renderer, snaps the material's _Fill_Amount to 1 and tweens it
 * down to 0.7 over Flshtime. A coroutine then hides the renderer 0.4 s later.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BossF_3 : MonoBehaviour
{
    // 設定時間：演出非常快
    public float Flshtime = 0.333f;

    private string Fill_Amount = "_Fill_Amount";
    private Material slashMaterial; 
    private Renderer meshRenderer; 
    private Coroutine hideRoutine;

    public static BossF_3 Instance { get; set; }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void EnsureInit()
    {
        if (meshRenderer == null) meshRenderer = GetComponent<Renderer>();
        // Renderer.material returns this renderer's own material instance, so the tween changes
        // only this flash.
        if (slashMaterial == null && meshRenderer != null) slashMaterial = meshRenderer.material; 
    }
    void Awake() 
    { 
        Instance = this; 
        EnsureInit();
        // Stays hidden until the first PlayFlash.
        meshRenderer.enabled = false;
    }
    public void PlayFlash()
    {
        EnsureInit();

        meshRenderer.enabled = true;

        // 1. 清除舊動畫 (很重要，確保關掉動畫後下次還能再播)
        slashMaterial.DOKill();
        
        // 2. 瞬間暴亮
        slashMaterial.SetFloat(Fill_Amount, 1);
        
        // 3. 衰退 (1.0 -> 0.7)
        slashMaterial.DOFloat(0.7f, Fill_Amount, Flshtime).SetEase(Ease.Linear);
        if (hideRoutine != null) StopCoroutine(hideRoutine);
        hideRoutine = StartCoroutine(MainAttackRoutine());

        
    }
     IEnumerator MainAttackRoutine()
    {
                // Hides just after the 0.333 s tween. A new PlayFlash stops the earlier timer first.
                yield return new WaitForSeconds(0.4f);
                // The 0.4 s is fixed, so a Flshtime longer than that is cut short by this hide.
                meshRenderer.enabled = false;
    }
}
