/*
 * Shows the player's HP from Datasana as whole-number text, refreshed every frame.
 */
using UnityEngine;
using TMPro;

public class CHP : MonoBehaviour
{
    public TextMeshProUGUI hpText; 
    private int currentHP;

    void Start()
    {
        currentHP = (int)Datasana.Instance.HP;
        RefreshHPText();
    }

    void Update()
    {
         
        RefreshHPText();
    }

    void RefreshHPText()
    {

        currentHP = (int)Datasana.Instance.HP;
        // The cast truncates toward zero, so 12.9 shows 12, and -5.5 becomes -5 and then 0.
        if (currentHP < 0) currentHP = 0;

        if (hpText != null)
        {
            hpText.text = currentHP.ToString();
        }
    }


}
