using System.Collections;
using UnityEngine;

/// <summary>
/// The player's controller: walk, jump and a stamina-paid double jump, wall climb and dash. Each
/// frame it also picks the AnimeSANA state.
/// </summary>
public class Movesana : MonoBehaviour
{
    public static Movesana Instance { get; private set; }

    public float speed = 5f;
    public float jumpForce = 12f;
    public float climbSpeed = 3f;
    public float dashSpeed = 15f;
    public float dashTime = 0.2f;
    public float jumpStami = 10f;
    public float dashStami = 20f;
    /// <summary>
    /// How long the player stands still for one attack (ATKmove).
    /// </summary>
    public float holdTime = 0.3f;
    /// <summary>
    /// An F or R state is kept at least this long before movement picks the clip again.
    /// </summary>
    public float actionHold = 0.3f;

    [Header("地面與牆壁判定")]
    public LayerMask Ground;
    public Vector2 groundBox = new Vector2(0.4f, 0.1f);
    public float groundDistance = 0.55f;
    public float wallDistance = 0.35f;

    public float moveX;
    public bool Fright = true;
    public bool Up;
    public bool Down;
    public bool wallLeft;
    public bool wallRight;
    public bool isGrounded;
    public bool shifted;
    public bool Die;
    public bool isDamaged;

    private Rigidbody2D rb;
    private AnimeSANA _sana;
    private float gravity;
    private bool doubleJumped;
    private bool climbing;
    private bool stunned;
    private bool holding;
    private float climbEndTimer;
    private IState heldState;
    private float heldTimer;
    private bool stateFright;

    void Awake()
    {
        Instance = this;
        rb = GetComponent<Rigidbody2D>();
        _sana = GetComponent<AnimeSANA>();
    }

    void Start()
    {
        gravity = rb.gravityScale;
    }

    void Update()
    {
        if (ESCSTOP.Instance.isPaused) return;
        // Still tracked once dead: Damaged waits for the landing.
        isGrounded = CheckGrounded();
        if (Die)
        {
            // No control once dead; Retrybu clears Die.
            moveX = 0f;
            return;
        }

        wallLeft = Physics2D.Raycast(rb.position, Vector2.left, wallDistance, Ground).collider != null;
        wallRight = Physics2D.Raycast(rb.position, Vector2.right, wallDistance, Ground).collider != null;
        if (isGrounded) doubleJumped = false;

        moveX = 0f;
        if (!stunned && !holding)
        {
            if (Input.GetKey(KeyCode.A)) moveX -= 1f;
            if (Input.GetKey(KeyCode.D)) moveX += 1f;
        }
        if (moveX > 0f) Fright = true;
        else if (moveX < 0f) Fright = false;

        // Climbing needs the player in the air, pushing into a wall, with stamina left.
        bool wasClimbing = climbing;
        climbing = !isGrounded && ((wallLeft && moveX < 0f) || (wallRight && moveX > 0f)) && Datasana.Instance.Stamina > 0f;
        Up = climbing && Input.GetKey(KeyCode.W);
        Down = climbing && Input.GetKey(KeyCode.S);
        if (wasClimbing && !climbing && !isGrounded)
        {
            // The pull-up clip only once the wall beside the player has run out (its top).
            if (!wallLeft && !wallRight) climbEndTimer = 0.3f;
            if (Datasana.Instance.Stamina <= 0f) StaminaShort();
        }
        if (isGrounded) climbEndTimer = 0f;
        climbEndTimer -= Time.deltaTime;

        // Gravity is off while clinging or dashing, so the set speed holds.
        rb.gravityScale = (climbing || shifted) ? 0f : gravity;
        // A hit's red flash keeps the hands off the speed, so its knock-back carries the player.
        if (!stunned && !shifted && !isDamaged)
        {
            if (climbing)
            {
                rb.velocity = new Vector2(moveX * speed, Up ? climbSpeed : (Down ? -climbSpeed : 0f));
            }
            else
            {
                rb.velocity = new Vector2(moveX * speed, rb.velocity.y);
            }

            if (Input.GetKeyDown(KeyCode.W) && !climbing && !holding)
            {
                // The second jump needs sideways movement in the air, and only it costs stamina.
                if (isGrounded || (!doubleJumped && moveX != 0f && UseStamina(jumpStami)))
                {
                    if (!isGrounded) doubleJumped = true;
                    rb.velocity = new Vector2(rb.velocity.x, jumpForce);
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftShift) && !holding && UseStamina(dashStami))
            {
                StartCoroutine(Dash());
            }
        }

        ChooseState();
    }

    /// <summary>
    /// A box cast just below the body against the Ground layers.
    /// </summary>
    public bool CheckGrounded()
    {
        return Physics2D.BoxCast(rb.position, groundBox, 0f, Vector2.down, groundDistance, Ground).collider != null;
    }

    /// <summary>
    /// Takes cost from Datasana's stamina. When too little is left nothing is taken, both stamina
    /// bars shake and false is returned.
    /// </summary>
    public bool UseStamina(float cost)
    {
        if (Datasana.Instance.Stamina < cost)
        {
            StaminaShort();
            return false;
        }
        Datasana.Instance.Stamina -= cost;
        return true;
    }

    void StaminaShort()
    {
        StaminaShake.Instance.TriggerDangerEffect();
        Staminanaka.Instance.TriggerEffect();
    }

    IEnumerator Dash()
    {
        shifted = true;
        rb.velocity = new Vector2(Fright ? dashSpeed : -dashSpeed, 0f);
        yield return new WaitForSeconds(dashTime);
        shifted = false;
    }

    /// <summary>
    /// Stuns the player for seconds: no input, and the knock-back speed is left alone (Thorns).
    /// </summary>
    public IEnumerator BeDamaged(float seconds)
    {
        stunned = true;
        yield return new WaitForSeconds(seconds);
        stunned = false;
    }

    /// <summary>
    /// Holds the player in place for one attack (Attacksana, R_skill).
    /// </summary>
    public IEnumerator ATKmove()
    {
        holding = true;
        rb.velocity = new Vector2(0f, rb.velocity.y);
        yield return new WaitForSeconds(holdTime);
        holding = false;
    }

    /// <summary>
    /// Picks this frame's clip. A state is entered again only when its type or the facing changes.
    /// </summary>
    void ChooseState()
    {
        IState cur = _sana.stateMachine.CurrentState;
        if (cur is ATK || cur is RATK || cur is Fskill)
        {
            if (cur != heldState)
            {
                heldState = cur;
                heldTimer = 0f;
            }
            heldTimer += Time.deltaTime;
            // A swing keeps Animestand.ATKstart's times (10/24 s for the first hit, 0.5 s after);
            // the launch takes over at once.
            float hold = cur is ATK ? (Attacksana.Instance.Count == 0 ? 0.41666666f : 0.5f) : actionHold;
            if ((heldTimer < hold || Attacksana.Instance.attacking) && !Attacksana.Instance.Swupuse) return;
        }

        IState next;
        if (isDamaged || stunned) next = new DamagedState(_sana);
        else if (Attacksana.Instance.Swupuse && Attacksana.Instance.STimer <= 1f)
        {
            // The upward slash first, then the hold pose, as Animestand reads them.
            if (Attacksana.Instance.UP && Attacksana.Instance.STimer <= 0.333f) next = new SwupTwo(_sana);
            else next = new Swupone(_sana);
        }
        else if (shifted) next = new Shift(_sana);
        else if (climbing) next = new ClimbState(_sana);
        else if (!isGrounded && climbEndTimer > 0f) next = new ClimbENDState(_sana);
        else if (!isGrounded && doubleJumped && (cur is JumpTwiceState || !_sana.Twice)) next = new JumpTwiceState(_sana);
        else if (!isGrounded && rb.velocity.y > 0f) next = new Jump(_sana);
        else if (!isGrounded) next = new JumpEND(_sana);
        else if (moveX != 0f) next = new Move(_sana);
        else next = new Stand(_sana);

        if (cur == null || cur.GetType() != next.GetType() || stateFright != Fright)
        {
            stateFright = Fright;
            _sana.stateMachine.ChangeState(next);
        }
    }
}
