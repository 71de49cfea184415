/*
 * Sizes a UI Image bar from Datasana's current stamina every frame, with a fixed height of 12. The
 * width is 186 times the stamina divided by 100, so 50 stamina gives 93 units. Values above 100
 * grow the bar past 186.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Stamina : MonoBehaviour
{
    private float maxStamina;
    private float currentStamina = 186;
    public Image StaminaUI;
    private float Length100Stamina = 186;
    private float fixedHeight = 12f;
    private int level = 1;
    void Start()
    {
        maxStamina = Datasana.Instance.Stamina;
        currentStamina = Datasana.Instance.Stamina;
        
    }
    void Update()
    {
        UpdateSBar();
        if (level != Dataall.Instance.Levelall)
        {
            // A change in Dataall.Instance.Levelall re-reads stamina as the new maximum.
            UpdateLevel();
        }
    }

    private void UpdateLevel()
    {
        level = Mathf.Clamp(Dataall.Instance.Levelall, 1, 10);

        maxStamina = Datasana.Instance.Stamina;
        currentStamina = maxStamina;

    }

    void UpdateSBar()
    {
        currentStamina = Datasana.Instance.Stamina;
        // Negative stamina is floored at 0, so the width never goes negative.
        float fillRatio = Mathf.Max(0,currentStamina) / 100f;
        float newWidth = Length100Stamina * fillRatio;
        float newHeight = StaminaUI.rectTransform.sizeDelta.y;

        newHeight = fixedHeight;
        StaminaUI.rectTransform.sizeDelta = new Vector2(newWidth,newHeight);
    }
}
