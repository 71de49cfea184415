/*
 * Runs a stationary flower enemy that tracks which side the player is on each frame and, while the
 * player is within range, fires pooled seeds at them on a timer. The first shot after the player
 * comes into range uses Onedata's start cooldown and start speed, and later shots use the regular
 * values; leaving range restarts that sequence. HP is loaded from Onedata half a second after
 * Start, and the first hit places an HP bar above the flower.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Flower turret's health and shots: it faces the player and, while the player is within range,
/// shoots pooled Tane seeds at them. HP comes from Onedata, as Monsterattack's does.
/// </summary>
public class ATK_flower : MonoBehaviour, IHP
{
    public float EnemyHP
    {
        get
        {
            return MonsterHP;
        }
    }
    public float MaxHP;
    public float MonsterHP;
    public GameObject HPbar;
    public bool Fright;
    public float range = 12f;
    public float shootOffset = 1f;

    private Transform player;
    private GameObject HPbarInstance;
    private float timer;
    private bool shot;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine(StartCD(0.5f));
    }

    void Update()
    {
        Vector2 toPlayer = player.position - transform.position;
        Fright = toPlayer.x > 0;
        if (toPlayer.magnitude > range)
        {
            timer = 0f;
            shot = false;
            return;
        }

        timer += Time.deltaTime;
        // The timer restarts after each shot, so with a start cooldown of 0.5 s and a regular one
        // of 1 s, shots fire 0.5 s, 1.5 s and 2.5 s after entering range.
        if (timer >= (shot ? Onedata.Instance.Tanecd : Onedata.Instance.Tanestartcd))
        {
            timer = 0f;
            Shoot(toPlayer.normalized, shot ? Onedata.Instance.Tanespeed : Onedata.Instance.Tanestartspeed);
            shot = true;
        }
    }

    void Shoot(Vector2 dir, float speed)
    {
        GameObject seed = Objectpool.Instance.TanePool.Get();
        seed.transform.position = (Vector2)transform.position + dir * shootOffset;
        Tane tane = seed.GetComponent<Tane>();
        tane.MonsterATK = Onedata.Instance.FlowerATK;
        tane.Fright = dir.x > 0;
        seed.GetComponent<Rigidbody2D>().velocity = dir * speed;
    }

    public void TakeDamage(float damage)
    {
        SpawnHPBar();
        // Damage is rounded up before it is subtracted, so a 2.1 hit removes 3 HP.
        MonsterHP = MonsterHP - Mathf.CeilToInt(damage);
        if (MonsterHP <= 0)
        {
            // HP is clamped to zero before the flower is destroyed.
            MonsterHP = 0;
            Destroy(gameObject);
        }
    }

    void SpawnHPBar()
    {
        // Only the first hit creates a bar; later hits find it already there.
        if (HPbarInstance != null)
            return;

        Collider2D col = GetComponent<Collider2D>();
        Vector3 spawnPos = new Vector3(col.bounds.center.x, col.bounds.max.y + 0.5f, transform.position.z);
        HPbarInstance = Instantiate(HPbar, spawnPos, Quaternion.identity);
        EnemyHPbar hpScript = HPbarInstance.GetComponent<EnemyHPbar>();
        hpScript.maxHP = MaxHP;
        hpScript.currentHP = MonsterHP;
        HPbarInstance.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
        // Parenting with worldPositionStays keeps the bar where it was placed and makes it follow
        // the flower afterwards.
        HPbarInstance.transform.SetParent(transform, true);
    }

    IEnumerator StartCD(float duration)
    {
        yield return new WaitForSeconds(duration);
        MaxHP = Onedata.Instance.FlowerHP;
        MonsterHP = Onedata.Instance.FlowerHP;
    }
}
