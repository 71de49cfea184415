/*
 * Holds the player's stats. Redata derives HP, ATK and stamina from base values grown 5% per
 * level, with the level read from Dataall and clamped to 1..10. Update recomputes them whenever
 * that level changes. It then moves stamina in 0.1 s ticks: drained by climbStami while clinging
 * to a wall with horizontal input, changed by jumpingStami while airborne, refilled by REStamina
 * on the ground, and finally clamped to 0..Staminafull.
 */
using UnityEngine;
using UnityEngine.UI;

public class Datasana : MonoBehaviour
{
    public static Datasana Instance { get; private set; }
    [Header("動畫偵數")]
    public int[] walkFrameTicks = { 4, 5, 6, 5, 6 };
    public int[] jumpTicks = { 2, 2, 999 };
    public int[] jumpENDTicks = { 99 };
    public int[] jumpTwiceTicks = { 1, 2, 2, 1, 999 };
    public int[] StnadTicks ;
    public int[] climbTicks;
    public int[] FskillTicks = { 6 };
    public int[] SwupTicks = { 24 };
    public int[] ETicks = { 12 };
    public int[] EeTicks = { 8 };
    public int[] ThrTicks = { 5, 8 };
    public int[] ATKTicks = { 6, 8 };
    public int[] ATKEndTicks = { 6, 8 };

    public int baseHP = 380;

    public int baseATK = 60;
    public float baseStamina = 140.0f;

    [Header("基礎數值")]
    public float HP;

    public float ATK;
    public float REStamina;
    public float jumpingStami;
    public float climbStami;
    public float Stamina;
    public float maxHP;
    public float maxStamina;
    private float growthPerLevel;

    public float Staminafull;
    public int level = 1;
    private float staminaTimer;
    private float interval = 0.1f;

    void Start()
    {
        // Awake already ran Redata with growthPerLevel still 0, giving HP 380; this rerun at level
        // 1 gives 380 + round(380 × 0.05 × 1) = 399.
        growthPerLevel = 0.05f;
        UpdateLevel();
        Redata();

    }

    void Update()
    {
        if (level != Dataall.Instance.Levelall) //玩家的data有改動才調整data
        {
            UpdateLevel();
            Redata();
        }

        staminaTimer += Time.deltaTime;
        if ((!Movesana.Instance.isGrounded) && ((Movesana.Instance.wallLeft) || (Movesana.Instance.wallRight)) && (Mathf.Abs(Movesana.Instance.moveX) > 0.5f))
        {
            // Example: a staminaTimer of 0.23 gives 2 ticks, subtracting 2 × climbStami; the reset
            // to zero that follows drops the 0.03 remainder.
            int tickCount = (int)(staminaTimer / interval);
            if (tickCount > 0)
            {
                Stamina -= tickCount * climbStami;
                staminaTimer -= tickCount * interval;
                staminaTimer = 0f;
            }
        }
        else if (!Movesana.Instance.CheckGrounded())
        {
            int tickCount = (int)(staminaTimer / interval);
            if (tickCount > 0)
            {
                Stamina += tickCount * jumpingStami;
                staminaTimer -= tickCount * interval;
                staminaTimer = 0f;
            }
        }
        else
        {
            // Equivalent to the tickCount > 0 test below.
            if (staminaTimer >= interval)
            {
                int tickCount = (int)(staminaTimer / interval);
                if (tickCount > 0)
                {
                    Stamina += tickCount * REStamina;
                    staminaTimer -= tickCount * interval;
                    staminaTimer = 0f;
                }
            }
        }

        if (Stamina > Staminafull)
        {
            Stamina = Staminafull;
        }
        if (Stamina <= 0)
        {
            Stamina = 0;
        }
    }

    void UpdateLevel()
    {
        level = Mathf.Clamp(Dataall.Instance.Levelall, 1, 10);//以防亂改數值
    }

    void Redata()
    {
        // At level 10, HP and maxHP become 380 + 190 = 570; HP is refilled, not kept, whenever
        // Redata runs.
        HP = baseHP + Mathf.RoundToInt(baseHP * growthPerLevel * level);
        maxHP = baseHP + Mathf.RoundToInt(baseHP * growthPerLevel * level);

        ATK = baseATK + Mathf.RoundToInt(baseATK * growthPerLevel * level);

        Stamina = baseStamina + Mathf.RoundToInt(baseStamina * growthPerLevel * level);
        maxStamina = baseStamina + Mathf.RoundToInt(baseStamina * growthPerLevel * level);

        // Staminafull is the cap used in Update, equal to maxStamina here.
        Staminafull = Stamina;
    }

    void Awake()
    {
        Instance = this;
        UpdateLevel();
        Redata();
    }

}
