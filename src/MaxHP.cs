/*
 * Writes Datasana.Instance.maxHP into hpText every frame, truncated to a whole number before
 * display.
 */
using UnityEngine;
using TMPro;

public class MaxHP : MonoBehaviour
{
    public TextMeshProUGUI hpText; 

    private float maxHP;
    private int level = 0;

    void Start()
    {
        maxHP = (int)Datasana.Instance.maxHP;
        RefreshHPText();
    }

    void Update()
    {

      

        RefreshHPText();
    }






    public void UpdateLevel()
    {
        level = Mathf.Clamp(Dataall.Instance.Levelall, 1, 10);
        maxHP = Datasana.Instance.maxHP;
    }

    void RefreshHPText()
    {
        // Casting to int and storing the result as a float makes ToString print 150 for 150.8,
        // with no decimals.
        maxHP = (int)Datasana.Instance.maxHP;

        if (hpText != null)
        {
            hpText.text = maxHP.ToString();
        }
    }


}
