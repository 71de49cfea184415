using UnityEngine;

public class Sakura : MonoBehaviour,IHP
{
    public float MonsterHP;
    public float MonsterATK;
    public float EnemyHP { get { return MonsterHP; } }
    public Sakurabk mySpecificBk;
    public Sakurafr mySpecificFR;
    // Start is called before the first frame update
    void Start()
    {
        // Inspector values are overwritten with 0 here.
        MonsterHP = 0;
        MonsterATK = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TakeDamage(float damage)
    {
        // Damage rounds up, so 2.1 removes 3.
        MonsterHP -= Mathf.CeilToInt(damage);
        // Both effect references must be assigned; otherwise this throws after HP has already
        // dropped.
        mySpecificFR.SakuraFRStart();
        mySpecificBk.SakurabkStart();
    }
}
