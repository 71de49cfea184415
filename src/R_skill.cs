/*
 * Fires a sword projectile at the aimed point when R is pressed, the cooldown has run, and either
 * a target is locked or the right mouse button is held. Update refreshes targetPos from Mouseca
 * every frame, then starts movement, the attack flow and the state change. rSKILL checks the aim
 * again before RATK spawns the projectile and the cooldown resets.
 */
using UnityEngine;

public class R_skill : MonoBehaviour
{
    private AnimeSANA _sana;
    public float SkillCD = 6f;
    public float CDtime;
    public float bulletSpeed = 30f;
    
    
    public GameObject SwordflPrefab;
    private Rigidbody2D rb;
    public static R_skill Instance { get; private set; }
    private Vector3 targetPos;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        CDtime = 999f;
        rb = GetComponent<Rigidbody2D>();
        _sana = GetComponent<AnimeSANA>();
    }
    void Update()
    {
        CDtime += Time.deltaTime;
        targetPos = Mouseca.Instance.targetPos;
        if (Input.GetKeyDown(KeyCode.R))
        {
            if (Mouseca.Instance.TargEnemy != null || Input.GetMouseButton(1))
            {
                if (CDtime >= SkillCD)
                {
                    // These three start before rSKILL's check, so they still run when rSKILL
                    // returns without firing, and CDtime is then not reset.
                    StartCoroutine(Movesana.Instance.ATKmove());
                    StartCoroutine(Attacksana.Instance.AttackFlow(0.3f));
                    _sana.stateMachine.ChangeState(new RATK(_sana));
                    rSKILL();
                }
            }
        }
    }

    void RATK()
    {
        // Points from the target to the player; e.g. a player at (0,0) and a target at (3,0) give
        // (-3,0) and 180°, while the velocity below is (30,0).
        Vector3 direction = transform.position - targetPos;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion bulletRotation = Quaternion.Euler(0f, 0f, angle);
        GameObject sword = Instantiate(SwordflPrefab, transform.position, bulletRotation); //鎖定瞄準

        Rigidbody2D swordRb = sword.GetComponent<Rigidbody2D>();
        if (swordRb != null)
        {
            Vector3 flightDirection = (targetPos - transform.position).normalized; //計算子彈朝向方便子彈爆炸可以追上怪物
            swordRb.velocity = flightDirection * bulletSpeed;
        }
        FMODUnity.RuntimeManager.PlayOneShot("event:/Sanaatk3",transform.position);
    }

    void rSKILL()
    {
        if (!Mouseca.Instance.isManualAim && Mouseca.Instance.TargEnemy == null)
        {
            Debug.Log("沒有鎖定");
            return;
        }
        
        RATK();
        CDtime = 0f;
    }
}
