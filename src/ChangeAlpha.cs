/*
 * Sets the attached sprite to white at the inspector alpha once, in Start; changing alpha later
 * has no effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement ;
using TMPro;

public class ChangeAlpha : MonoBehaviour
{
    public float alpha;
    private SpriteRenderer sr;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.color = new Color(1f, 1f, 1f, alpha); // 白色半透明
    }
    void Update()
    {
        
    }

}
