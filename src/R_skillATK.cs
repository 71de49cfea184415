/*
 * Skill projectile hitbox. On an enemy it deals randomised damage, spawns burst, ball, hit and
 * dust effects, freezes and knocks the enemy back, plays two FMOD sounds and destroys itself. A
 * Ground-layer collider touched after the first 0.03 s spawns dust and destroys it. isRight, set
 * by each hit, steers the dust direction.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class R_skillATK : MonoBehaviour
{
    public float knockbackX = 7f;  // 橫向擊退力
    public GameObject Busteffectfab;
    public GameObject ATKEffectfab;
    public GameObject Dustffectfab;
    public LayerMask Ground;

    bool isRight;
    float ATK;
    float aliveTime = 0;
    private void Start()
    {
        // ATK is copied once at spawn, so later changes on Datasana do not affect a projectile
        // already flying.
        ATK = Datasana.Instance.ATK;
    }
    private void Update()
    {
        aliveTime += Time.deltaTime;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ground.value is a layer bit mask: a collider on layer 8 passes only if bit 256 is set.
        // The time guard ignores ground the projectile overlaps at spawn.
        if (aliveTime > 0.03f && (Ground.value & (1 << collision.gameObject.layer)) != 0)
        {
            if (collision.transform.position.x - transform.position.x < 0) {
                isRight = true;
            }
            else
            {
                isRight = false;
            }
            DUSTEff();
            Destroy(gameObject);
        }
        if (collision.CompareTag("Enemy"))
        {
            if (collision.transform.position.x - transform.position.x > 0)
            {
                isRight = true;
            }
                else
            {
                isRight = false;
            }
                IHP hpScript = collision.GetComponent<IHP>();
            if (hpScript != null)
            {
                float minDamage = ATK * 1.7f;
                float maxDamage = ATK * 2f;
                // With ATK 10, damage is a random value in 17..20 rounded to the nearest integer;
                // for example, 18.6 becomes 19.
                int dmg = Mathf.RoundToInt(Random.Range(minDamage, maxDamage));
                hpScript.TakeDamage(dmg);
                Busteffectsp();
                BALLEff();
                ATKEff();
                DUSTEff();
            }
            else
            {
                Debug.Log("Script == null檢查: MonoBehaviour, IHP");
            }
            Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();
            var freezable = collision.gameObject.GetComponent<IFreezable>();
            // Without a Rigidbody2D or IFreezable, the method returns here, after damage and
            // effects but before the knockback, sounds and Destroy.
            if (rb == null || freezable == null)
            {
                return;
            }
            rb.velocity = Vector2.zero;
            // The knockback side follows Mouseca's mouseright, not which side the enemy was on.
            // Both branches set the same 0.5 s freeze.
            if (Mouseca.Instance.mouseright)
            {
                freezable.FreezeTime = 0.5f;  // 啟動冰凍效果
                Vector2 knockback = new Vector2(knockbackX, 0f);
                rb.AddForce(knockback, ForceMode2D.Impulse);
            }
            else
            {
                freezable.FreezeTime = 0.5f;  // 啟動冰凍效果
                Vector2 knockback = new Vector2(-knockbackX, 0f);
                rb.AddForce(knockback, ForceMode2D.Impulse);
            }
            RuntimeManager.PlayOneShot("event:/RBvelo0", transform.position);
            RuntimeManager.PlayOneShot("event:/Hit_0", transform.position);
            Destroy(gameObject);
        }
        else
            Destroy(gameObject,0.5f);
    }
    private IEnumerator DoHitStop(Rigidbody2D rb, float duration)
    {
        if (rb == null) yield break;

        // 暫存原速度
        // 暫停或設定為 0，模擬停頓感
        Vector2 originalVelocity = rb.velocity;
        rb.velocity = Vector2.zero;

        rb.isKinematic = true;  // 暫時凍結剛體，不受重力、物理影響

        yield return new WaitForSeconds(duration);

        // 恢復剛體狀態（如果物件未被 Destroy）
        if (rb != null)
        {
            rb.isKinematic = false;
            rb.velocity = originalVelocity;
        }
    }

    private void Busteffectsp()
    {
        // Instantiating runs Busteffect.OnEnable, which starts the random burst. Destroying it
        // after 0.2 s matches the effect's own hide coroutine.
        GameObject effectObj = Instantiate(Busteffectfab, transform.position, Quaternion.identity);
        Busteffect effectScript = effectObj.GetComponent<Busteffect>();

        // (2) 再把它的父物件設回 null，就會以世界座標為基準
        effectObj.transform.SetParent(null);

        // (4) 設定縮放
        effectObj.transform.localScale = Vector3.one * 8f;
        Destroy(effectObj, 0.2f);
    }
    private void ATKEff()
    {
        GameObject ATKE = Instantiate(ATKEffectfab, transform.position, Quaternion.identity);
        Destroy(ATKE, 0.5f);
    }
    private void DUSTEff()
    {
        GameObject DUST = Instantiate(Dustffectfab, transform.position, Quaternion.identity);
        // The dust tilts -20° or 20° about X according to isRight. The other case also sets the Z
        // scale to -0.2, which mirrors the particle object.
        if (isRight == true)
        {
            DUST.transform.rotation = Quaternion.Euler(-20f, 90f, -90f);
        }
        else if (isRight == false)
        {
            DUST.transform.rotation = Quaternion.Euler(20f, 90f, -90f);
            DUST.transform.localScale =  new Vector3(DUST.transform.localScale.x, DUST.transform.localScale.y, -0.2f);
        }
        Destroy(DUST, 0.5f);
    }
    private void BALLEff()
    {
        // The ball appears one unit ahead of the projectile in the player's facing direction, read
        // from Movesana's Fright.
        float direction = Movesana.Instance.Fright ? 1f : -1f;
        Vector3 spawnPos = transform.position + new Vector3(direction, 0f, 0f);

        GameObject Dustball = Objectpool.Instance.BallPool.Get();
        Dustball.transform.position = spawnPos;
        Dustball.transform.rotation = Quaternion.identity;

        // The ball comes from a pool rather than Instantiate, so its position and rotation are
        // reset above before the 2 s countdown starts.
        Dustball.GetComponent<EffectDelayReturn>().StartCountdown(2f);
    }
}
