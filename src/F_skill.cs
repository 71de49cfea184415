/*
 * Teleports the player onto the locked target when F is pressed and the cooldown has run. Update
 * counts CDtime up, and MoveFSKILL captures the target position and resets the cooldown only when
 * Mouseca has a target. Movelag then keeps the player invincible through the jump, 0.2 s before it
 * and 0.2 s after it.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class F_skill : MonoBehaviour
{
    private AnimeSANA _sana;
    
    public float r = 10f; //傳送時錯開的值
    
    public float CDtime;
    public float SkillCD = 10;
    private float moveY = 0.1f;
    
    private Rigidbody2D rb;
    private float moveX;
    private float lastMoveX;
    private Vector2 targetPos;
    public static F_skill Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Starting far above SkillCD lets the skill fire on the first press.
        CDtime = 999f;
        moveY = 0.1f;
        rb = GetComponent<Rigidbody2D>();
        _sana = GetComponent<AnimeSANA>();
    }
    
    void Update()
    {
        CDtime += Time.deltaTime;
        if (lastMoveX != Movesana.Instance.moveX && Movesana.Instance.moveX != 0)
        {
            lastMoveX = Movesana.Instance.moveX;
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (CDtime >= SkillCD )
            {
                MoveFSKILL();
            }
        }
    }
    void MoveFSKILL()
    {
        if (Mouseca.Instance.TargEnemy != null)
        {
            CDtime = 0f;
            targetPos = Mouseca.Instance.targetPos;
            StartCoroutine(Movelag());
        }
        else
        {
            Debug.Log("沒有鎖定目標");
        }
    }

    IEnumerator Movelag()
    {
        Damaged.Instance.isInvincible = true;
        yield return new WaitForSeconds(0.2f);
        // With r = 10 the offset is ±0.5, so mouseright places the player 0.5 left of the target,
        // otherwise 0.5 right, and moveY lifts it by 0.1.
        moveX = r * (  (Mouseca.Instance.mouseright) ? -0.05f : 0.05f );
        rb.position = new Vector2(targetPos.x + moveX, targetPos.y + moveY);
        rb.velocity = Vector2.zero;
        _sana.stateMachine.ChangeState(new Fskill(_sana));
        
        yield return new WaitForSeconds(0.2f);
        Damaged.Instance.isInvincible = false;

        
        

    }

    
}
