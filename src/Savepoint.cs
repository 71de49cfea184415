/*
 * Acts as a damageable save point. Every hit marks it as saved, refills Datasana's HP to maxHP,
 * and replays the Sakurafr and Sakurabk effects. The most recently awakened instance becomes
 * Instance.
 */
using UnityEngine;

public class Savepoint : MonoBehaviour, IHP
{
    public bool bossdie;
    public float MonsterHP;
    public bool Saveed;
    public static Savepoint Instance
    {
        get; private set;
    }
    public float EnemyHP
    {
        get
        { return MonsterHP; }
    }
    public Sakurabk mySpecificBk;
    public Sakurafr mySpecificFR;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        MonsterHP = 0;
    }
    void Update()
    {

    }
    public void SavepointATKed()
    {
    }
    public void TakeDamage(float damage)
    {
        Saveed = true;
        Datasana.Instance.HP = Datasana.Instance.maxHP;
        // Damage is rounded up: 2.3 subtracts 3. HP starts at 0, so it goes negative.
        MonsterHP -= Mathf.CeilToInt(damage);
        mySpecificFR.SakuraFRStart();
        mySpecificBk.SakurabkStart();
    }
}
