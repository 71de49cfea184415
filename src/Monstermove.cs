using UnityEngine;

/// <summary>
/// Melee monster's movement: idle until the player comes within detectRange or a hit sets ATKing,
/// then it walks to the player and swings within ATKrange. While frozen, knock-back carries it.
/// </summary>
public class Monstermove : MonoBehaviour, IFreezable
{
    public float moveSpeed = 3f;
    public float detectRange = 8f;
    public float ATKrange = 2.5f;
    public bool ATKing = false;
    public bool Fright = false;
    public float freeze;
    public Monsteranime myAnime;

    public float FreezeTime
    {
        get { return freeze; }
        set { freeze = value; }
    }

    private Rigidbody2D rb;
    private Monsterattack myAttack;
    private Transform player;
    private float initialScaleX;

    void Awake()
    {
        myAnime = GetComponent<Monsteranime>();
        myAttack = GetComponent<Monsterattack>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        initialScaleX = Mathf.Abs(transform.localScale.x);
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (freeze > 0)
        {
            freeze -= Time.deltaTime;
            return;
        }
        freeze = 0;

        float dx = player.position.x - transform.position.x;
        if (Vector2.Distance(player.position, transform.position) <= detectRange)
        {
            ATKing = true;
        }
        if (ATKing == false)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            Play(myAnime.frames, myAnime.SLTicks, false);
            return;
        }

        // Through a swing and its cooldown the monster stands and keeps its facing, so the sword
        // (a child) and its knock-back side stay the same.
        if (myAttack.atking)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            return;
        }

        Fright = dx > 0;
        Vector3 scale = transform.localScale;
        scale.x = Fright ? -initialScaleX : initialScaleX;
        transform.localScale = scale;

        if (Mathf.Abs(dx) <= ATKrange)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            myAttack.EnemyATK();
            Play(myAnime.framesATK, myAnime.AtkTicks, true);
        }
        else
        {
            rb.velocity = new Vector2(Mathf.Sign(dx) * moveSpeed, rb.velocity.y);
            Play(myAnime.MoveATK, myAnime.FASTicks, false);
        }
    }

    void Play(Sprite[] clip, int[] ticks, bool once)
    {
        myAnime._playOnce = once;
        myAnime.SetAnimation(clip, ticks);
    }
}
