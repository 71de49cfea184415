using UnityEngine;

/// <summary>
/// Contact damage from the boss. It hits only once per component lifetime, because atked is never
/// cleared.
/// </summary>
public class Damage1 : MonoBehaviour
{
    public float MonsterATK;
    public bool Fright;
    public float damagedfloats;

    public float knockbackForce = 6f;
    public float RushknockbackForce = 36f;
    public float RushkupForce = 10f;

    public bool Rushing = false;

    bool atked = false;

    void Start()
    {
        // Rushing is read once at Start, so damage is raised 30% only if the flag is set before
        // the object starts.
        if (Rushing == true)
        {
            MonsterATK *= 1.3f ;
        }
        else
        {
            MonsterATK *= 1.0f;
        }
    }


    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D collision) //must have "isTrigger" with it
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Rigidbody2D playerRigidbody = collision.gameObject.GetComponent<Rigidbody2D>();
            // A player without a Dynamic body gets no knockback or damage.
            if (playerRigidbody == null || playerRigidbody.bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }

            if (atked) return;

            // °ñ¸ö»¡°¢ ¹Þ¾Æï¿½ï¿½, °ø°ÝÀÌ ¸¹¾Æ ¾ÆÇÁ¸é HP°¡ 0ÀÌ ¾Æ³ª´õ¶óµµ Alpha0 Àü±îÁö´Â È­¸éÀ» ÅÂ¿ì¸é µÇ¹Ç·Î
            if (Damaged.Instance.isInvincible || Datasana.Instance.HP <= 0 || Movesana.Instance.shifted == true || Movesana.Instance.Die == true)
            {
                return;
            }

            // Fright selects a push to the right, otherwise to the left. A rush hit sets both
            // speeds at once and launches the player upward.
            if (Fright == true)
            {
                if (Rushing == true)
                {
                    playerRigidbody.velocity = new Vector2(RushknockbackForce, RushkupForce);
                    Damaged.Instance.BALLEff();
                }
                else
                {
                    playerRigidbody.velocity = new Vector2(knockbackForce, playerRigidbody.velocity.y);
                }
            }
            else
            {
                if (Rushing == true)
                {
                    if (Damaged.Instance.isInvincible || Datasana.Instance.HP <= 0 || Movesana.Instance.shifted == true || Movesana.Instance.Die == true)
                    {
                        return;
                    }
                    playerRigidbody.velocity = new Vector2(-RushknockbackForce, RushkupForce);
                    Damaged.Instance.BALLEff();
                }
                else
                {
                    playerRigidbody.velocity = new Vector2(-knockbackForce, playerRigidbody.velocity.y);
                }
                     //[1] ÇÃ·¹ÀÌ¾î ÇÃ·¹ÀÓ ÀÌµ¿¼ö¹°·Î °ø°ÝÇÒ ½Ã º¸½º°¡ ªÑÀûÀû ´ú¶°³¯¾Æ °ø°ÝÇÏ¹Ç·Î.
            }
            // Damage is MonsterATK plus a random amount from -5 to +5. The int Range excludes +6.
            Damaged.Instance.TakeDamage(MonsterATK + Random.Range(-5, +6)); //[2] OnTriggerStay·Î ½ÇÇà½Ã ¸ÅµÚÇÃ¸¶»Ì ¿òÁ÷¿©ÁÙ ¶§ °¢´Þ¼öÁË ¶§ OnTriggerStay , ¾È¿òÁ÷ ModeChange Àü±îÁö Monster¿¡°Ô °ø°ÝÇÒ¶§ 2¹ø »Ì¶ã½¿È¿°ú ÀÖÀ½
            atked = true;
        }
    }
}
