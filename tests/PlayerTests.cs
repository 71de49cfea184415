/*
 * Plays the level from scripted input the way a person would: walking, jumping, double jumping,
 * dashing, the combo against a monster, right-button locking, the F and R skills, stamina bars and
 * boss damage ending in death. Player, State and Clip are shared helpers, also imported by the
 * rules tests. They read the transform of the Movesana singleton, the current state of AnimeSANA's
 * state machine and the current sprite name. Because the sprite name is read each time, its prefix
 * identifies which clip is playing.
 */
using UnityEngine;
using Xunit;

/// <summary>The player in the level, driven as a person would.</summary>
public class PlayerTests : GameTest
{
    internal static Transform Player
    {
        // Looked up on every access rather than cached, so it follows whichever Movesana instance
        // is current after a level start.
        get { return Movesana.Instance.transform; }
    }

    internal static IState State()
    {
        return Player.GetComponent<AnimeSANA>().stateMachine.CurrentState;
    }

    internal static string Clip()
    {
        // Callers mostly compare prefixes such as walk_ or jumpTwiceL_, since the frame number
        // after the underscore changes as a clip plays.
        return Player.GetComponent<SpriteRenderer>().sprite.name;
    }

    [Fact]
    public void PlayerWalksJumpsDoubleJumpsAndDashesWithTheirClipsWhileTheCameraFollows()
    {
        StartLevel();
        Transform camera = Camera.main.transform;
        Run("press D", "wait 0.6");
        Assert.IsType<Move>(State());
        Assert.StartsWith("walk_", Clip());
        Run("release D", "wait 0.5");
        // After 0.6 s of D and 0.5 s to stop, the player is between 2.5 and 3.2. Playercol matches
        // its x exactly, and Soto sits 0.9 to its left while the player faces right.
        Assert.InRange(Player.position.x, 2.5f, 3.2f);
        Assert.IsType<Stand>(State());
        Assert.Equal(Player.position.x, Find("Playercol").transform.position.x);
        Assert.Equal(Player.position.x - 0.9f, Find("Soto").transform.position.x, 3);
        // The camera may lag up to 0.5 behind the player while it is still catching up.
        Assert.InRange(camera.position.x, Player.position.x - 0.5f, Player.position.x);

        Run("tap W", "wait 0.1");
        Assert.IsType<Jump>(State());
        Assert.True(Player.position.y > 1f);
        Run("wait 1", "tap Space", "press A", "wait 0.3");
        // Once settled, the camera sits at exactly the player's position plus (0, 1, -10).
        Assert.Equal(Player.position + new Vector3(0f, 1f, -10f), camera.position);

        Run("tap W", "wait 0.1", "tap W");
        Assert.IsType<JumpTwiceState>(State());
        Assert.StartsWith("jumpTwiceL_", Clip());
        // Facing left moves Soto to 0.9 on the player's right.
        Assert.Equal(Player.position.x + 0.9f, Find("Soto").transform.position.x, 3);
        // A swing during the double jump must still end in JumpEND.
        Run("tap Mouse0", "wait 0.55");
        Assert.IsType<JumpEND>(State());

        Run("release A", "wait 1");
        float x = Player.position.x;
        Run("tap LeftShift");
        Assert.IsType<Shift>(State());
        Assert.StartsWith("ShiftL_", Clip());
        Run("wait 0.3");
        // A dash must cover more than 2 units left within 0.3 s and end in Stand.
        Assert.True(Player.position.x < x - 2f);
        Assert.IsType<Stand>(State());
    }

    [Fact]
    public void ComboHurtsTheMonsterWithHitEffectsAndTheFourthHitKnocksItBack()
    {
        StartLevel();
        // Invincibility keeps hits from interrupting the four-second walk to the monster.
        Damaged.Instance.isInvincible = true;
        Run("press A", "wait 4", "release A", "mouse -30 1", "wait 1");
        Transform monster = Find("Monster").transform;
        Run("tap Mouse0");
        Assert.Equal(3, Find("SummonSwordEffe").GetComponent<MeshRenderer>().sortingOrder);
        Run("wait 0.3", "tap Mouse0", "wait 0.3", "tap Mouse0", "wait 0.3");
        // Three hits must take exactly 3 × ATK off the monster's 291, the MonsterHP that
        // SettingsRulesTests shows Onedata setting for Normal.
        Assert.Equal(291f - 3 * Datasana.Instance.ATK, monster.GetComponent<Monsterattack>().MonsterHP);
        Assert.Contains("sound: event:/Hit_0", Log);
        Assert.NotNull(Find("EnemyHPbar(Clone)"));
        Assert.NotNull(Find("ATKEffect(Clone)"));
        Assert.NotNull(Find("Dusteffect(Clone)"));

        float x = monster.position.x;
        Run("tap Mouse0");
        Assert.Equal("ATKfourL_0", Clip());
        Assert.NotNull(Find("Busteffect(Clone)"));
        // The fourth hit plays ATKfourL_0, spawns a burst and freezes the monster for more than
        // 0.2 s. After 0.3 s the monster has been knocked more than 2 units left.
        Assert.True(monster.GetComponent<Monstermove>().FreezeTime > 0.2f);
        Run("wait 0.3");
        Assert.True(monster.position.x < x - 2f);

        // S held while attacking gives SwupTwo, with the Swup renderer turned on.
        Run("press S", "tap Mouse0", "release S");
        Assert.IsType<SwupTwo>(State());
        Assert.Equal("SwuptwoL_0", Clip());
        Assert.True(Find("Swup").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void RightButtonLocksTheNearestEnemyMarksItAndAttacksFaceIt()
    {
        StartLevel();
        // A right-click far from any enemy locks nothing and creates no mark.
        Run("mouse -10 1", "tap Mouse1");
        Assert.Null(Mouseca.Instance.TargEnemy);
        Assert.Null(Find("LockRota"));

        // With this offset the mark is expected at (-3, 2.5), one unit above the point of the
        // right-click beside Sakura.
        Mouseca.Instance.LockMark.GetComponent<LockRota>().offset = new Vector3(0f, 1f, 0f);
        Run("mouse -3 1.5", "tap Mouse1");
        Assert.Same(Find("Sakura"), Mouseca.Instance.TargEnemy);
        Assert.Equal(new Vector3(-3f, 2.5f, 0f), Find("LockRota").transform.position);
        // While Sakura is locked on the left, a swing with the mouse to the right still faces
        // left: ATKL_0 with Fright false.
        Run("mouse 5 1", "tap Mouse0");
        Assert.Equal("ATKL_0", Clip());
        Assert.False(Movesana.Instance.Fright);

        // A later right-click releases the lock. Holding the button instead turns on manual aim,
        // and then a swing faces the mouse (ATK_0).
        Run("wait 1", "tap Mouse1");
        Assert.Null(Find("LockRota"));
        Run("press Mouse1", "wait 0.1");
        Assert.True(Mouseca.Instance.isManualAim);
        Assert.True(Mouseca.Instance.mouseright);
        Run("tap Mouse0");
        Assert.Equal("ATK_0", Clip());
    }

    [Fact]
    public void FSkillBlinksBesideTheLockedTargetInvulnerableThenCoolsDown()
    {
        StartLevel();
        Run("mouse -3 1.5", "tap Mouse1", "tap F");
        // The player is invincible only during the blink, which ends after 0.5 s at x -2.5 beside
        // Sakura. The cooldown fill has then dropped only to 0.93 to 0.97.
        Assert.True(Damaged.Instance.isInvincible);
        Run("wait 0.5");
        Assert.False(Damaged.Instance.isInvincible);
        Assert.Equal(-2.5f, Player.position.x, 2);
        Assert.InRange(Find("SkillUI_F").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.93f, 0.97f);

        Run("mouse 10 1.5", "tap Mouse1", "mouse 12 1.5", "tap Mouse1", "tap F", "wait 0.5");
        // Whatever the right-clicks at x 10 and 12 lock, F pressed within its cooldown leaves the
        // player at -2.5.
        Assert.Equal(-2.5f, Player.position.x, 2);
    }

    [Fact]
    public void RSkillThrowsASwordThatHurtsFreezesAndMarksTheTarget()
    {
        StartLevel();
        Run("mouse -3 1.5", "tap Mouse1", "tap R");
        Assert.IsType<RATK>(State());
        Assert.Contains("sound: event:/Sanaatk3", Log);
        Run("wait 0.2");
        // The throw's damage takes Sakura's HP below zero, to between -126 and -107, and also
        // freezes it.
        Assert.InRange(Find("Sakura").GetComponent<Sakura>().MonsterHP, -126f, -107f);
        Assert.True(Find("Sakura").GetComponent<Sakuramove>().FreezeTime > 0f);
        Assert.Contains("sound: event:/RBvelo0", Log);
        foreach (string effect in new[] { "Busteffect(Clone)", "BALLeffect(Clone)", "ATKEffect(Clone)", "Dusteffect(Clone)" })
        {
            // Every hit effect must land near Sakura, between x -4.5 and -1.
            Assert.InRange(Find(effect).transform.position.x, -4.5f, -1f);
        }
        Assert.Null(Find("Swordfl(Clone)"));
        Assert.InRange(Find("SkillUI_R").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.95f, 1f);

        Run("tap R", "wait 0.2");
        // R pressed again within its cooldown plays no second throw sound, so exactly one is
        // logged.
        Assert.Single(Log, "sound: event:/Sanaatk3");
    }

    [Fact]
    public void DashesDrainStaminaAndItsBarsUntilRefusedThenItRefills()
    {
        StartLevel();
        RectTransform bar = (RectTransform)Find("Stamina").transform;
        Transform shake = Find("StaminaShake").transform;
        // The bar's width is maxStamina × 1.86 at full stamina.
        Assert.Equal(Datasana.Instance.maxStamina * 1.86f, bar.sizeDelta.x, 1);
        for (int i = 0; i < 5; i++)
        {
            // Each pass dashes twice, turning with A and D between dashes. After five passes (10
            // dashes) the shake is still at rest, and the eleventh dash is refused.
            Run("tap LeftShift", "wait 0.25", "tap A", "tap LeftShift", "wait 0.25", "tap D");
        }
        Assert.Equal(new Vector3(960f, 80f, 0f), shake.position);
        Run("tap LeftShift");
        float stamina = Datasana.Instance.Stamina;
        Assert.False(Movesana.Instance.shifted);
        Assert.NotEqual(new Vector3(960f, 80f, 0f), shake.position);
        // At the refusal the bar is 5 to 30 wide, both fill amounts are below 0.2 and _IsDanger
        // reads 0. One second later _IsDanger reads -1.
        Assert.InRange(bar.sizeDelta.x, 5f, 30f);
        Assert.True(Find("Soto").GetComponent<MeshRenderer>().material.GetFloat("_FillAmount") < 0.2f);
        Material naka = Find("Staminanaka").GetComponent<MeshRenderer>().material;
        Assert.True(naka.GetFloat("_FillAmount") < 0.2f);
        Assert.Equal(0f, naka.GetFloat("_IsDanger"));

        Run("wait 1");
        // Stamina refills by 18 to 22 in one second, and the shake returns to rest.
        Assert.InRange(Datasana.Instance.Stamina, stamina + 18f, stamina + 22f);
        Assert.Equal(new Vector3(960f, 80f, 0f), shake.position);
        Assert.Equal(-1f, naka.GetFloat("_IsDanger"));
    }

    [Fact]
    public void BossHitsShowOnTheHpDisplaysAndDeathStopsTheGame()
    {
        StartLevel();
        Run("tap Space", "press D", "wait 4.5", "release D");
        // Waits in 0.02 s steps, up to 600 steps (12 s), for HP to leave 399, which marks the
        // boss's first hit.
        for (int i = 0; i < 600 && Datasana.Instance.HP == 399f; i++)
        {
            Run("wait 0.02");
        }
        float hp = Datasana.Instance.HP;
        Assert.Equal(((int)hp).ToString(), Text("CHP"));
        Assert.Equal("399", Text("MaxHP"));
        // Both HP bars are 2 × (32 + HP) wide, so a full 399 gives 862.
        Assert.Equal(2f * (32f + hp), Width("HP"), 1);
        Assert.Equal(2f * (32f + hp), Width("HPtwo"), 1);
        Assert.Contains("sound: event:/Damaged0", Log);
        Assert.NotNull(Find("DamagedEffect(Clone)"));
        Assert.True(Damaged.Instance.isInvincible);
        Assert.IsType<DamagedState>(State());
        // While DamagedState lasts, the camera is off its usual offset of (0, 1, -10) from the
        // player.
        Assert.NotEqual(Player.position + new Vector3(0f, 1f, -10f), Camera.main.transform.position);

        // Death shows CHP 0, YOUDIED and ESCstop, sets timeScale to 0 and pauses the level music.
        LevelTests.DieToTheBoss();
        Assert.Equal("0", Text("CHP"));
        Assert.NotNull(Find("YOUDIED"));
        Assert.NotNull(Find("ESCstop"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(MusicPaused("event:/BGMEvent2"));
    }
}
