/*
 * Damages and knocks back the player while it stays in this trigger, at most once per cooldown.
 * Half a second after start the attack value is copied from Onedata; contact then runs Movesana's
 * BeDamaged coroutine, calls Damaged.TakeDamage and sets velocity by the object's Z rotation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Thorns : MonoBehaviour
{
    
    public float cooldownTime = 3f; // 冷却时间
    /// <summary>
    /// Starting at -999 lets the first contact pass the cooldown check at once.
    /// </summary>
    private float lastTriggerTime = -999f; // 上一次触发的时间
    public float knockbackForce; 
    public float damagedfloats;
    public int ThornsATK;
    
    
    // Start is called before the first frame update
    void Start()
    {
        // Until this delay ends, ThornsATK keeps its inspector value.
        StartCoroutine(StartCD(0.5f));
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && Time.time >= lastTriggerTime + cooldownTime) // 检查是否已经过了冷却时间
        {
            Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                Movesana movesana = collision.GetComponent<Movesana>();
                if(movesana != null)
                {
                    movesana.StartCoroutine(movesana.BeDamaged(damagedfloats)); 
                }
                // 更新上一次触发的时间
                lastTriggerTime = Time.time;
                // Rounding keeps the 90 and 270 comparisons working despite float drift, e.g.
                // 89.9999 becomes 90.
                float rotationAngle = Mathf.Round(transform.eulerAngles.z); // 四舍五入处理角度
                Damaged.Instance.TakeDamage(ThornsATK);
                
                // 根据旋转角度设置刚体的速度
                if (rotationAngle == 90 || rotationAngle == 270)
                {
                    // At 90 degrees the player is pushed left, at 270 right, keeping vertical
                    // speed.
                    float knockbackDirection = rotationAngle == 90 ? -1 : 1; // 根据旋转方向确定击退方向
                    rb.velocity = new Vector2(0, rb.velocity.y); // 保留重力影响  
                    rb.velocity = new Vector2(knockbackDirection * knockbackForce, rb.velocity.y);
                }
                else
                {
                    // Every other angle, including 0 and 180, launches the player upward at
                    // knockbackForce.
                    rb.velocity = new Vector2(rb.velocity.x, 0);
                    rb.velocity = new Vector2(rb.velocity.x, knockbackForce);
                }
            }
        }
    }
    IEnumerator StartCD(float duration)
    {
        yield return new WaitForSeconds(duration);
        ThornsATK = Onedata.Instance.ThornsATK;
    }
}
