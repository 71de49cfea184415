/*
 * Damages and knocks back a Player-tagged object with a Dynamic Rigidbody2D on every physics step
 * it stays inside this trigger, pushing right when Fright is true and left otherwise.
 */
using UnityEngine;

public class Damage2 : MonoBehaviour
{
    public float MonsterATK;
    public bool Fright;
    public float damagedfloats;
    public float knockbackForce = 4f;

    void Start()
    {
        // Scales the inspector value once at start; for example, 20 becomes 14.
        MonsterATK *= 0.7f;
    }

    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D collision) //must have "isTrigger" with it
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Rigidbody2D playerRigidbody = collision.gameObject.GetComponent<Rigidbody2D>();
            if (playerRigidbody == null || playerRigidbody.bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }

            if (Fright == true)
            {
                playerRigidbody.velocity = new Vector2(knockbackForce, playerRigidbody.velocity.y);
            }
            else
            {
                playerRigidbody.velocity = new Vector2(-knockbackForce, playerRigidbody.velocity.y);
            }
            // Random.Range(-5, +6) gives an integer from -5 to 5, so 14 deals 9 to 19.
            Damaged.Instance.TakeDamage(MonsterATK + Random.Range(-5, +6));
        }
    }
}
