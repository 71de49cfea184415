/*
 * Knocks back any enemy whose collider enters this trigger, in the direction Mouseca reports. It
 * gives an immediate horizontal impulse, then 0.03 s later a fresh impulse with both horizontal
 * and vertical parts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FreezeSwordsana : MonoBehaviour
{
    public float knockbackX = 0.1f;  // 橫向擊退力
    public float knockbackY;  // 縱向擊退力
    [SerializeField]
    private float freeze = 0.05f;      // 停頓凍結時間
    public float Freeze { get { return freeze; } }
    public static FreezeSwordsana Instance { get; set; }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Rigidbody2D enemyRb = collision.GetComponent<Rigidbody2D>();

            if (enemyRb == null)
            {
                return;
            }

            // The coroutine runs only to its first yield before returning, so the push below still
            // happens this frame and the delayed part follows 0.03 s later.
            StartCoroutine(WaitAndKnockback(enemyRb));
            enemyRb.velocity = Vector2.zero;  // 先把速度歸零，避免之前的速度影響結果
            if (Mouseca.Instance.mouseright == true)
            {
                Vector2 knockback = new Vector2(knockbackX, 0f);
                enemyRb.AddForce(knockback, ForceMode2D.Impulse);
            }
            else if (Mouseca.Instance.mouseright == false)
            {
                Vector2 knockback = new Vector2(-knockbackX, 0f);
                enemyRb.AddForce(knockback, ForceMode2D.Impulse);
            }
        }
    }
    private IEnumerator WaitAndKnockback(Rigidbody2D rb)

    {
        yield return new WaitForSeconds(0.03f);
        if (rb != null)
        {
            // Direction is read again here, so it follows the mouse side at that moment, not at
            // the hit. Zeroing velocity first discards whatever the first push left, so the
            // lasting motion comes from this impulse.
            float dirSign = Mouseca.Instance.mouseright ? 1f : -1f;
            rb.velocity = Vector2.zero;  // 清空，以確保加在 OnHit 上沒有先前的速度影響
            rb.AddForce(new Vector2(knockbackX * dirSign, knockbackY), ForceMode2D.Impulse);
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    private void Awake()
    {
        Instance = this;
    }
}
