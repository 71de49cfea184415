/*
 * Drives a boss health bar by resizing its RectTransform width between minvalue and maxvalue.
 * Start shows the bar full, then half a second later copies the boss HP from Onedata. Raising the
 * static OnStartAnimation refills the bar and, two seconds on, lets Update follow BosscurrentHP
 * every frame. OnSetAnimating toggles isAnimating to freeze that tracking, and both static events
 * reach every enabled instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class BossHPmask : MonoBehaviour
{

    public float BosscurrentHP;
    public float BossMAXHP;

    public float minvalue = 120f;  // 最小寛度
    public float maxvalue = 3080f; // 最大寛度
    public float currentWidth;
    private RectTransform rectTransform;

    public bool started = false;    // 控制是否開始血量變化

    public bool isAnimating = false; // 是否在播放動畫（血條變長中）

    public static event Action OnStartAnimation;     // 結界開啟時呼叫
    public static event Action<bool> OnSetAnimating; // 設定 isAnimating

    private void Start()
    {

        if (rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }


        rectTransform.sizeDelta = new Vector2(maxvalue, rectTransform.sizeDelta.y);

        if (Onedata.Instance != null)
        {


            StartCoroutine(StartCD(0.5f));
        }
    }

    private void Update()
    {
        if (started && !isAnimating) // 只有在允許更新且不是動畫中時，才動態更新血量
        {
            // At zero or below, the bar shrinks to width 0 rather than to minvalue, which is the
            // smallest width UpdateHP can give.
            if (BosscurrentHP <= 0)
            {
                rectTransform.sizeDelta = new Vector2(0, rectTransform.sizeDelta.y);
            }
            else
            {
                float t = Mathf.Clamp01(BosscurrentHP / BossMAXHP);
                // With the default widths, half health gives 120 + 0.5 × 2960 = 1600.
                currentWidth = minvalue + t * (maxvalue - minvalue);
                rectTransform.sizeDelta = new Vector2(currentWidth, rectTransform.sizeDelta.y);
            }

        }
    }

    public void UpdateHP(float receivedHP)
    {
        BosscurrentHP = receivedHP;

        float t = Mathf.Clamp01(BosscurrentHP / BossMAXHP);
        int currentWidth = Mathf.RoundToInt(minvalue + t * (maxvalue - minvalue));

        if (rectTransform != null)
        {
            rectTransform.sizeDelta = new Vector2(currentWidth, rectTransform.sizeDelta.y);
        }
    }


    public void startnow()
    {
        StartCoroutine(Startnow(2f));
    }



    IEnumerator StartCD(float duration)
    {

        yield return new WaitForSeconds(duration);
        // Read only after the delay, so Onedata must hold the boss HP by then.
        BossMAXHP = Onedata.Instance.BossHP;
        BosscurrentHP = Onedata.Instance.BossHP;

    }

    IEnumerator Startnow(float duration)
    {
        // Snaps the bar to full before the wait. started stays false meanwhile, so Update does not
        // overwrite it.
        UpdateHP(BossMAXHP);
        yield return new WaitForSeconds(duration);

        started = true;

    }


    // 訂閱事件（在 OnEnable）
    void OnEnable()
    {
        OnStartAnimation += startnow;
        OnSetAnimating += SetAnimating;

    }





    // 取消訂閱事件（在 OnDisable）
    void OnDisable()
    {
        OnStartAnimation -= startnow;
        OnSetAnimating -= SetAnimating;

    }

    public void SetAnimating(bool value)
    {
        isAnimating = value;
    }



}
