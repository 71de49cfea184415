/*
 * Enemy attack hitbox. While a Player-tagged dynamic body overlaps it, each physics step sets the
 * player's horizontal velocity to knockbackForce in the Fright direction and calls
 * Damaged.Instance.TakeDamage. This is skipped while the player is invincible, shifted, dead or at
 * zero HP.
 */
using UnityEngine;

public class Monstercolli : MonoBehaviour
{
    public float MonsterATK;
    public bool Fright;
    public float knockbackForce = 2f;
    public float damagedfloats;
    void Start()
    {
        // 先用關卡數值
        MonsterATK = Onedata.Instance.MonsterATK * 1;
    }
    void Update()
    {
       

    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Rigidbody2D playerRb = collision.gameObject.GetComponent<Rigidbody2D>();
            if (playerRb == null || playerRb.bodyType != RigidbodyType2D.Dynamic)
            {
                return; // 跳過這個碰撞，不擊退、不減血
            }

            if (Damaged.Instance.isInvincible || Datasana.Instance.HP <= 0f || Movesana.Instance.shifted || Movesana.Instance.Die)
            {
                return;
            }

            if (Fright)
                playerRb.velocity = new Vector2( knockbackForce , playerRb.velocity.y);
            else
                playerRb.velocity = new Vector2( -knockbackForce , playerRb.velocity.y);
            // Random.Range with int arguments excludes the upper bound, so damage ranges from
            // MonsterATK − 5 to MonsterATK + 3.
            Damaged.Instance.TakeDamage(MonsterATK + Random.Range(-5,4));
        }
    }
    
}
