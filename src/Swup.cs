using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// One-shot slash sweep: the renderer shows for 0.2 s while _Fill_Amount tweens from 1 to 0.6, then
/// it hides again.
/// </summary>
public class Swup : MonoBehaviour
{
    public static Swup Instance { get; set; }

    private Material slashMaterial;
    private Renderer meshRenderer;
    private string Fill_Amount = "_Fill_Amount";

    void Start()
    {
    }
    void Update() { }

    /// <summary>
    /// Lazy init lets PlaySwup run even if it is called before Awake. Using .material gives this
    /// renderer its own material copy.
    /// </summary>
    void EnsureInit()
    {
        if (meshRenderer == null)
            meshRenderer = GetComponent<Renderer>();

        if (slashMaterial == null && meshRenderer != null)
            slashMaterial = meshRenderer.material; // 直接拿 material（沒有 SharedMaterial 話會改到全部）
    }
    void Awake()
    {
        Instance = this;
        EnsureInit();
        // The sweep stays hidden until PlaySwup is called.
        meshRenderer.enabled = false;
    }

    public void PlaySwup()
    {
        EnsureInit();
        meshRenderer.enabled = true;

        // 殺掉舊的 tween，避免並發 & 洗白
        slashMaterial.DOKill();

        // 每次用法先把值清掉（或 SetFloat(End_Value) 也行）
        slashMaterial.SetFloat(Fill_Amount, 1f);

        slashMaterial.DOFloat(0.6f, Fill_Amount, 0.2f)
             .SetEase(Ease.Linear);

        // The hide delay matches the 0.2 s tween, so the sweep vanishes just as the fill reaches
        // 0.6. An earlier sweep's hide is stopped, like its tween above.
        StopAllCoroutines();
        StartCoroutine(MainAttackRoutine());
    }

    IEnumerator MainAttackRoutine()
    {
        yield return new WaitForSeconds(0.2f);
        meshRenderer.enabled = false;
    }
}
