using UnityEngine;
using System.Collections;

/// <summary>
/// 綁定在需要震動的物件上 (例如畫布上的某個 GameObject 或 Image)
/// </summary>
public class StaminaShake : MonoBehaviour
{
    public static StaminaShake Instance { get; private set; }

    private void Awake()
    {
        // The last StaminaShake to wake becomes Instance.
        Instance = this;
    }

    /// <summary>
    /// Captured in Start. Every shake offsets from it and puts the object back on it.
    /// </summary>
    private Vector3 originalPos;
    private Coroutine currentEffectCoroutine; // 管理當前協程

    private Renderer meshRenderer;

    void Start()
    {
        // 記住原始位置，震動完要回原位
        originalPos = transform.localPosition;

        if (meshRenderer == null)
        {
            meshRenderer = GetComponent<Renderer>();
        }
    }

    void Update()
    {
        float currentStamina = Datasana.Instance.Stamina;
        float maxStamina = Datasana.Instance.maxStamina;

        float ratio = Mathf.Clamp01(currentStamina / maxStamina);

        if (ratio < 1f && meshRenderer != null)
        {
            meshRenderer.enabled = true;
        }
    }

    /// <summary>
    /// 觸發瀕危震動 (強烈且持續)
    /// </summary>
    public void TriggerDangerEffect()
    {
        // 如果正在震動，先停止
        if (currentEffectCoroutine != null) StopCoroutine(currentEffectCoroutine);
        // Stopping the stored run first keeps two shakes from writing localPosition at once.
        currentEffectCoroutine = StartCoroutine(DangerSequence(duration: 0.5f));
    }

    // 瀕危：持續震動一段時間 (0.5秒)
    public void TriggerEffect()
    {
        // Stored like TriggerDangerEffect's, so a run is stopped before another starts and none overlap.
        if (currentEffectCoroutine != null) StopCoroutine(currentEffectCoroutine);
        currentEffectCoroutine = StartCoroutine(DangerSequence(duration: 0.5f));
    }

    // 瀕危震動邏輯
    IEnumerator DangerSequence(float duration)
    {
        float elapsed = 0f;

        // Moves up to 8 local units each frame for 0.5 s, which is about 30 frames at 60 fps.
        while (elapsed < duration)
        {
            // 震動幅度
            float magnitude = 8f;

            // 隨機位置 (Random.insideUnitCircle 提供 2D 平面上的隨機點)
            transform.localPosition = originalPos + (Vector3)Random.insideUnitCircle * magnitude;

            elapsed += Time.deltaTime;
            yield return null; // 等待下一幀
        }

        // 結束後回歸原位
        transform.localPosition = originalPos;
        // Cleared so a finished run is not stopped again.
        currentEffectCoroutine = null;
    }
}
