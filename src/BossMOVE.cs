/*
 * Drives the boss's movement and attack choice in 2D. Each frame Update reads the player's
 * position and runs timers that fix a wrong-facing or long-stopped direction. It casts a box to
 * spot the player, which sets ATKing, and a ray to find walls. Once ATKing and grounded, it calls
 * ChooseATK, which uses horizontal distance and random rolls to start the Rush, NormalATK or ATKCD
 * coroutines. These share direction, moveSpeed and the NormalATKing and Rushing flags, which block
 * new choices until cleared. Animation changes by handing new state objects to the BossAnime state
 * machine, and FixedUpdate and OnCollisionStay2D keep isGrounded current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossMOVE : MonoBehaviour, IFreezable
{
    /// <summary>
    /// Multiplies direction to give horizontal velocity while ATKing; it starts at 0, so the boss
    /// does not move until ChooseATK or NormalATK sets it to ATKmoveSpeed.
    /// </summary>
    public float moveSpeed = 0f;
    /// <summary>
    /// Walking speed; direction is set to plus or minus this value and later compared by exact
    /// equality to tell a walking boss from a stopped one.
    /// </summary>
    public float ATKmoveSpeed = 1.8f;
    public float dashSpeed = 0f;
    public float minChangeTime = 3f;
    public float maxChangeTime = 10f;
    public float offset = 0.1f;
    public float maxDashTime = 1.5f;
    /// <summary>
    /// Wait passed to ATKCD; each ATKCD call then reloads it from Onedata.Instance.BossATKCD, so
    /// only the first cooldown uses the inspector value.
    /// </summary>
    public float ATKCDTime;
    public int baseRandomFrame = 5;
    /// <summary>
    /// Tiny direction value meaning stopped but still facing its sign: direction * moveSpeed is
    /// almost zero, and equality with plus or minus this value marks the stopped state for Update's
    /// stop timer and NormalATK's attack.
    /// </summary>
    private float STOPATKingforce = 0.00001f;
    public bool isGrounded = false;
    /// <summary>
    /// Set once the box cast finds the player; within this class only Start and ResetHPmove clear
    /// it, and while it is false Update holds the boss at Startposition.
    /// </summary>
    public bool ATKing = false;
    /// <summary>
    /// NormalATKing and Rushing are busy flags set by the coroutines; while either is true Update
    /// returns before choosing another action.
    /// </summary>
    public bool NormalATKing = false;
    public bool Rushing = false;
    public bool Fright = false;
    public bool RUSHed = false;
    public bool ATKStarted = false;

    public float FreezeTime
    {
        get { return freeze; }
        set { freeze = value; }
    }

    private BossAnime _boss;
    private float playerAboveTimer;
    /// <summary>
    /// Remaining freeze time, also reached through FreezeTime; Update counts it down and blocks
    /// movement while it is 0.5 or more.
    /// </summary>
    public float freeze;
    private Rigidbody2D rb;
    /// <summary>
    /// Signed movement factor: its sign is the facing used for the wall ray and sprite flip, and
    /// its magnitude is ATKmoveSpeed when walking or STOPATKingforce when stopped.
    /// </summary>
    public float direction = 1f;
    private float initialScaleX;
    private Vector2 Startposition;
    public LayerMask Ground, Player;
    private Transform playerposition;
    private BossATK myAttack;
    public float rayLength = 1.6f;
    public float randomTicks;
    public float RushTime = 1f;

    private float wallTurnTimer;
    /// <summary>
    /// Seconds of continuous wall contact, of facing away from the player, and of standing stopped;
    /// each resets to 0 when its condition ends.
    /// </summary>
    private float stuckTimer;
    private float faceWrongDirectionTimer;
    private float stopTimer;
    private float moveTimer;
    
    private bool walkHeld;
    
    private Vector3 directionToPlayer;
    public bool PlayerAlive = true;
    public bool Canmove = true;

    private GameObject Pplayer;
    public GameObject BossHPrim;
    public GameObject BossHPnaka;
    /// <summary>
    /// Handle to the running Rush, so the player-above rush and ResetHPmove can stop it.
    /// </summary>
    private Coroutine rushCoroutine;

    void Start()
    {
        // Makes Physics2D ray and box casts also report colliders that contain the cast's start
        // point; the setting applies to all Physics2D queries, not only this object's.
        Physics2D.queriesStartInColliders = true;

        PlayerAlive = true;
        Fright = false;
        ATKing = false;
        NormalATKing = false;
        ATKStarted = false;
        Rushing = false;
        moveSpeed = 0f;

        _boss = GetComponent<BossAnime>();
        // Facing code later writes this value or its negative, so the x scale magnitude never
        // changes.
        initialScaleX = transform.localScale.x;

        rb = GetComponent<Rigidbody2D>();

        // ¢·¢èÃð ¼ôÊÌÉü
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // A GameObject tagged Player must exist here and at every later lookup, because its
        // transform is read without a null check.
        playerposition = player.transform;
        
        // ¯ûúãÊ½ã
        Startposition = transform.position;

        // Sets the target frame rate for the whole application.
        Application.targetFrameRate = 60;
    }

    void Update()
    {
        // While Movesana.Instance.Die is true, every timer, movement and facing update is skipped.
        if (Movesana.Instance.Die == true)
        {
            return;
        }

        // ¢···ýòÄÇô ¼ô║∙èÆÏ∞Î¸
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        playerposition = player.transform;
        // +1 when the player is to the right or level in x, -1 when to the left.
        float checkDirX = playerposition.position.x - transform.position.x >= 0 ? 1f : -1f;

        // walkHeld turns true only after direction has held a full walking speed (plus or minus
        // ATKmoveSpeed) for at least 0.5 seconds.
        if (direction == ATKmoveSpeed || direction == -ATKmoveSpeed)
        {
            moveTimer += Time.deltaTime;
            if (moveTimer >= 0.5f)
            {
                walkHeld = true;
                
            }
        }
        else
        {
            // Any frame off full walking speed restarts the 0.5 second count.
            walkHeld = false;
            moveTimer = 0f;
        }

        // ÈÃØ¥ÑÑ §üýýÍâ
        if (isGrounded == false)
        {
            // While airborne a new BossStand is requested every frame, even during an attack.
            _boss.stateMachine.ChangeState(new BossStand(_boss)); // «Ìø°öÉ
        }

        // 2. ÔÝ¾Å°, @ÊüæÆæ½ï«Ìø §üÏçñÏ
        if (playerposition != null)
        {
            // Mathf.Sign maps the tiny stop value to plus or minus 1 as well. Example: direction
            // -1.8 with the player to the right for 2 s in a row becomes 1.8.
            if (Mathf.Sign(direction) != checkDirX)
            {
                faceWrongDirectionTimer += Time.deltaTime;
                if (faceWrongDirectionTimer >= 2f)
                {
                    direction = Mathf.Abs(ATKmoveSpeed) * checkDirX; // ¢·¢èÃð¥íòÄÉù¥èÝÕÏ
                    faceWrongDirectionTimer = 0f;
                }
            }
            else
            {
                faceWrongDirectionTimer = 0f;
            }
        }

        // A boss left in the stopped state for 3 s resumes walking toward the player at
        // ATKmoveSpeed.
        if (direction == STOPATKingforce || direction == -STOPATKingforce)
        {
            stopTimer += Time.deltaTime;
            if (stopTimer >= 3f)
            {
                direction = Mathf.Abs(ATKmoveSpeed) * checkDirX;
                stopTimer = 0f;
            }
        }
        else
        {
            stopTimer = 0f;
        }

        // While freeze is 0.5 or more it counts down by the frame time and the boss cannot move.
        if (freeze >= 0.5f)
        {
            freeze -= Time.deltaTime;
            Canmove = false;
        }
        else
        {
            // Below 0.5 the freeze is dropped at once: 0.52 minus one 0.033 s frame is 0.487,
            // which is zeroed on the next frame.
            freeze = 0f;
            Canmove = true;

            // Outside combat the boss is pinned at Startposition every frame with no horizontal
            // speed, a non-negative x scale and the BossStand state.
            if (ATKing == false)
            {
                rb.velocity = new Vector2(0, rb.velocity.y);
                transform.position = Startposition;

                Vector3 scale = transform.localScale;
                if (scale.x < 0)
                {
                    scale.x = initialScaleX;
                }
                transform.localScale = scale;

                if ((_boss.stateMachine.CurrentState is BossStand) == false)
                {
                    _boss.stateMachine.ChangeState(new BossStand(_boss));
                }
            }
            else
            {
                // In combat horizontal velocity is direction * moveSpeed, e.g. 1.8 * 1.8 = 3.24
                // units/s when walking and about 0.000018 when stopped.
                rb.velocity = new Vector2(direction * moveSpeed, rb.velocity.y);
            }
        }

        // Sensing and attack choice run only while not frozen and while PlayerAlive holds.
        if (Canmove == true && PlayerAlive == true)
        {
            // 1. ÔßùÜ³áîò¶
            float boxLength = 6f; // Box2DªøÄÙòâ¶
            float boxOffsetY = -5f; // ¶ÊÊÄ¶ ñ¼Â½öèòû¶´
            Vector2 castDirection = Vector2.left;

            Vector2 boxSize = new Vector2(boxLength, 5f);
            // The 6 by 5 box starts 5 units below the body and sweeps 6 units left, so it covers x
            // from 9 left to 3 right of the boss and y from 7.5 to 2.5 below it, whichever way the
            // boss faces.
            RaycastHit2D hitPlayer = Physics2D.BoxCast(rb.position + new Vector2(0, boxOffsetY), boxSize, 0f, castDirection, boxLength, Player);

            // 2. À—õâ¹î¶
            Vector2 rayDirection = new Vector2(direction, 0);
            // Raycast uses only the direction's sign here, so even the tiny stop value casts a
            // full rayLength ray on the facing side.
            RaycastHit2D hitWall = Physics2D.Raycast(rb.position, new Vector2(direction, 0), rayLength, Ground);
            Debug.DrawRay(rb.position, rayDirection * rayLength, Color.green);

            // 3. À—õâÅ¯äÙ¶
            if (wallTurnTimer > 0)
            {
                wallTurnTimer -= Time.deltaTime;
            }

            // 4. À—õâÅ¯ Ý¸Ã¹êÝÑÉ¶
            if (hitWall.collider != null && ((1 << hitWall.collider.gameObject.layer) & Ground) != 0)
            {
                // Restore walking speed first, so a reversal below moves the boss off the wall
                // instead of leaving it nearly still.
                if (direction == STOPATKingforce || direction == -STOPATKingforce)
                {
                    direction = Mathf.Sign(direction) * ATKmoveSpeed;
                }

                // [Ã 8] 5ø× À—õâ¹î¹çÏ´ (3ø×Ù·Å°  Ã—Ä ÞÀîâ)
                stuckTimer += Time.deltaTime;
                // Reverse after 3 s of continuous wall contact; otherwise reverse at once when the
                // hit lies on the side being moved toward.
                if (stuckTimer >= 3f)
                {
                    direction *= -1f;
                    stuckTimer = 0f;
                    rb.velocity = new Vector2(direction * moveSpeed, rb.velocity.y);
                }
                else
                {
                    // [Ã 8] À—œËÈ¢¸Ëñå¹çÏ´ (ÔËþ¹í ×¯ º¾¡Ö³ÜÊæ ºèÃêû÷¹î ¼ïã³)
                    float wallDirX = hitWall.point.x - transform.position.x;
                    // Both signs match, so the wall is ahead; the stuck count restarts after the
                    // turn.
                    if ((wallDirX > 0 && direction > 0) || (wallDirX < 0 && direction < 0))
                    {
                        direction *= -1f;
                        stuckTimer = 0f;
                        rb.velocity = new Vector2(direction * moveSpeed, rb.velocity.y);
                    }
                }
            }
            // Æã×·º¹ ¯×¨Ö° äÙÈûÂ½
            else
            {
                // No wall in range, so the 3 s stuck count restarts.
                stuckTimer = 0f;
            }

            Debug.DrawRay(rb.position + new Vector2(0, boxOffsetY), castDirection * boxLength, Color.red);

            // ¾¢ÈÃØ¥ÑÉ¡ñÑ Ã³ñõóÄ³¡ »¾ö±ö«°â HP¤·°® öÉØ¾û³òÄÉùÉ¡ ÝÑÉ
            if (ATKing == true && isGrounded == true)
            {
                // Each combat frame repeats these calls: Collidertrue, the dash values reloaded
                // from Onedata, and PlayAnimation sent to both HP objects, with no error if they
                // lack a receiver.
                Bosscollider.Instance.Collidertrue();

                RushTime = Onedata.Instance.BossDashtime;
                dashSpeed = Onedata.Instance.BossDash;
                BossHPrim.SendMessage("PlayAnimation", SendMessageOptions.DontRequireReceiver);
                BossHPnaka.SendMessage("PlayAnimation", SendMessageOptions.DontRequireReceiver);

                // µóÄùéâÈýÑÉÇÔ´  
                // ÙÔƺõË ôñç­°Ä ¼ô║∙¿¦ »¾öÚ³·É, 3ø× úãñºÄÉò»ò¾§¡¸¦ Ã³ñõó
                if (playerposition.transform.position.y > transform.position.y)
                {
                    // Time with the player above accumulates and is not reset when the player
                    // drops back down; after 3 s in total while grounded, any running rush is
                    // stopped and a new one starts without calling myAttack.RUSHboss.
                    playerAboveTimer += Time.deltaTime;
                    if (playerAboveTimer >= 3f && isGrounded == true)
                    {
                        Rushing = true;
                        // Bosshold 12 gives a roll from 8 up to 17 (17 excluded when the values
                        // are integers); divided by 24 the hold lasts about 0.33 to 0.7 s.
                        randomTicks = Random.Range(Onedata.Instance.Bosshold - 4, Onedata.Instance.Bosshold + 5);
                        RushTime = randomTicks / 24.0f;

                        if (rushCoroutine != null)
                        { StopCoroutine(rushCoroutine); }

                        rushCoroutine = StartCoroutine(Rush(RushTime));
                        playerAboveTimer = 0f;
                    }
                }

                // ¯û¯×¯Ö° äÙÈû
                if (NormalATKing || Rushing)
                    return;

                // ASØ¥Ñ ¯×¨Ö°
                if (ATKStarted == true)
                {
                    // The return just above leaves Update entirely while an action runs, skipping
                    // the box-cast check and the facing update below. NormalATK sets ATKStarted,
                    // so the first combat frame goes to NormalATK and later frames come here.
                    ChooseATK(); // ôôôñ¿ö   ñÈÏŞ 
                }
                else
                {
                    // NormalATK sets NormalATKing before its first wait, so the next frame returns
                    // early instead of starting another.
                    StartCoroutine(NormalATK(1.5f));
                }
            }

            if (hitPlayer.collider != null)
            {
                if (((1 << hitPlayer.collider.gameObject.layer) & Player) != 0)
                {
                    // Takes effect from the next frame, since the combat block above has already
                    // run this frame.
                    ATKing = true;
                }
            }

        }

        // Positive direction sets Fright and the negated initial x scale; zero or negative
        // direction restores initialScaleX.
        Vector3 facingScale;
        if (direction > 0)
        {
            Fright = true;
            facingScale = transform.localScale;
            facingScale.x = -initialScaleX;
            transform.localScale = facingScale;
            
        }
        else
        {
            Fright = false;
            facingScale = transform.localScale;
            facingScale.x = initialScaleX;
            transform.localScale = facingScale;
        }
    }

    private void Awake()
    {
        // Fetched in Awake so ChooseATK and the coroutines have it from the first Update.
        myAttack = GetComponent<BossATK>();
    }

    /// <summary>
    /// Rolls one action per call. Between 7.5 and 10.5 units away in x a rush is tried with 80%
    /// chance, elsewhere 10%, and it needs the boss grounded. Otherwise myAttack.Count decides: 1
    /// gives a 30% cooldown or NormalATK(1 s), 2 gives a 40% cooldown or NormalATK(0.75 s), and any
    /// other count NormalATK(0.5 s). Example: 9 units away, grounded, roll 0.5 starts a rush.
    /// </summary>
    private void ChooseATK()
    {
        // ñÌÛ¡Ä¡ñðÄµó Ã°ÜÔå ôôôñ
        if ((Rushing == true) || (NormalATKing == true) || (Canmove == false))
            return;

        // Sets a real walking speed before any branch, so movement started from here is not zero.
        moveSpeed = ATKmoveSpeed;
        ATKStarted = true;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        playerposition = player.transform;

        directionToPlayer = playerposition.transform.position - transform.position;
        float distanceX = Mathf.Abs(directionToPlayer.x);

        if (distanceX > 7.5f && distanceX <= 10.5f)
        {
            if (Random.value <= 0.8f)
            {
                if (isGrounded == true)
                {
                    Rushing = true;
                    randomTicks = Random.Range(Onedata.Instance.Bosshold - 4, Onedata.Instance.Bosshold + 5);
                    RushTime = randomTicks / 24.0f;

                    // RUSHboss is called before Rush starts, and rushCoroutine takes the new
                    // handle.
                    myAttack.RUSHboss();
                    rushCoroutine = StartCoroutine(Rush(RushTime));
                }
                else if (myAttack.Count == 1)
                {
                    if (Random.value <= 0.3f)
                    {
                        StartCoroutine(ATKCD(ATKCDTime));
                    }
                    else StartCoroutine(NormalATK(1f));
                }
                else if (myAttack.Count == 2)
                {
                    if (Random.value <= 0.4f)
                    {
                        StartCoroutine(ATKCD(ATKCDTime));
                    }
                    else StartCoroutine(NormalATK(0.75f));
                }
                else StartCoroutine(NormalATK(0.5f));
            }
            else if (myAttack.Count == 1)
            {
                if (Random.value <= 0.3f)
                {
                    StartCoroutine(ATKCD(ATKCDTime));
                }
                else StartCoroutine(NormalATK(1f));
            }
            else if (myAttack.Count == 2)
            {
                if (Random.value <= 0.4f)
                {
                    StartCoroutine(ATKCD(ATKCDTime));
                }
                else StartCoroutine(NormalATK(0.75f));
            }
            else StartCoroutine(NormalATK(0.5f));
        }
        else
        {
            // Outside the 7.5 to 10.5 band only 10% of rolls try a rush; the remaining branches
            // match the band's.
            if (Random.value <= 0.1f)
            {
                if (isGrounded == true)
                {
                    Rushing = true;
                    randomTicks = Random.Range(Onedata.Instance.Bosshold - 4, Onedata.Instance.Bosshold + 5);
                    RushTime = randomTicks / 24.0f;

                    myAttack.RUSHboss();
                    rushCoroutine = StartCoroutine(Rush(RushTime));
                }
                else if (myAttack.Count == 1)
                {
                    if (Random.value <= 0.3f)
                    {
                        StartCoroutine(ATKCD(ATKCDTime));
                    }
                    else StartCoroutine(NormalATK(1f));
                }
                else if (myAttack.Count == 2)
                {
                    if (Random.value <= 0.4f)
                    {
                        StartCoroutine(ATKCD(ATKCDTime));
                    }
                    else StartCoroutine(NormalATK(0.75f));
                }
                else StartCoroutine(NormalATK(0.5f));
            }
            else if (myAttack.Count == 1)
            {
                if (Random.value <= 0.3f)
                {
                    StartCoroutine(ATKCD(ATKCDTime));
                }
                else StartCoroutine(NormalATK(1f));
            }
            else if (myAttack.Count == 2)
            {
                if (Random.value <= 0.4f)
                {
                    StartCoroutine(ATKCD(ATKCDTime));
                }
                else StartCoroutine(NormalATK(0.75f));
            }
            else StartCoroutine(NormalATK(0.5f));
        }
    }

    /// <summary>
    /// Plays the start/stop animation for a random 24-per-second tick count, then picks walk or
    /// stand from the current direction. It does nothing while an attack animation plays or before
    /// walkHeld is set.
    /// </summary>
    private IEnumerator StartstopMOVE()
    {
        if (myAttack.PlayING == true || walkHeld == false)
        {
            yield break;
        }

        _boss.stateMachine.ChangeState(new StartstopMove(_boss));

        // ·̽÷ìÐÝÑÉÇÔ´ 
        int minFrame = baseRandomFrame - 4;                     // ôÅúå äÖýä¿âã
        int maxframe = baseRandomFrame + 3;                     // Ï¸üü äÖý÷ ̳ Ùÿ³¥
        // Keeps the lower bound at 1 tick when baseRandomFrame is 4 or less.
        if (minFrame < 1) minFrame = 1;                         // µ¨ú ¨óæñ
        
        // With baseRandomFrame 5 the bounds are 1 and 8, and integer Random.Range excludes 8, so 1
        // to 7 ticks: about 0.042 to 0.29 s at 24 ticks per second.
        float startstopTicks = Random.Range(minFrame, maxframe);
        float startstopSeconds = startstopTicks / 24f;
        yield return new WaitForSeconds(startstopSeconds); // ýÅø´ìÐÝÑÉÇÔ´ 
        
        if ((myAttack.PlayING == false))
        {
            if (direction == moveSpeed || direction == -moveSpeed)
            {
                _boss.stateMachine.ChangeState(new BossMove(_boss));
            }
            else
            {
                _boss.stateMachine.ChangeState(new BossStand(_boss));
            }
        }
    }

    /// <summary>
    /// Holds NormalATKing for waitTime seconds, blocking new actions, then zeroes myAttack.Count,
    /// so ChooseATK's count-based branch next picks NormalATK(0.5 s).
    /// </summary>
    private IEnumerator ATKCD(float waitTime)
    {
        ATKCDTime = Onedata.Instance.BossATKCD;
        NormalATKing = true;

        yield return new WaitForSeconds(waitTime);
        myAttack.Count = 0;
        NormalATKing = false;
    }

    /// <summary>
    /// Turns the boss toward the player, waits waitTime, then decides: a wall toward the player
    /// means stop without attacking, more than 4 units away means walk toward the player, otherwise
    /// stop. A stop runs StartstopMOVE to its end and, if no wall was found and the boss is
    /// grounded, calls myAttack.ATKboss.
    /// </summary>
    private IEnumerator NormalATK(float waitTime)
    {
        if ((Rushing == true) || (NormalATKing == true))
        {
            yield return null;
        }

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        playerposition = player.transform;

        directionToPlayer = playerposition.transform.position - transform.position;
        float distanceX = Mathf.Abs(directionToPlayer.x);

        float checkDirX = directionToPlayer.x >= 0 ? 1f : -1f;

        // Keeps the current magnitude and only flips the sign, so a stopped boss stays stopped
        // here.
        direction = Mathf.Abs(direction) * checkDirX;

        // Set before the wait so Update stops choosing actions during the wind-up.
        NormalATKing = true;
        yield return new WaitForSeconds(waitTime);

        moveSpeed = ATKmoveSpeed;

        // ·̽÷ ÎÓÞÏ û÷¹î ±✢§
        Vector2 rayDir = new Vector2(checkDirX, 0);
        // Wall check toward the player, using offsets measured before the wait; the player is not
        // measured again.
        RaycastHit2D hitWall = Physics2D.Raycast(rb.position, rayDir, rayLength, Ground);

        bool isHitWallBeforeATK = false;

        // 1. À—õâ Ã§öâøê(ÎÓÞÏû÷¹î)¸ú­§ ÀÛïÏ Ëñ±˜
        if (hitWall.collider != null)
        {
            isHitWallBeforeATK = true;
            if (checkDirX > 0) direction = STOPATKingforce;
            else direction = -STOPATKingforce;
        }
        // 2. À—õâÈ£ö«ï« ôôôñèÑÉÔ÷ ÏÑÏßÏƻӡîñÌŞºï«Ìø äÝÖ» Ã¯èÝÏ
        else if (distanceX > 4f)
        {
            // Example: player 6 units left gives distanceX 6 and x -6, so direction becomes
            // -moveSpeed, -1.8.
            if (directionToPlayer.x > 4f) direction = moveSpeed;
            else direction = -moveSpeed;
            
        }

        // 3. À—õâ ïÏâ¶ô ôêî¯ûú º¾¾•
        else
        {
            if (directionToPlayer.x >= 0) direction = STOPATKingforce;
            else direction = -STOPATKingforce;
        }

        // ÊÐâ¡
        if (isHitWallBeforeATK == false)
        {
            // The walk animation starts only if no attack animation is playing.
            if (direction == moveSpeed || direction == -moveSpeed)
            {
                if (myAttack.PlayING == false)
                {
                    _boss.stateMachine.ChangeState(new BossMove(_boss));
                }
            }
        }
            // 2-2. ½ÜóÄ ñ¼Ãñ¿¡(¢·¢èÃð/ñ¼Ãñ»ê) öÉØ¾Õàòò» ÀÚÏ¥ 
        if (direction == STOPATKingforce || direction == -STOPATKingforce)
        {
            // Waiting on the nested coroutine holds this one until StartstopMOVE ends, which is at
            // once when walkHeld is false or an attack plays.
            yield return StartCoroutine(StartstopMOVE());

            if (isHitWallBeforeATK == true) // ÈÃØ¥ÑÄ ¯Ú´¿ÈÚ òÉ¡¶   (±✢§³ö«Ìø  ¯ÚÏÞ)
            {
                // A wall blocked the approach: end in BossStand, clear NormalATKing and skip the
                // attack.
                _boss.stateMachine.ChangeState(new BossStand(_boss));
                NormalATKing = false;
                yield break;
            }
        }

        // 3. ÊÐâ¡ø£ (¢·¢èÃðòÄÉù ÈÚ¡Ô±¸ôñô ×Æ Ñ·ÏâˋÑÝ  û÷¹î×è ö«¿Ê)
        if ((direction == -STOPATKingforce || direction == STOPATKingforce) && isGrounded)
        {
                // Only a grounded, stopped boss attacks; a walking boss leaves this pass without
                // one.
                myAttack.ATKboss();
                if (ATKStarted == false)
                {
                    ATKStarted = true;
                }
        }
        // Set on every path that reaches here, so Update hands later choices to ChooseATK.
        ATKStarted = true;

        // ¤ñÐå °æäÙÈû
        NormalATKing = false;
    }

    /// <summary>
    /// Faces the player, holds for waitTime, then dashes: each frame it checks for a wall ahead and
    /// otherwise sets a clamped velocity toward the player. The dash ends after maxDashTime, within
    /// 0.5 units of the target, or at a wall; then it eases to a stop over 0.1 s and waits 0.5 s
    /// before clearing Rushing.
    /// </summary>
    private IEnumerator Rush(float waitTime)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player"); // ¤·°®
        playerposition = player.transform;
        // The target keeps the boss's own y, so only the x gap to where the player stood at the
        // start matters.
        Vector2 targetPosition = new Vector2(playerposition.position.x, transform.position.y);

        // Ãðñ¦ÑÄ׳ô«╗ÏÔ÷
        directionToPlayer = playerposition.transform.position - transform.position;

        float rayDirX = directionToPlayer.x >= 0 ? 1f : -1f;

        direction = Mathf.Abs(direction) * rayDirX;

        Rushing = true;
        yield return new WaitForSeconds(waitTime); // ýÅø´ ¤òÃ°ìÐÝÑ

        float timer = 0f;
        // A squared distance of 0.25 means the dash stops within 0.5 units.
        float stopDistanceSqr = 0.25f;
        float stopDuration = 0.1f;
        float elapsed = 0f;

        // ¼ô±¤ÌºÇõüø·¡´ñËñÈª §üÞ»ÞÀîâ,§üÏç(3ø×)
        while (timer < maxDashTime && ((Vector2)transform.position - targetPosition).sqrMagnitude > stopDistanceSqr)
        {
            // [Ã 7] ·̽÷ »¾ö±Ã¢ÃâÆÄ ¾±æ´ÙÆ¾ñù     (ÉïîÑÌµû¾Í¾ï¸¦ ÜŞýñÊ£Ï¥)

            Vector2 rayDir = new Vector2(rayDirX, 0);
            RaycastHit2D hitWall = Physics2D.Raycast(rb.position, rayDir, rayLength, Ground);

            if (hitWall.collider != null)
            {
                // ·̽÷³Ö ±✢§³Ö ¹Ô¾±öè ùåÞÏüÃ ùÐ³ÑÏÚ  (º¾Õæû«Ì° ÊÐâ¡³  Ñ·ÏâˋÑÝ ö·º¹á«ú£)
                direction = (rayDirX > 0) ? -STOPATKingforce : STOPATKingforce;
                // At a wall, direction becomes the tiny stop value pointing away from it, which
                // Update's stop timer later turns back into walking toward the player.
                rb.velocity = new Vector2(direction, rb.velocity.y);
                break;
            }
            // Uses the offset measured at the start, y included. Example: offset (8, 1) with
            // dashSpeed 5 gives (40, 5), length about 40.3, clamped to 30: about (29.8, 3.7).
            rb.velocity = Vector2.ClampMagnitude(directionToPlayer * dashSpeed, 30f);
            timer += Time.deltaTime;
            yield return null;
        }

        // Eases the velocity to zero over 0.1 seconds, starting from the velocity the dash ended with.
        Vector2 startVel = rb.velocity;
        while (elapsed < stopDuration)
        {
            rb.velocity = Vector2.Lerp(startVel, new Vector2(0, startVel.y), elapsed / stopDuration);
            elapsed += Time.deltaTime;
            yield return null;
        }
        // The last Lerp step stays below t = 1, so horizontal speed is set to exactly zero here.
        rb.velocity = new Vector2(0, rb.velocity.y);

        // Rushing stays true for this extra 0.5 s, so no new action starts yet.
        yield return new WaitForSeconds(0.5f);
        Rushing = false;
    }

    /// <summary>
    /// Sends Alpha0 to both HP objects, with no error if either has no receiver.
    /// </summary>
    public void BossDie()
    {
        // HP ¢⌂°¶ ÅÌòÑ
        BossHPrim.SendMessage("Alpha0", SendMessageOptions.DontRequireReceiver);
        BossHPnaka.SendMessage("Alpha0", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Stops any running rush, clears Rushing and ATKing, zeroes velocity and returns the boss to
    /// Startposition with a non-negative x scale. NormalATKing, ATKStarted and direction keep their
    /// values.
    /// </summary>
    public void ResetHPmove()
    {
        if (rushCoroutine != null)
        {
            StopCoroutine(rushCoroutine);
            rushCoroutine = null;
        }

        Rushing = false;
        ATKing = false;
        rb.velocity = Vector2.zero;
        transform.position = Startposition;

        Vector3 scale = transform.localScale;
        if (scale.x < 0)
        {
            scale.x = initialScaleX;
        }
        transform.localScale = scale;
    }

    /// <summary>
    /// The boss counts as grounded only while touching a Ground-layer contact whose normal points
    /// mostly upward (y above 0.8). It is cleared before each physics step, and any collision of
    /// that step may set it again.
    /// </summary>
    private void FixedUpdate()
    {
        isGrounded = false;
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (((1 << collision.gameObject.layer) & Ground) != 0)
        {
            foreach (var contact in collision.contacts)
            {
                // Only contacts with an upward normal count, so a floor (normal y = 1) grounds the
                // boss and a wall (normal y = 0) does not.
                if (contact.normal.y > 0.8f)
                {
                    isGrounded = true;
                }
            }
        }
    }
}
