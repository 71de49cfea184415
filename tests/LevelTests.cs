/*
 * Plays the level as a player would, through Host command lines, and checks what follows: the
 * pause menu, the save tree and retry, fights with the monster, flower, thorns and boss, the
 * guide's text in two languages, stat scaling with level, scene effects and the player's clips.
 * Watch steps Engine one frame at a time for seconds times 60, rounded, and records its probe's
 * value only when it differs from the last one kept, so tests assert on sequences of changes.
 * Watch, SpriteOf and DieToTheBoss are also called from LevelRulesTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The level, driven as a player would.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// A missing SpriteRenderer or sprite makes this throw rather than return null.
    /// </summary>
    internal static string SpriteOf(GameObject go)
    {
        return go.GetComponent<SpriteRenderer>().sprite.name;
    }

    /// <summary>Runs frames for the given time and keeps each new value the probe gives, in order.</summary>
    internal static List<string> Watch(float seconds, Func<string> probe)
    {
        List<string> seen = new List<string>();
        // Frames are counted as seconds times 60, rounded: 0.25 s gives 15 steps, 1.5 s gives 90.
        for (int i = 0; i < Math.Round(seconds * 60f); i++)
        {
            Engine.Step();
            // The probe runs after each step, so it sees the state the frame ends with.
            string value = probe();
            // Only changes are kept: probe values a, a, b, a give [a, b, a].
            if (seen.Count == 0 || seen[seen.Count - 1] != value) seen.Add(value);
        }
        return seen;
    }

    // Right into the arena, on until the boss has killed the player.
    internal static void DieToTheBoss()
    {
        // Host.Do is used because this method is static and Run belongs to a test instance.
        Host.Do("press D");
        // At most 60 half-second waits, 30 s in all, stopping as soon as HP reaches 0 or below.
        for (int i = 0; i < 60 && Datasana.Instance.HP > 0; i++) Host.Do("wait 0.5");
        Host.Do("release D");
        Host.Do("wait 1");
    }

    [Fact]
    public void EscapePausesAndTheButtonsResumeOrGoToTitle()
    {
        StartLevel();
        // Each pass pauses with Escape and leaves with a different input, checking time scale and
        // music both ways.
        foreach (string resume in new[] { "tap Escape", "tap Mouse1", "click StopESCbu" })
        {
            Run("tap Escape");
            Assert.True(Find("ESCstop").activeSelf);
            Assert.True(ESCSTOP.Instance.isPaused);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(MusicPaused("event:/BGMEvent2"));
            Run(resume);
            Assert.Null(Find("ESCstop"));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(MusicPaused("event:/BGMEvent2"));
        }

        // From the pause menu the title button loads the scene named "New Scene" and must leave
        // time running.
        Run("tap Escape", "click Titlebu");
        Assert.Equal("New Scene", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SaveTreeSavesAndHealsAndRetryPutsThePlayerBackThere()
    {
        StartLevel();
        Run("press A", "wait 0.3", "release A", "mouse -3 1", "tap Mouse0", "wait 0.2");
        // Hitting the start tree shows both blossom layers but must not set Saveed.
        GameObject startTree = Find("Sakura");
        Assert.True(startTree.transform.Find("Sakurafr").GetComponent<SpriteRenderer>().enabled);
        Assert.True(startTree.transform.Find("Sakurabk").GetComponent<SpriteRenderer>().enabled);
        Assert.False(Savepoint.Instance.Saveed);

        // Hurt in the arena, then back under the gate to the save tree.
        Run("press D", "wait 4.8", "release D", "wait 2.5", "press A");
        Assert.True(Datasana.Instance.HP < 399);
        // Walks left in 0.05 s steps, at most 100 (5 s), until the player is at x 12.5 or less,
        // then hits the save tree at x 12.
        for (int i = 0; i < 100 && Find("Player").transform.position.x > 12.5f; i++) Run("wait 0.05");
        Run("release A", "mouse 12 1", "tap Mouse0", "wait 0.2");
        Assert.True(Savepoint.Instance.Saveed);
        // The save also heals: CHP is back at 399.
        Assert.Equal("399", Text("CHP"));
        Assert.True(Find("Savepoint").transform.Find("Sakurafr").GetComponent<SpriteRenderer>().enabled);

        // Both skills used on the save tree; untouchable in the arena until the boss bursts, then
        // one hit from death with no stamina left.
        Run("tap Mouse1", "tap F", "wait 0.5", "tap R", "wait 0.3", "tap Mouse1", "press D");
        Damaged.Instance.isInvincible = true;
        // Up to 1200 waits of 0.05 s (60 s) for the boss's burst clone to appear; then HP 1 and
        // stamina 0 make the next hit fatal.
        for (int i = 0; i < 1200 && Find("Bossbust(Clone)") == null; i++) Run("wait 0.05");
        Damaged.Instance.isInvincible = false;
        Datasana.Instance.HP = 1f;
        Datasana.Instance.Stamina = 0f;
        DieToTheBoss();
        Assert.True(Find("YOUDIED").activeSelf);
        Assert.NotNull(Find("Bossbust(Clone)"));
        // Both skill cooldowns are below 999 here after being used, and retry must bring both to
        // 999 or more.
        Assert.True(F_skill.Instance.CDtime < 999f && R_skill.Instance.CDtime < 999f);
        Run("click Retrybu");
        // Retry puts the player at the save tree's x 12 with full HP and stamina, the boss at its
        // start, and the menus and burst gone.
        Assert.Equal(12f, Find("Player").transform.position.x, 1);
        Assert.Equal("399", Text("CHP"));
        Assert.Equal(Datasana.Instance.Staminafull, Datasana.Instance.Stamina);
        Assert.Equal(new Vector3(30f, 5.5f, 0f), Find("Boss").transform.position);
        Assert.Null(Find("Bossbust(Clone)"));
        Assert.Null(Find("YOUDIED"));
        Assert.Null(Find("ESCstop"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(F_skill.Instance.CDtime >= 999f && R_skill.Instance.CDtime >= 999f);
        Run("wait 1");
        // A second later the player is still at 12, so nothing moves them after the respawn.
        Assert.Equal(12f, Find("Player").transform.position.x, 1);

        // A later hit plays the blossoms again from their first frame to their last.
        Run("mouse 12 1", "tap Mouse0");
        Transform saveTree = Find("Savepoint").transform;
        SpriteRenderer[] blossoms = { saveTree.Find("Sakurafr").GetComponent<SpriteRenderer>(), saveTree.Find("Sakurabk").GetComponent<SpriteRenderer>() };
        // The probe joins both layers' sprite names, or "off"; exactly six entries mean both step
        // together from frame 0 to 5 within 42 frames and never show as off.
        List<string> run = Watch(0.7f, () => string.Join(" ", blossoms.Select(b => b.enabled ? b.sprite.name : "off")));
        Assert.Equal(Enumerable.Range(0, 6).Select(i => $"sakurafr_{i} sakurabk_{i}"), run);
    }

    [Fact]
    public void MonsterWakesChasesSwingsAndDiesUnderTheSword()
    {
        StartLevel();
        GameObject monster = Find("Monster");
        Run("press A", "wait 4", "release A", "mouse -30 1");
        Rigidbody2D body = Find("Player").GetComponent<Rigidbody2D>();
        List<float> hp = new List<float>(), push = new List<float>();
        // The probe appends HP and x velocity every frame, unfiltered, and returns the clip prefix
        // before the underscore for Watch to keep on change.
        List<string> clips = Watch(2f, () =>
        {
            hp.Add(Datasana.Instance.HP);
            push.Add(body.velocity.x);
            return SpriteOf(monster).Split('_')[0];
        });
        Assert.True(monster.transform.position.x > -26f);
        Assert.Contains("monsterwalk", clips);
        Assert.Contains("monsteratk", clips);
        Assert.Contains("sound: event:/EnemyATK0", Log);
        // A sword hit is 45 to 53 (a seed from the flower nearby is at most 33).
        Assert.Contains(hp.Zip(hp.Skip(1), (before, after) => before - after), drop => drop >= 45f);
        // The sword knocks the player away, to the right.
        Assert.Contains(push, speed => speed > 1f);

        // Its sword pushes the player back, so each swing steps in first.
        for (int i = 0; i < 12 && monster != null; i++) Run("press A", "wait 0.35", "tap Mouse0", "release A");
        Run("wait 0.1");
        Assert.True(monster == null);
    }

    [Fact]
    public void FlowerShootsSeedsThatHurtCanBeBattedAndDies()
    {
        StartLevel();
        Run("press A", "wait 2.3", "release A", "mouse -17 1", "wait 0.35", "tap Mouse0", "wait 0.05");
        // Single throws unless exactly one seed is active: the one just batted, which must now be
        // a trigger.
        Tane batted = UnityEngine.Object.FindObjectsOfType<Tane>().Single(t => t.gameObject.activeInHierarchy);
        Assert.True(batted.GetComponent<Collider2D>().isTrigger);
        Run("wait 1.5");
        // 1.5 s later the batted seed has done no damage.
        Assert.Equal(399f, Datasana.Instance.HP);
        // Back in its pool, not destroyed: the next shot hands it out again as a solid seed that hurts.
        Assert.False(batted == null || batted.gameObject.activeSelf);
        // The pair reads "True False" on a frame when this same seed is active again and solid.
        Assert.Contains("True False", Watch(2f, () => batted.gameObject.activeSelf + " " + batted.GetComponent<Collider2D>().isTrigger));
        Assert.Contains("sound: event:/Damaged0", Log);
        Assert.True(Datasana.Instance.HP < 399);
        GameObject flower = Find("Flower");
        // The flower's sprite scale is positive here; after walking 1.26 s further left it must be
        // negative.
        Assert.True(Find("FlowerSprite").transform.localScale.x > 0f);

        // Past the flower (the monster further on still asleep): it turns, and the sword hits it.
        Run("press A", "wait 1.26", "release A", "wait 0.1");
        Assert.True(Find("FlowerSprite").transform.localScale.x < 0f);
        Run("mouse -17 1", "wait 0.05", "tap Mouse0");
        // The first sword hit adds an EnemyHPbar clone under the flower, sets FreezeTime and takes
        // MonsterHP below 200.
        Assert.NotNull(flower.transform.Find("EnemyHPbar(Clone)"));
        Assert.True(flower.GetComponent<MOVE_flower>().FreezeTime > 0f);
        Assert.True(flower.GetComponent<ATK_flower>().MonsterHP < 200f);
        // At most six more swings, 0.4 s apart, stopping once the flower is destroyed.
        for (int i = 0; i < 6 && flower != null; i++) Run("wait 0.4", "tap Mouse0");
        Assert.True(flower == null);
    }

    [Fact]
    public void ThornsHurtOnceAndPushThePlayerOff()
    {
        StartLevel();
        Run("press D", "wait 0.8", "release D", "tap W", "wait 0.25", "press D", "press W", "wait 0.5");
        // Holding D and W after the jump takes the player above y 3.
        Assert.True(Find("Player").transform.position.y > 3f);
        Run("wait 1.2");
        Assert.Contains("sound: event:/Damaged0", Log);
        // One hit: 399 - 31 = 368, and the push leaves the player left of x 4.
        Assert.Equal("368", Text("CHP"));
        Assert.True(Find("Player").transform.position.x < 4f);

        // Back up against them past the invincibility: no new hit until the cooldown has run out.
        Run("wait 0.55", "release D", "release W", "tap W", "wait 0.25", "press D", "press W", "wait 1.3");
        // Above y 6 after 1.3 s CHP is still 368; 0.2 s later the second hit takes another 31,
        // down to 337.
        Assert.Equal("368", Text("CHP"));
        Assert.True(Find("Player").transform.position.y > 6f);
        Run("wait 0.2");
        Assert.Equal("337", Text("CHP"));
    }

    [Fact]
    public void BossWakesAttacksLosesHPAndDiesIntoTheWinSign()
    {
        // DifficultySwitcher is clicked twice before the level starts, as in the first retry test
        // of LevelRulesTests.
        Run("click DifficultySwitcher", "click DifficultySwitcher");
        StartLevel();
        GameObject boss = Find("Boss");
        Run("press D", "wait 3.5", "release D", "wait 1");
        // After 3.5 s of walking and a 1 s wait the boss is still at its start, showing boss_0.
        Assert.Equal(new Vector3(30f, 5.5f, 0f), boss.transform.position);
        Assert.Equal("boss_0", SpriteOf(boss));

        Run("press D", "wait 0.9", "release D");
        MeshRenderer flash = Find("Rust_0").GetComponent<MeshRenderer>();
        // Each entry is the boss's clip prefix, with " flash" added while the Rust_0 mesh renderer
        // is on.
        List<string> clips = Watch(3f, () => SpriteOf(boss).Split('_')[0] + (flash.enabled ? " flash" : ""));
        Assert.Contains("sound: event:/BossatkW", Log);
        Assert.Contains("bossrust0 flash", clips);
        Assert.Contains("bossrust12", clips);
        // The boss has come left of x 25 from its start at 30, and the player has lost HP.
        Assert.True(boss.transform.position.x < 25f);
        Assert.True(Datasana.Instance.HP < 399);

        Run("mouse 30 1", "wait 0.5", "tap Mouse0");
        // The boss HP bar mask narrows below 3080 after the first hit.
        Assert.True(Width("BossHPmask") < 3080f);
        // It backs off, so each swing steps in first.
        for (int i = 0; i < 40 && boss != null; i++) Run("press D", "wait 0.3", "tap Mouse0", "release D");
        Assert.True(boss == null);
        Assert.NotNull(Find("Youwin(Clone)"));
        // Its death leaves a Youwin clone and sets Savepoint's bossdie.
        Assert.True(Savepoint.Instance.bossdie);
    }

    [Fact]
    public void GuideShowsItsLinesInTheChosenLanguageAndSkipStaysHidden()
    {
        StartLevel();
        Assert.StartsWith("Welcome to the world of Emotion Hunter", Text("DialogText"));
        Run("hover NextSKIP");
        Assert.Equal(Color.white, Colour("NextSKIPText"));
        Run("click NextSKIP");
        Assert.StartsWith("First, you can use the space bar", Text("DialogText"));
        Run("click SKIP");
        Assert.Null(Find("Guide"));

        Run("tap Escape", "click Retrybu", "wait 0.1");
        // Once skipped, the guide does not come back after retry.
        Assert.Null(Find("Guide"));

        // Back at the title, the config screen switches to Japanese; the next start shows the
        // guide in Japanese with the ja-JP font.
        Run("tap Escape", "click Titlebu", "click Configbu", "click JPChange", "click ESCbu");
        StartLevel();
        Assert.StartsWith("ようこそEmotion Hunterの世界へ", Text("DialogText"));
        Assert.Equal("MainFont_ja-JP", Find("DialogText").GetComponent<TMP_Text>().font.name);
        // Six Next clicks run through to the guide's end and remove it.
        for (int i = 0; i < 6; i++) Run("click NextSKIP");
        Assert.Null(Find("Guide"));
    }

    [Fact]
    public void LevelScalesThePlayersStatsAndRefillsThem()
    {
        StartLevel();
        Run("tap LeftShift", "wait 0.1");
        // A LeftShift tap spends stamina, taking it below 147.
        Assert.True(Datasana.Instance.Stamina < 147f);

        Dataall.Instance.Levelall = 10;
        Run("wait 0.05");
        // One 0.05 s step after setting level 10, the stats are scaled and refilled: HP 570, ATK
        // 90, stamina 210, with the bars resized to match.
        Assert.Equal(570f, Datasana.Instance.HP);
        Assert.Equal(90f, Datasana.Instance.ATK);
        Assert.Equal(210f, Datasana.Instance.Stamina, 0);
        Assert.Equal("570", Text("CHP"));
        Assert.Equal("570", Text("MaxHP"));
        Assert.Equal(1204f, Width("HP"));
        Assert.Equal(1204f, Width("HPtwo"));
        // Precision 0 compares after rounding to whole numbers, so the width must round to 391 as
        // 390.6 does; the stamina above must round to 210.
        Assert.Equal(390.6f, Width("Stamina"), 0);
    }

    [Fact]
    public void SceneEffectsChangeOverFrames()
    {
        // Only 0.1 s after Start, instead of StartLevel's 1 s, so the VFXeffect clone is still
        // there; by 1.2 s it must be gone.
        Run("click Startbu", "wait 0.1");
        Assert.NotNull(Find("VFXeffect(Clone)"));
        GameObject leaf = Find("Sakuraleaf");
        Transform spinner = Find("LockRotation").transform;
        float angle = spinner.eulerAngles.z;
        List<string> leaves = Watch(1f, () => SpriteOf(leaf));
        // At least five leaf sprite changes in 60 frames.
        Assert.True(leaves.Count >= 5);
        // Adding 360 before the modulo handles a wrapped angle: from 300 to 190 gives (190 - 300 +
        // 360) % 360 = 250 degrees in a second.
        Assert.Equal(250f, (spinner.eulerAngles.z - angle + 360f) % 360f, 0);
        Run("wait 0.1");
        Assert.Null(Find("VFXeffect(Clone)"));

        float[] rays = Engine.SceneObjects.Where(o => o.name == "Godrays").Select(o => o.GetComponent<MeshRenderer>().material.GetFloat("_Speed")).ToArray();
        Assert.NotEmpty(rays);
        // Every Godrays material's _Speed must lie between 0.5 and 1.
        Assert.All(rays, speed => Assert.InRange(speed, 0.5f, 1f));
        MeshRenderer floor = Find("Yuka_one").GetComponent<MeshRenderer>();
        Assert.Equal(-10, floor.sortingOrder);
        Assert.Equal("Background", floor.sortingLayerName);
        Assert.Equal(0.5f, Find("ChangeAlpha").GetComponent<SpriteRenderer>().color.a);
        SeTime clock = UnityEngine.Object.FindObjectOfType<SeTime>();
        DateTime before = DateTime.Now;
        Run("wait 0.02");
        DateTime after = DateTime.Now;
        // The wall clock is read on both sides of the step, so an hour or day turning over during
        // it still passes.
        Assert.Contains(clock.hour, new[] { before.Hour, after.Hour });
        // In the phase check after this, the ranges overlap, so the hours 2, 9 and 14 each fit two
        // phases.
        Assert.Contains(clock.day, new[] { before.Day, after.Day });
        // The phase is one that the hour allows.
        Assert.True(clock.currentState switch
        {
            SeTime.TimeState.Morning => clock.hour >= 9 && clock.hour < 15,
            SeTime.TimeState.Afternoon => clock.hour >= 14 && clock.hour < 21,
            SeTime.TimeState.Night => clock.hour >= 21 || clock.hour < 3,
            _ => clock.hour >= 2 && clock.hour < 10,
        });

        // A sword hit on the start tree: the slash flash fills and hides, the hit sparks play.
        Run("press A", "wait 0.3", "release A", "mouse -3 1", "tap Mouse0");
        GameObject atk = Find("ATKEffect(Clone)");
        Material flash = Find("Busteffect(Clone)").GetComponent<Renderer>().material;
        // The fill is read right after the hit; 15 frames later it must be larger, and the sparks
        // sprite must have changed at least once.
        float fill = flash.GetFloat("_Fill_Amount");
        List<string> sparks = Watch(0.25f, () => SpriteOf(atk));
        Assert.True(flash.GetFloat("_Fill_Amount") > fill);
        Assert.True(sparks.Count > 1);

        // A seed hit on the player: the damage effect plays.
        Run("press A", "wait 2", "release A");
        GameObject damaged = null;
        // Steps up to 240 frames (4 s) until a DamagedEffect clone exists; if none appears,
        // damaged stays null and SpriteOf throws.
        for (int i = 0; i < 240 && damaged == null; i++)
        {
            Engine.Step();
            damaged = Find("DamagedEffect(Clone)");
        }
        Assert.True(Watch(0.25f, () => SpriteOf(damaged)).Count > 1);
    }

    [Fact]
    public void AnimestandPlaysEachClipWhenCalled()
    {
        StartLevel();
        Animestand stand = Find("Player").GetComponent<Animestand>();
        SpriteRenderer sprite = stand.GetComponent<SpriteRenderer>();
        // After tapping D each call must put its clip's first frame up at once; after tapping A
        // the walk clip is walkL_0 instead.
        Run("tap D");
        (Action call, string clip)[] clips =
        {
            (stand.Moveanime, "walk_0"), (stand.Jumpanime, "jump_0"), (stand.Climbanime, "climb_0"), (stand.Swupone, "Swup_0"),
            (stand.SwupTWo, "Swuptwo_0"), (stand.JumpTwiceanime, "jumpTwice_0"), (stand.Standanime, "stand_0"),
        };
        foreach ((Action call, string clip) in clips)
        {
            call();
            Assert.Equal(clip, sprite.sprite.name);
        }

        Run("tap A");
        stand.Moveanime();
        Assert.Equal("walkL_0", sprite.sprite.name);

        Run("mouse -3 1", "wait 0.1");
        stand.ATKstart();
        // Aimed left at x -3, the attack starts at ATKL_0, and a Standanime call straight after
        // does not replace it.
        Assert.Equal("ATKL_0", sprite.sprite.name);
        stand.Standanime();
        Assert.Equal("ATKL_0", sprite.sprite.name);
        Engine.Step();
        List<string> frames = Watch(0.4f, () => sprite.sprite.name);
        Assert.Contains("ATKL_1", frames);
        // 0.2 s later Standanime takes effect again and shows standL_0.
        Run("wait 0.2");
        stand.Standanime();
        Assert.Equal("standL_0", sprite.sprite.name);

        // Short attacks in a row, each ended by its ResetToIdle: each still holds its pose.
        for (int i = 0; i < 3; i++)
        {
            stand.ATKstart();
            Run("wait 0.3");
            // Each attack is still Attacking 0.3 s in, though the one before it was ended by
            // Standanime.
            Assert.Equal(Animestand.PlayerState.Attacking, stand.currentState);
            Run("wait 0.2");
            stand.Standanime();
        }
    }
}
