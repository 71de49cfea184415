/*
 * Controls the tutorial guide. Start hides TextUI when Option.Instance.Guided is already true.
 * Skipguide sets that flag and hides TextUI, so any later Start call sees the guide as done.
 */
using UnityEngine;
using UnityEngine.UI;

public class Guidersachi : MonoBehaviour
{
    public GameObject TextUI;

    public static Guidersachi Instance { get; private set; }


    private void Awake()
    {

        Instance = this;
    }


    void Start()
    {

        if (Option.Instance.Guided)
        {

            if (TextUI != null)
                TextUI.SetActive(false);
        }
        Image image = GetComponent<Image>();
        if (image != null)
        {

            image.alphaHitTestMinimumThreshold = 0.8f; // 只有 alpha >= 0.8 的區域會吃滑鼠事件
            
        }


    }


    void Update()
    {



    }


    public void Skipguide()
    {
        
        Option.Instance.Guided = true;

        if (TextUI != null)
            TextUI.SetActive(false);
    }
}
