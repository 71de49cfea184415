/*
 * Counts the freeze timer down each frame. While it is positive the body moves freely; at zero,
 * horizontal velocity is cleared every frame while vertical velocity is kept.
 */
using UnityEngine;

public class Sakuramove : MonoBehaviour, IFreezable
{
    public float freeze = 0f;

    public float FreezeTime
    {
        get => freeze;
        set => freeze = value;
    }
    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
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
