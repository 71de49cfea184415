/*
 * Runs the same per-frame HP bar sizing as HP, from Datasana.Instance.HP, but at a fixed height of
 * 78.
 */
using UnityEngine;
using UnityEngine.UI;

public class HPtwo : MonoBehaviour
{
    public Image hpFill;

    private float maxHP;
    private float currentHP = 200f;
    private float unitLengthFor100HP = 200f;
    private float fixedHeight = 78f;
    private int level = 1;

    void Start()
    {
        maxHP = Datasana.Instance.HP;
        currentHP = Datasana.Instance.HP;
    }

    void Update()
    {

        UpdateHPBar();

        // The first comparison is against level 1. A change clamps the stored level to 1..10 and
        // resets maxHP and currentHP from Datasana, and UpdateHPBar reloads currentHP on the next
        // frame anyway.
        if (level != Dataall.Instance.Levelall)
        {
            UpdateLevel();
        }
    }

    void UpdateLevel()
    {
        level = Mathf.Clamp(Dataall.Instance.Levelall, 1, 10);
        maxHP = Datasana.Instance.HP;
        currentHP = maxHP;
    }

    void UpdateHPBar()
    {


        currentHP = Datasana.Instance.HP;

        if (currentHP > 0)
        {
            // 48 HP gives (32 + 48) / 100 × 200 = 160. At 0 HP the other branch gives (10 + 0) /
            // 100 × 200 = 20.
            float hpRatio = Mathf.Max(0f, (32f + currentHP)) / 100f; // 歸一化比例
            float newWidth = unitLengthFor100HP * hpRatio;
            float height = hpFill.rectTransform.sizeDelta.y;
            height = fixedHeight;
            hpFill.rectTransform.sizeDelta = new Vector2(newWidth, height);
        }
        else
        {
            float hpRatio = Mathf.Max(0f, (10f + currentHP)) / 100f; // 歸一化比例
            float newWidth = unitLengthFor100HP * hpRatio;
            float height = hpFill.rectTransform.sizeDelta.y;
            height = fixedHeight;
            hpFill.rectTransform.sizeDelta = new Vector2(newWidth, height);
        }
    }



}
