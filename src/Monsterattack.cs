/*
 * Holds an enemy's health and attack state. Stats are loaded from Onedata.Instance half a second
 * after Start. TakeDamage lowers health, spawns a health bar on the first hit and destroys the
 * object at zero. When no attack is in progress, EnemyATK plays a sound, spawns a sword hitbox
 * child after 0.3 s facing the same way as the Monstermove, and blocks further attacks for a
 * random 0.8–1.5 s. After that wait it switches the Monstermove's animator to the attack-end clip.
 * Other code reads health through IHP.EnemyHP, and EnemyHPbar reads MonsterHP and MaxHP by
 * reflection.
 */
using System.Collections;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;


public class Monsterattack : MonoBehaviour, IHP
{
    public float EnemyHP
    {
        get
        {
            return MonsterHP;
        }
    }
    public GameObject SwordPrefab;
    public float Ydistance = 0f;
    float ATKCD;

    public float MaxHP;
    public float MonsterHP;
    public float MonsterATK;
    public GameObject HPbar;
    float maxHP;
    public bool RUNed;
    Monstermove myMove;
    GameObject ThisObject;
    private Transform player;
    private GameObject HPbarInstance;
    public float ATKdistance = 3.5f;

    public bool atking = false;
    GameObject Pplayer;
    void Start()
    {
        if (Onedata.Instance != null)
        {
            RUNed = false;
            // Stats keep their inspector values for the first 0.5 s, and damage taken in that
            // window is overwritten when StartCD loads them.
            StartCoroutine(StartCD(0.5f));
        }
        else
        {
            Debug.LogError("Onedata == null");
        }
    }

    void Update()
    {
        // While RUNed is true, each frame starts another 5 s RUNTIME coroutine, and the first one
        // to finish clears the flag.
        if (RUNed)
        {
            maxHP = MonsterHP;
            StartCoroutine(RUNTIME(5f));
        }
    }

    void Awake()
    {
        myMove = GetComponent<Monstermove>();
    }

    public void TakeDamage(float damage)
    {
        SpawnHPBar();
        // Damage is rounded up before it is subtracted: 12.2 damage removes 13 HP.
        MonsterHP = MonsterHP - Mathf.CeilToInt(damage);

        // Half a second after each hit, the Monstermove's ATKing flag is set to true.
        StartCoroutine(HitED(0.5f));


        if (MonsterHP <= 0)
        {
            MonsterHP = 0;
            Die();
        }
    }


    public void SpawnHPBar()
    {
        if (HPbarInstance != null)
            return; // 已有就不重複生成

        Collider2D col = GetComponent<Collider2D>();
        if (col == null)
            return;

        // Centred over the collider and half a unit above its top.
        Vector3 spawnPos = new Vector3(
            col.bounds.center.x,
            col.bounds.max.y + 0.5f,
            transform.position.z
        );

        HPbarInstance = Instantiate(HPbar, spawnPos, Quaternion.identity);
        EnemyHPbar hpScript = HPbarInstance.GetComponent<EnemyHPbar>();
        if (hpScript != null)
        {
            // EnemyHPbar later re-reads MaxHP from this component by reflection in its own Start.
            hpScript.maxHP = MaxHP;
            hpScript.currentHP = MonsterHP;
        }

        // Reparenting with worldPositionStays true keeps the bar at its spawn position after it is
        // scaled down.
        HPbarInstance.transform.localScale = new Vector3(0.08f, 0.08f, 0.08f);
        // 綁定父物件
        HPbarInstance.transform.SetParent(transform, true);
    }

    void Die()
    {
        Destroy(gameObject);
    }

    IEnumerator HitED(float duration)
    {
        // 暫停後再繼續追踪
        yield return new WaitForSeconds(duration);
        if (myMove != null)
        {
            myMove.ATKing = true;
        }
    }

    IEnumerator RUNTIME(float duration)
    {
        yield return new WaitForSeconds(duration);
        RUNed = false;
    }
    IEnumerator StartCD(float duration)
    {
        yield return new WaitForSeconds(duration);
        MaxHP = Onedata.Instance.MonsterHP;
        MonsterHP = Onedata.Instance.MonsterHP;
        MonsterATK = Onedata.Instance.MonsterATK;
        maxHP = MonsterHP;
    }

    /// <summary>
    /// 攻擊事件
    /// </summary>

    public void EnemyATK()
    {
        
        // AtkECD sets atking before its first yield, so the flag is already true when EnemyATK
        // returns and later calls are refused until the cooldown ends.
        if (atking)
        {
            return;
        }
        
        StartCoroutine(SpawnSword(0.3f));
        // This must be set before AtkECD starts, because that coroutine waits on ATKCD.
        ATKCD = Random.Range(0.8f, 1.5f);
        StartCoroutine(AtkECD());
        
    }
    private IEnumerator SpawnSword(float duration)
    {
        RuntimeManager.PlayOneShot("event:/EnemyATK0", transform.position);
        yield return new WaitForSeconds(duration);
        Vector3 spawnPos = transform.position;
        // Applied as localPosition after parenting, so the offset is in the monster's local space
        // and mirrors with its scale.
        Vector3 localOffset = new Vector3(-ATKdistance, -Ydistance, 0f);

        
        GameObject sword = Instantiate(SwordPrefab, spawnPos, Quaternion.identity);

        // 設定劍的朝向（Fright）
        Monstercolli swordScript = sword.GetComponent<Monstercolli>();
        // The sword copies the mover's facing at spawn time, and Monstercolli uses it for the
        // knockback direction.
        if (swordScript != null)
            swordScript.Fright = myMove.Fright;

        // 綁成子物件並設置為 local 偏移
        sword.transform.SetParent(transform);
        sword.transform.localPosition = localOffset;
        // 放射向量
        Vector3 scale = sword.transform.localScale;
        scale.x = Mathf.Abs(scale.x);
        // The x scale is forced positive locally, so the sword's facing follows the parent's
        // scale. It is destroyed 0.75 s after it appears, which is 1.05 s after EnemyATK.
        sword.transform.localScale = scale;
        // 銷毀時間
        Destroy(sword, 0.75f);
    }
    private IEnumerator AtkECD()
    {
        
        // 發射後立刻進入 CD 狀態，不能再發射
        atking = true;
        // 等完冷卻
        yield return new WaitForSeconds(ATKCD);
        // 切換到攻擊結束動畫
        myMove.myAnime.SetAnimation(myMove.myAnime.framesATKend, myMove.myAnime.AtkendTicks);
        // The cooldown runs alongside the 0.3 s wind-up, because both coroutines start together.
        atking = false;
    }








}
