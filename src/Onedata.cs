/*
 * Fills one stat table for monsters, flowers and the boss from the difficulty in
 * Option.Instance.currentDiff, which must exist when Start runs. Instance is published in Awake,
 * but the values are only written in Start, and Unity does not order Start calls across objects,
 * so readers should use them only after this Start has run. A difficulty matching none of the
 * three branches leaves the Inspector values untouched.
 */
using UnityEngine;

public class Onedata : MonoBehaviour
{
    public int MonsterHP;
    public int MonsterATK;

    public int FlowerHP;
    public int FlowerATK;

    public int BossHP;
    public int BossATK;
    public float BossDash;
    public float BossDashtime;
    public float BossATKCD;
    public int Bosshold;
    public int ThornsATK;
    public float Tanestartspeed;
    public float Tanestartcd;
    public float Tanespeed;
    public float Tanecd;

    public static Onedata Instance {  get; set; }

    void Start()
    {
        // The three checks are separate ifs on one enum value, so at most one branch runs, and
        // each writes every field.
        if (Option.Instance.currentDiff == Option.Difficulty.Easy)
        {
            MonsterHP = 210;
            MonsterATK = 30;

            FlowerHP = 160;
            FlowerATK = 10;

            BossHP = 1020;
            BossATK = 42;
            BossDash = 1.5f;
            BossDashtime = 1.25f;
            BossATKCD = 2.5f;
            Bosshold = 32;
            ThornsATK = 10;
            Tanestartspeed = 9;
            Tanestartcd = 2;
            Tanespeed = 14f;
            Tanecd = 4f;
        }
        if (Option.Instance.currentDiff == Option.Difficulty.Normal)
        {
            MonsterHP = 291;
            MonsterATK = 50;

            FlowerHP = 200;
            FlowerATK = 28;

            BossHP = 1660;
            BossATK = 70;
            BossDash = 2f;
            BossDashtime = 1f;
            BossATKCD = 1.75f;
            Bosshold = 24;
            ThornsATK = 31;
            Tanestartspeed = 12;
            Tanestartcd = 1.5f;
            Tanespeed = 22f;
            Tanecd = 2.5f;
        }
        // From Easy to Hard, BossATKCD, BossDashtime, Bosshold and both Tane cd values fall, while
        // every HP, ATK and speed field rises.
        if (Option.Instance.currentDiff == Option.Difficulty.Hard)
        {
            MonsterHP = 401;
            MonsterATK = 102;

            FlowerHP = 241;
            FlowerATK = 41;

            BossHP = 2062;
            BossATK = 100;
            BossDash = 2.5f;
            BossDashtime = 0.75f;
            BossATKCD = 1.0f;
            Bosshold = 16;
            ThornsATK = 50;
            Tanestartspeed = 20;
            Tanestartcd = 0.6f;
            Tanespeed = 27f;
            Tanecd = 1.7f;
        }
    }
    void Update()
    {
        
    }
    private void Awake()
    {
        Instance = this;
    }
}
