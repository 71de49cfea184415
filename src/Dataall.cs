/*
 * Holds shared game progress values (exp, Levelall, Diff) and a list of Character records, reached
 * through Instance, which the last Awake to run sets.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Dataall : MonoBehaviour
{
    //遊戲累積經驗次數
    public int exp { get; set; }
    // 遊戲等級
    public int Levelall;
    // 遊戲難易度
    public int Diff;

    public static Dataall Instance { get; set; }
    // 角色與等級設定類別
    public class Character
    {
        public string Name { get; set; } // 單位名稱
        public int HP { get; set; }      // 血量
        public int ATK { get; set; }     // 攻擊力
        public Character(string name, int hp, int atk)
        {
            Name = name;
            HP = hp;
            ATK = atk;
        }
    }

    // 遊戲角色儲存
    public List<Character> characters;

    /// <summary>
    /// Clamps the inspector level into 1 to 10: 15 becomes 10, and 0 or -3 becomes 1. Anything that
    /// reads Levelall before this Start runs sees the raw value.
    /// </summary>
    void Start()
    {
        // 最優雅的數值保底與上限控制 (遊戲初始化必做的安全過濾)
        if (Levelall > 10)
        {
            Levelall = 10;
        }
        else if (Levelall <= 0)
        {
            Levelall = 1;
        }
    }

    private void Awake()
    {
        Instance = this;

    }

    
}
