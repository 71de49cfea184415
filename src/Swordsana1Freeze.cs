/*
 * Handles what this trigger touches, steered by Mouseca's mouseright flag and Attacksana's four
 * and UP flags as they stand at the moment of the hit. Enemies have their velocity zeroed before
 * the impulse, so the knockback does not add to earlier motion. Tane objects become triggers and
 * get a tiny push.
 */
using UnityEngine;



/// <summary>
/// Attack hitbox. Enemies are stopped, given a freeze time and knocked back along the mouse side;
/// Tane objects are pushed away and returned to their pool.
/// </summary>
public class Swordsana1Freeze : MonoBehaviour
{
    public float knockbackX = 0.1f;//水平擊退強度
    public float knockbackY;
    public static Swordsana1Freeze Instance { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        // Whatever the Inspector holds, the sideways knockback starts as 0.1.
        knockbackX = 0.1f;
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.CompareTag("Enemy"))
        {
            Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();
            IFreezable freezable = collision.gameObject.GetComponent<IFreezable>();
            if (rb == null)
            {
                Debug.Log("rb == null");
            }
            // The collider's object needs both a Rigidbody2D and an IFreezable, or the method
            // returns before any freeze or force.
            if (rb == null || freezable == null)
            {
                Debug.Log("IFreezable == null");
                return;
            }
            
            rb.velocity = Vector2.zero;

            // mouseright sets the sign of the x force, positive when true and negative otherwise;
            // four is checked before UP, so four wins if both are set.
            if (Mouseca.Instance.mouseright)
            {
                //使用4攻
                if (Attacksana.Instance.four == true)
                {
                    freezable.FreezeTime = 0.5f;
                    // Attack four gives a 0.5 s freeze and a fixed impulse of 10 sideways that
                    // ignores knockbackX.
                    Vector2 knockbackForce = new Vector2(10f, 0);
                    rb.AddForce(knockbackForce, ForceMode2D.Impulse);
                }
                //使用上攻
                else if (Attacksana.Instance.UP == true)
                {
                    freezable.FreezeTime = 0.5f;
                    // The up attack gives a 0.5 s freeze, an upward impulse of 10, and only
                    // knockbackX sideways.
                    Vector2 knockbackForce = new Vector2(knockbackX, 10f);
                    rb.AddForce(knockbackForce, ForceMode2D.Impulse);
                }
                else
                {
                    // Any other hit gives a 0.2 s freeze and only the small knockbackX push.
                    freezable.FreezeTime = 0.2f;
                    Vector2 knockbackForce = new Vector2(knockbackX, 0);
                    rb.AddForce(knockbackForce, ForceMode2D.Impulse);
                }
            }
            else
            {
                //使用4攻
                if (Attacksana.Instance.four == true)
                {
                    freezable.FreezeTime = 0.5f;
                    Vector2 knockbackForce = new Vector2(-10f, 0);
                    rb.AddForce(knockbackForce, ForceMode2D.Impulse);
                }
                //使用上攻
                else if (Attacksana.Instance.UP == true)
                {
                    freezable.FreezeTime = 0.5f;
                    Vector2 knockbackForce = new Vector2(-knockbackX, 10f);
                    rb.AddForce(knockbackForce, ForceMode2D.Impulse);
                }
                else
                {
                    freezable.FreezeTime = 0.2f;
                    Vector2 knockbackForce = new Vector2(-knockbackX, 0);
                    rb.AddForce(knockbackForce, ForceMode2D.Impulse);
                }
            }
            
        }
        if (collision.CompareTag("Tane"))
        {
            Collider2D taneCollider = collision.gameObject.CompareTag("Tane") ? collision.gameObject.GetComponent<Collider2D>() : null;
            if (taneCollider != null)
            {
                // As a trigger, the Tane stops colliding physically with solid colliders after the
                // hit.
                taneCollider.isTrigger = true;
            }
            
            // A random vertical jitter of up to ±0.001 beside the 0.007 horizontal impulse keeps
            // pushed Tane objects from all following the same line.
            float randomY = Random.Range(-0.001f, 0.001f);
            Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();
            rb.velocity = Vector2.zero;
            if (Mouseca.Instance.mouseright)
            {
                Vector2 pushForce = new Vector2(0.007f, randomY);
                rb.AddForce(pushForce, ForceMode2D.Impulse);
            }
            else
            {
                Vector2 pushForce = new Vector2(-0.007f, randomY);
                rb.AddForce(pushForce, ForceMode2D.Impulse);
            }
            // The seed goes back to its pool 1.5 s after being hit.
            taneCollider.GetComponent<EffectDelayReturn>().StartCountdown(1.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Awake()
    {
        Instance = this;
    }
}
