using UnityEngine;

/// <summary>
/// Drives the stamina bar shader from Datasana stamina. _FillAmount and _Polarfloat are rewritten
/// every frame whenever the material exists.
/// </summary>
public class Staminanaka : MonoBehaviour
{
    public static Staminanaka Instance { get; private set; }

    private Material barMaterial;
    private bool wasFull = false;
    private float Timer;
    private Renderer meshRenderer;

    void Start()
    {
        // 嘗試獲取目前的材質，並建立 Material Instance (避免改到原始資產)
        Renderer rend = GetComponent<Renderer>();
        if (rend != null)
        {
            barMaterial = rend.material;
        }

        if(meshRenderer == null)
        {
            meshRenderer = GetComponent<Renderer>();
        }
    }

    void Update()
    {
        // 取得資料
        float currentStamina = Datasana.Instance.Stamina;
        // Example: 30 of 60 stamina gives ratio 0.5 and _Polarfloat Lerp(0.65, 0.682, 0.5) =
        // 0.666.
        float maxStamina = Datasana.Instance.maxStamina;

        // 計算比例 (0.0 ~ 1.0)
        float ratio = Mathf.Clamp01(currentStamina / maxStamina);

        // 計算 Polarfloat：0.65 ~ 0.682 等比例變化
        float dynamicPolar = Mathf.Lerp(0.65f, 0.682f, ratio);

        if (barMaterial != null)
        {
            // 傳給 Shader
            barMaterial.SetFloat("_FillAmount", ratio);

            // ▼▼▼ 把算出來的值傳給 Shader ▼▼▼
            barMaterial.SetFloat("_Polarfloat", dynamicPolar);

            // _FullTime gets Time.time when the ratio reaches 0.95 while wasFull is false. A ratio
            // below 0.95 clears wasFull again.
            if (ratio >= 0.95f && !wasFull)
            {
                barMaterial.SetFloat("_FullTime", Time.time);
                wasFull = true;
            }
            else if (ratio < 0.95f)
            {
                wasFull = false;
                meshRenderer.enabled = true;
            }
        }

        Timer += Time.deltaTime;
        if (Timer >= 0.5f) barMaterial.SetFloat("_IsDanger", -1f);
    }

    /// <summary>
    /// Sets _IsDanger to 0. Update writes -1 again once Timer reaches 0.5 s.
    /// </summary>
    public void TriggerEffect()
    {
        barMaterial.SetFloat("_IsDanger", 0f);
        Timer = 0f; // 重置計時器
    }

    private void Awake()
    {
        // The last Staminanaka to wake becomes Instance.
        Instance = this;
    }
}
