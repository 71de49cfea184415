/*
 * A pooled seed projectile taken from Objectpool.Instance.TanePool. Touching a Player-tagged
 * dynamic body returns it to the pool, dealing knockback and damage only if a contact point is
 * near the seed's top. Hitting anything else freezes its physics and releases it after 0.5 s.
 * SafelyRelease prevents a double release from timers, and Update hides the sprite once it has
 * been visible for more than 3 s.
 */
using UnityEngine;
using System.Collections;

public class Tane : MonoBehaviour
{
   public float tolerance = 0.5f;
   public float MonsterATK;
   public bool Fright;
   public float knockbackForce = 5f;
   private bool isReleased;
   public SpriteRenderer _spriteRenderer;

   /// <summary>
   /// Runs each time the pool hands this seed out, so release state and physics are reset here (a
   /// seed batted by the sword comes back as a trigger). A seed that hits nothing returns itself
   /// after 6 seconds.
   /// </summary>
   void OnEnable()
   {
      isReleased = false;
      GetComponent<Collider2D>().isTrigger = false;
      Rigidbody2D rb = GetComponent<Rigidbody2D>();
      if (rb != null)
      {
         rb.simulated = true;
      }

      if (_spriteRenderer == null)
      {
         _spriteRenderer = GetComponent<SpriteRenderer>();
      }
      // StartCoroutine fails on an inactive object, hence the check.
      if (gameObject.activeInHierarchy && rb != null)
      {
         StartCoroutine(DelayRelease(6f, rb));
      }
      Application.targetFrameRate = 60;

   }
   private void OnDisable()
   {
      // Stopping coroutines here cancels a pending DelayRelease, so a seed already back in the
      // pool is not released again by an earlier timer.
      Destroytimer = 0f;
      StopAllCoroutines();
   }
   private float Destroytimer = 0f;
   void Update()
   {
      // Hiding the sprite does not return the seed; that still comes from a collision or the 6 s
      // timer.
      if (_spriteRenderer.enabled)
      {
         Destroytimer += Time.deltaTime;
      }
      else
      {
         Destroytimer = 0f;
      }
      
      if (Destroytimer > 3f)
      {
         _spriteRenderer.enabled = false;
         Destroytimer = 0f;
      }
   }



   void OnCollisionEnter2D(Collision2D collision)
   {
      Rigidbody2D rb = GetComponent<Rigidbody2D>();
      if (collision.gameObject.CompareTag("Player"))
      {
         float colliderTopY = GetComponent<Collider2D>().bounds.max.y;
         Rigidbody2D playerRb = collision.gameObject.GetComponent<Rigidbody2D>();
         if (playerRb == null || playerRb.bodyType != RigidbodyType2D.Dynamic)
         {
            return; // 跳过这个碰撞，不击退、不减血、不销毁子弹
         }
         
         bool hitTop = false;
         foreach (ContactPoint2D contact in collision.contacts)
         {
            // A contact counts as on top when it lies within tolerance of the collider's top: with
            // the top at 2.0 and a tolerance of 0.5, points above 1.5 qualify.
            if (contact.point.y > colliderTopY - tolerance)
            {
               hitTop = true;
               break;
            }
         }

         if (hitTop)
         {
            if(Fright)
               playerRb.velocity = new Vector2(knockbackForce, playerRb.velocity.y);
            else
               playerRb.velocity = new Vector2(-knockbackForce, playerRb.velocity.y);
            // The int Random.Range(-5,6) adds −5 to +5 to the damage.
            Damaged.Instance.TakeDamage(MonsterATK + Random.Range(-5,6) *1);
         }
         rb.simulated = true;
         Objectpool.Instance.TanePool.Release(gameObject);
      }
      else
      {
         if (rb != null)
         {
            // Disabling simulation stops the seed where it landed until the delayed release.
            rb.simulated = false;
         }
         if (gameObject.activeInHierarchy)
         {
            StartCoroutine(DelayRelease(0.5f, rb));
         }
      }
   }
   
   IEnumerator DelayRelease(float delay, Rigidbody2D rb)
   {
      yield return new WaitForSeconds(delay);
      SafelyRelease();
   }
   void SafelyRelease()
   {
      // A collision and a timer may both try to release the same instance; OnEnable clears this
      // flag for the seed's next use.
      if (isReleased)
         return;
      isReleased = true;

      StopAllCoroutines();
      Rigidbody2D rb = GetComponent<Rigidbody2D>();
      if (rb != null)
      {
         rb.simulated = true;
      }
      Objectpool.Instance.TanePool.Release(gameObject);
   }
}
