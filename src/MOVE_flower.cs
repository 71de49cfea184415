/*
 * Counts FreezeTime down by frame time; once it reaches zero, horizontal velocity is zeroed every
 * frame while vertical velocity is kept.
 */
using UnityEngine;

public class MOVE_flower : MonoBehaviour, IFreezable
{
    public float freeze = 0f;
    private Rigidbody2D rb;

    public float FreezeTime
    {
        get { return freeze; }
        set { freeze = value; }
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>(); // 在Start中初始化
    }

    void Update()
    {
        // While the countdown runs, velocity is left untouched.
        if (freeze > 0)
        {
            freeze -= Time.deltaTime;
        }
        else
        {
            freeze = 0;
            rb.velocity = new Vector2(0, rb.velocity.y);
        }
    }
}
