using System.Collections;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.Pool;

/// <summary>
/// The player's sword: the left button swings a four-hit combo (Count 0 to 3), or with S held on the
/// ground the launch (UP, then Swupuse until STimer reaches 1 s). The Sword's collider hurts each IHP.
/// </summary>
public class Attacksana : MonoBehaviour
{
    public static Attacksana Instance { get; private set; }

    /// <summary>
    /// The hitbox child carrying Swordsana1Freeze and a trigger collider.
    /// </summary>
    public GameObject Sword;
    public float swordOffset = 1f;
    public LayerMask EnemyLayer = ~0;
    public float attackTime = 0.3f;
    public float hitTime = 0.15f;
    /// <summary>
    /// A pause longer than this restarts the combo at the first hit.
    /// </summary>
    public float comboReset = 0.8f;

    public int Count;
    public bool four;
    public bool UP;
    public bool Swupuse;
    public float STimer;
    public bool attacking;

    private AnimeSANA _sana;
    private float lastAttack = -999f;

    void Awake()
    {
        Instance = this;
        _sana = GetComponent<AnimeSANA>();
    }

    void Start()
    {
        if (Sword != null) Sword.SetActive(false);
    }

    void Update()
    {
        if (Swupuse)
        {
            STimer += Time.deltaTime;
            if (STimer > 0.333f) UP = false;
            if (STimer > 1f) Swupuse = false;
        }

        if (ESCSTOP.Instance.isPaused || Movesana.Instance.Die || attacking) return;
        if (!Input.GetMouseButtonDown(0)) return;

        Movesana.Instance.Fright = Mouseca.Instance.mouseright;
        if (Input.GetKey(KeyCode.S) && Movesana.Instance.isGrounded)
        {
            // 上攻: the sweep and the launch clips (Movesana picks SwupTwo, then Swupone).
            four = false;
            UP = true;
            Swupuse = true;
            STimer = 0f;
            Swup.Instance.PlaySwup();
        }
        else
        {
            Count = (Time.time - lastAttack > comboReset || Count >= 3) ? 0 : Count + 1;
            four = Count == 3;
            UP = false;
            _sana.stateMachine.ChangeState(new ATK(_sana));
        }
        lastAttack = Time.time;
        SummonSwordEffe.Instance.summons = true;
        StartCoroutine(Movesana.Instance.ATKmove());
        StartCoroutine(AttackFlow(attackTime));
        StartCoroutine(Swing());
    }

    /// <summary>
    /// The attack's busy window: no new swing starts until it ends.
    /// </summary>
    public IEnumerator AttackFlow(float seconds)
    {
        attacking = true;
        yield return new WaitForSeconds(seconds);
        attacking = false;
    }

    IEnumerator Swing()
    {
        Sword.transform.localPosition = new Vector3(Movesana.Instance.Fright ? swordOffset : -swordOffset, 0f, 0f);
        Sword.SetActive(true);

        // Each IHP inside the Sword's collider is hurt once per swing, even with several colliders.
        Bounds box = Sword.GetComponent<Collider2D>().bounds;
        List<IHP> hit = new List<IHP>();
        foreach (Collider2D col in Physics2D.OverlapBoxAll(box.center, box.size, 0f, EnemyLayer))
        {
            IHP hp = col.GetComponent<IHP>();
            if (hp == null || hit.Contains(hp)) continue;
            hit.Add(hp);
            hp.TakeDamage(Datasana.Instance.ATK);
            HitEffects(col.transform.position);
        }

        yield return new WaitForSeconds(hitTime);
        Sword.SetActive(false);
    }

    void HitEffects(Vector3 pos)
    {
        Effect(Objectpool.Instance.AtkPool, pos, 0.5f);
        Effect(Objectpool.Instance.BustPool, pos, 0.2f);
        // The dust tilts away from the player, as R_skillATK's does.
        GameObject dust = Effect(Objectpool.Instance.DustPool, pos, 0.5f);
        dust.transform.rotation = Quaternion.Euler(Movesana.Instance.Fright ? -20f : 20f, 90f, -90f);
        RuntimeManager.PlayOneShot("event:/Hit_0", pos);
    }

    GameObject Effect(IObjectPool<GameObject> pool, Vector3 pos, float seconds)
    {
        GameObject obj = pool.Get();
        obj.transform.position = pos;
        obj.GetComponent<EffectDelayReturn>().StartCountdown(seconds);
        return obj;
    }
}
