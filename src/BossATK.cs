/*
 * Runs the boss's attacks, health and death. Stats load from Onedata half a second after Start.
 * ATKboss then steps through a three-step combo tracked by Count, which Update wraps back to 0,
 * while RUSHboss starts a separate dash attack. Each attack sets a BossAnime state, holds PlayING
 * for the animation's length and spawns sword prefabs under the boss at a fixed offset, often
 * after a coroutine delay. Some swords get a Damage1 component that copies BossMOVE's flags and
 * the attack value. TakeDamage only counts hits while BossMOVE reports ATKing, and ResetHP stops
 * every pending coroutine and restores full HP.
 */
using System.Collections;
using DG.Tweening;
using FMODUnity;
using UnityEngine;

public class BossATK : MonoBehaviour, IHP
{
    /// <summary>
    /// Current health. It keeps its inspector value until StartCD copies Onedata's BossHP, and it
    /// is clamped at 0 before Die runs.
    /// </summary>
    public float MonsterHP;
    /// <summary>
    /// The value ResetHP restores MonsterHP to, loaded from the same Onedata field as MonsterHP.
    /// </summary>
    public float MonstermaxHP;
    /// <summary>
    /// Copied into each Damage1 sword when that sword is spawned, so later changes do not reach
    /// swords already alive.
    /// </summary>
    public float MonsterATK;
    /// <summary>
    /// Swords are placed at local position (-ATKdistance, -Ydistance) after being parented to the
    /// boss; BUSTing places its sword 1 further down.
    /// </summary>
    public float ATKdistance = 0.875f;
    public float Ydistance = 5f;
    /// <summary>
    /// True while a PlayANIME timer runs. Overlapping timers each set it false when their own wait
    /// ends, so the first timer to finish clears it even if a longer one is still waiting.
    /// </summary>
    public bool PlayING = false;
    /// <summary>
    /// Combo step for ATKboss: 0 is the plain slash, 1 the second slash, 2 a burst or a cross.
    /// ATKboss increments it after each call, and Update sets it back to 0 once it reaches 3 or the
    /// boss can't move.
    /// </summary>
    public int Count = 0;
    /// <summary>
    /// Set true whenever an attack starts; this class clears it in Start and ResetHP.
    /// </summary>
    public bool ATKSTARTing = false;
    public GameObject BossHPmask;
    public GameObject RushSwordPrefab;
    public GameObject SwordPrefab;
    public GameObject SwordPrefabcross;
    public GameObject SwordPrefabbusting;
    public GameObject Youwin;
    private BossMOVE myMove;
    private BossAnime _boss;
    private float randomTicks;
    /// <summary>
    /// Toggles on each step-0 attack: the first one sets it, the next clears it and also runs
    /// ATKone. Steps 1 and 2 always clear it.
    /// </summary>
    private bool ATKoneed = false;
    private GameObject DELGameObject;
    private GameObject Pplayer;
    private void Awake()
    {
        // Fetched in Awake so BossMOVE is available before any Start can lead to TakeDamage or
        // ResetHP.
        myMove = GetComponent<BossMOVE>();
    }

    // Start is called before the first frame update
    void Start()
    {
        _boss = GetComponent<BossAnime>();
        Count = 0;
        ATKSTARTing = false;
        Application.targetFrameRate = 60;

        if (Onedata.Instance != null)
        {
            // Stats are read after a 0.5 s delay rather than here. If Onedata is missing, they
            // keep their inspector values.
            StartCoroutine(StartCD(0.5f));
        }
        else
        {
            Debug.LogError("Onedata == null");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the combo restarts from step 0 whenever BossMOVE.Canmove is
        // false.
        if (!myMove.Canmove || Count >= 3)
        {
            Count = 0;
        }
    }
    public float EnemyHP
    {
        get
        {
            return MonsterHP;
        }
    }
    public void TakeDamage(float damage)
    {
        // A hit landing while ATKing is false is ignored completely: no HP loss and no HP bar
        // update.
        if(!myMove.ATKing)
            return;
        // Damage is rounded up before it is subtracted: 12.2 becomes 13, so any positive hit
        // removes at least 1 HP.
        MonsterHP -= Mathf.CeilToInt(damage);
        // The HP mask gets the new value through SendMessage; DontRequireReceiver keeps this
        // silent if no UpdateHP method exists there.
        BossHPmask.SendMessage("UpdateHP",MonsterHP,SendMessageOptions.DontRequireReceiver);
        if (MonsterHP <= 0)
        {
            MonsterHP = 0;
            Die();
        }
    }
    void Redata()
    {
    }
    void Die()
    {
        Savepoint.Instance.bossdie = true;
        // The win object appears 4 units below the boss.
        Vector3 youwinPosition = new Vector3(transform.position.x,transform.position.y - 4f,transform.position.z);
        Instantiate(Youwin,youwinPosition,Quaternion.identity);
        Bosscollider.Instance.Colliderfalse();
        myMove.BossDie();
        // Destroying the boss also destroys any swords still parented to it. The detached busting
        // sword is not affected.
        Destroy(gameObject);
    }
    void SpawnSwordtwo()
    {
        _boss.stateMachine.ChangeState(new BossStand(_boss));
        // Random.Range with int arguments excludes the upper bound, so this gives 10–14 ticks.
        // Divided by 24 per second, that holds PlayING for about 0.42–0.58 s.
        randomTicks = Random.Range(10,15);
        StartCoroutine(PlayANIME(randomTicks/24));
        _boss.stateMachine.ChangeState(new ATK01(_boss));
        Vector3 Swordpos = transform.position;
        Vector3 swordOffset;
        if(myMove.Fright)
        {
            swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
        }
        else
        {
            swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
        }
        GameObject newSword = Instantiate(SwordPrefab, Swordpos, Quaternion.identity);
        // Parenting before setting localPosition places the sword relative to the boss and makes
        // it move with the boss while it is alive.
        newSword.transform.SetParent(transform);
        newSword.transform.localPosition = swordOffset;
        Damage1 swordScript = newSword.GetComponent<Damage1>();
        if (swordScript != null)
        {
            swordScript.Fright = myMove.Fright;
            swordScript.Rushing = myMove.Rushing;
            swordScript.MonsterATK = MonsterATK;
        }
        Vector3 newScale = newSword.transform.localScale;
        // Forcing a positive local x scale leaves the sword's mirroring to the boss's own scale as
        // its parent.
        newScale.x = Mathf.Abs(newScale.x);
        newSword.transform.localScale = newScale;
        // This second-step sword lives 0.3 s; the step-0 sword from SpawnSword lives 0.5 s.
        Destroy(newSword,0.3f);
    }

        IEnumerator SpawnSword(float duration)
        {
            // Delays the spawn into the StartATK animation; ATKboss passes 0.25 s.
            yield return new WaitForSeconds(duration);
            Vector3 Swordpos = transform.position;
            Vector3 swordOffset;
            if(myMove.Fright)
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            else
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            GameObject newSword = Instantiate(SwordPrefab, Swordpos, Quaternion.identity);
            newSword.transform.SetParent(transform);
            newSword.transform.localPosition = swordOffset;
            Damage1 swordScript = newSword.GetComponent<Damage1>();
            if (swordScript != null)
            {
                swordScript.Fright = myMove.Fright;
                swordScript.Rushing = myMove.Rushing;
                swordScript.MonsterATK = MonsterATK;
            }
            Vector3 newScale = newSword.transform.localScale;
            newScale.x = Mathf.Abs(newScale.x);
            newSword.transform.localScale = newScale;
            Destroy(newSword,0.5f);
        }
    
    public void RUSHboss()
    {
        _boss.stateMachine.ChangeState(new RustHold(_boss));
        // Reuses the tick count stored in BossMOVE for the rush instead of rolling one here.
        randomTicks = myMove.randomTicks;
        StartCoroutine(PlayANIME(randomTicks/24));
        //敵人音效
        RuntimeManager.PlayOneShot("event:/BossatkW",transform.position);
        // RUSHCD spawns the rush sword 0.5 s from now, after its own two 0.25 s waits.
        StartCoroutine(RUSHCD(0.25f));
        ATKSTARTing = true;
        }
    public void ATKboss()
    {
        RuntimeManager.PlayOneShot("event:/Bossatk",transform.position);
        if(Count == 1)
        {
            ATKoneed = false;
            BossF_1.Instance.PlayFlash();
            SpawnSwordtwo();
        }
        else if (Count == 2)
        {
            ATKoneed = false;
            // Random.value lies in [0, 1], so about 70% of step-2 attacks are bursts and the rest
            // are crosses.
            float burstRoll = Random.value;
            _boss.stateMachine.ChangeState(new BossStand(_boss));
            if(burstRoll <= 0.7f)
             {
                Bustart_0.Instance.PlayFlash();
                BUSTboss();
             }
             else
             {
                StartCoroutine(CROSSboss());
             }
        }
        else
        {
            if(ATKoneed)
            {
                ATKoneed = false;
                // StartCoroutine runs ATKone up to its wait at once, so its BossStand change
                // happens before StartATK is set below.
                StartCoroutine(ATKone(0.2f));
            }
            else
            {
                ATKoneed = true;
            }
            BossF_0.Instance.PlayFlash();
            // 14–18 ticks, which gives about 0.58–0.75 s of PlayING.
            randomTicks = Random.Range(14,19);
            StartCoroutine(PlayANIME(randomTicks/24));
            _boss.stateMachine.ChangeState(new StartATK(_boss));
            StartCoroutine(SpawnSword(0.25f));
        }
        ATKSTARTing = true;
        // Incremented after every branch; Update wraps it once it reaches 3.
        Count ++;
    }
        void BUSTboss()
        {
            _boss.stateMachine.ChangeState(new Bust(_boss));
            randomTicks = Random.Range(14,19);
            StartCoroutine(PlayANIME(randomTicks/24));
            Vector3 Swordpos = transform.position;
            Vector3 swordOffset;
            if(myMove.Fright)
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            else
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            GameObject newSword = Instantiate(SwordPrefabcross, Swordpos, Quaternion.identity);
            newSword.transform.SetParent(transform);
            newSword.transform.localPosition = swordOffset;
            Vector3 newScale = newSword.transform.localScale;
            newScale.x = Mathf.Abs(newScale.x);
            newSword.transform.localScale = newScale;
            ATKSTARTing = true;
            // The busting sword follows 0.5 s later, while this cross sword is gone after 0.3 s.
            StartCoroutine(BUSTing(0.5f));
            Destroy(newSword,0.3f);
        }
        IEnumerator CROSSboss()
        {
            BossF_2.Instance.PlayFlash();
            _boss.stateMachine.ChangeState(new ATK23(_boss));
            StartCoroutine(PlayANIME(0.75f));
            Vector3 Swordpos = transform.position;
            Vector3 swordOffset;
            if(myMove.Fright)
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            else
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            GameObject newSword = Instantiate(SwordPrefab, Swordpos, Quaternion.identity);
            newSword.transform.SetParent(transform);
            newSword.transform.localPosition = swordOffset;
            Vector3 newScale = newSword.transform.localScale;
            newScale.x = Mathf.Abs(newScale.x);
            newSword.transform.localScale = newScale;
            ATKSTARTing = true;
            // Timeline: the first sword spawns at 0. CROSSCD starts at 0.5 s and spawns the cross
            // sword 5/12 s later, at about 0.92 s. Destroy is called only after this wait, so the
            // first sword lives 0.75 s.
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(CROSSCD((5f/12f)));
            Destroy(newSword,0.25f);
        }
        public IEnumerator RUSHCD(float duration)
        {
            // The flash plays at once. The Rust state follows after duration (0.25 s from
            // RUSHboss), and the sword after a further 0.25 s.
            Rust_0.Instance.PlayFlash();
            yield return new WaitForSeconds(duration);
            _boss.stateMachine.ChangeState(new Rust(_boss));
            StartCoroutine(PlayANIME(0.75f));
            yield return new WaitForSeconds(0.25f);
            Vector3 Swordpos = transform.position;
            Vector3 swordOffset;
            if(myMove.Fright)
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            else
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            GameObject newSword = Instantiate(RushSwordPrefab, Swordpos, Quaternion.identity);
            newSword.transform.SetParent(transform);
            newSword.transform.localPosition = swordOffset;
            // Facing, rush flag and attack are copied now, at spawn, not when the rush began.
            Damage1 swordScript = newSword.GetComponent<Damage1>();
            if (swordScript != null)
            {
                swordScript.Fright = myMove.Fright;
                swordScript.Rushing = myMove.Rushing;
                swordScript.MonsterATK = MonsterATK;
            }
            Vector3 newScale = newSword.transform.localScale;
            newScale.x = Mathf.Abs(newScale.x);
            newSword.transform.localScale = newScale;
            ATKSTARTing = true;
            Destroy(newSword,1f);
        }
        IEnumerator BUSTing(float duration)
        {
            yield return new WaitForSeconds(duration);
            Vector3 Swordpos = transform.position;
            Vector3 swordOffset;
            if(myMove.Fright)
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance-1f,0); 
            }
            else
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance-1f,0); 
            }
            GameObject newSword = Instantiate(SwordPrefabbusting, Swordpos, Quaternion.identity);
            newSword.transform.SetParent(transform);
            newSword.transform.localPosition = swordOffset;
            // Detaching after placement keeps the world position but stops the sword from
            // following the boss, so it can outlive the boss for its 6 s lifetime.
            newSword.transform.SetParent(null);
            Vector3 newScale = newSword.transform.localScale;
            // Taken after detaching, so the sword ends with a positive x scale in world space
            // whichever way the boss faced.
            newScale.x = Mathf.Abs(newScale.x);
            newSword.transform.localScale = newScale;
            ATKSTARTing = true;
            Destroy(newSword,6f);
        }
        IEnumerator CROSSCD(float duration)
        {
            BossF_3.Instance.PlayFlash();
            yield return new WaitForSeconds(duration);
            Vector3 Swordpos = transform.position;
            Vector3 swordOffset;
            if(myMove.Fright)
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            else
            {
                swordOffset = new Vector3(-ATKdistance,-Ydistance,0); 
            }
            GameObject newSword = Instantiate(SwordPrefabcross, Swordpos, Quaternion.identity);
            newSword.transform.SetParent(transform);
            newSword.transform.localPosition = swordOffset;
            Vector3 newScale = newSword.transform.localScale;
            newScale.x = Mathf.Abs(newScale.x);
            newSword.transform.localScale = newScale;
            ATKSTARTing = true;
            Destroy(newSword,0.25f*2);
        }
        IEnumerator StartCD(float duration)
        {
            yield return new WaitForSeconds(duration);
            // Until this runs, TakeDamage works on the inspector values, and ResetHP would restore
            // the inspector MonstermaxHP.
            MonsterHP = Onedata.Instance.BossHP;
            MonstermaxHP = Onedata.Instance.BossHP;
            MonsterATK = Onedata.Instance.BossATK;
        }
            /// <summary>
            /// Callers pass ticks divided by 24. For example, 12 ticks hold PlayING true for 0.5 s.
            /// </summary>
            IEnumerator PlayANIME(float duration)
    {
        PlayING = true;
        yield return new WaitForSeconds(duration);
        PlayING = false;
    }
        public void ResetHP()
        {
            myMove.ResetHPmove();
            MonsterHP = MonstermaxHP;
            // Cancels pending sword spawns, PlayANIME timers and a StartCD that has not finished.
            // Swords already spawned still expire by their own Destroy delays. PlayING is cleared
            // by hand because its timer no longer ends.
            StopAllCoroutines();
            Bosscollider.Instance.Colliderfalse();
            ATKSTARTing = false;
            PlayING = false;
            _boss.stateMachine.ChangeState(new BossStand(_boss));
        }
        IEnumerator ATKone(float duration)
    {
        _boss.stateMachine.ChangeState(new BossStand(_boss));
        yield return new WaitForSeconds(duration);
    }
    IEnumerator ANIMECD(float duration)
    {
        yield return new WaitForSeconds(duration);
    }
    }
