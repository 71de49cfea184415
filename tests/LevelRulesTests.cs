/*
 * Checks level rules by driving the game with Host command lines and then reading object state by
 * name: retry after a save or a boss kill, pause while dead, the boss's turn at the gate, its
 * attack order, rush and launch, the monster's wake-up and the seeds' hits. Several tests set
 * Damaged.Instance.isInvincible so frames can run near the boss without the player dying.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the level rests on: retry, pause while dead, the boss, the monster, the seeds.</summary>
public class LevelRulesTests : GameTest
{
    [Fact]
    public void RetryReloadsTheLevelWhenNothingIsSavedOrTheBossIsDead()
    {
        Run("click DifficultySwitcher", "click DifficultySwitcher");
        StartLevel();
        GameObject player = Find("Player");
        Run("press D", "wait 0.5", "release D", "tap Escape", "click Retrybu", "wait 0.1");
        // A destroyed Unity object compares equal to null, so retry replaced the Player rather
        // than moving it back, and the new one's x must round to 0.0.
        Assert.True(player == null);
        Assert.Equal(0f, Find("Player").transform.position.x, 1);
        Assert.Equal(1f, Time.timeScale);

        Run("press D", "wait 2.3", "release D", "mouse 14 1", "tap Mouse0");
        Assert.True(Savepoint.Instance.Saveed);
        Damaged.Instance.isInvincible = true;
        Run("press D", "wait 2.2", "release D", "mouse 30 1", "wait 2.5");
        GameObject boss = Find("Boss");
        for (int i = 0; i < 40 && boss != null; i++) Run("tap Mouse0", "wait 0.3");
        Assert.True(boss == null);
        // A save exists but the boss is dead, so retry is expected to restart at x 0 with the boss
        // back at (30, 5.5, 0) and time running.
        Run("tap Escape", "click Retrybu", "wait 0.1");
        Assert.Equal(0f, Find("Player").transform.position.x, 1);
        Assert.Equal(new Vector3(30f, 5.5f, 0f), Find("Boss").transform.position);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseWillNotResumeWhileDead()
    {
        StartLevel();
        LevelTests.DieToTheBoss();
        // The same three inputs close the pause menu in LevelTests; after death each of them must
        // leave ESCstop active.
        foreach (string resume in new[] { "tap Escape", "tap Mouse1", "click StopESCbu" })
        {
            Run(resume);
            Assert.True(Find("ESCstop").activeSelf);
        }
    }

    [Fact]
    public void BossTurnsAtTheGate()
    {
        StartLevel();
        Transform boss = Find("Boss").transform;
        Run("press D", "wait 4.4", "release D", "wait 1", "press A", "wait 1.2", "release A");
        List<float> x = new List<float>();
        // The probe returns a constant, so Watch's own list collapses to one entry while x gets a
        // value every frame: 360 positions for 6 s.
        LevelTests.Watch(6f, () =>
        {
            x.Add(boss.position.x);
            return "";
        });
        int atGate = x.FindIndex(v => v < 20.3f);
        Assert.True(atGate >= 0);
        Assert.True(x.Min() > 19.5f);
        // Twenty frames (a third of a second) after first coming below 20.3, the boss must be over
        // 0.2 further right, and it may never go below 19.5.
        Assert.True(x[atGate + 20] > x[atGate] + 0.2f);
    }

    [Fact]
    public void BossCyclesItsAttacksInOrder()
    {
        StartLevel();
        GameObject boss = Find("Boss");
        // Untouchable, so no knock-back moves the player while the boss cycles.
        Damaged.Instance.isInvincible = true;
        Run("press D", "wait 5", "release D");
        string[] attacks = { "bossstartatk", "bossATK", "bossATKbust", "bossATK23" };
        // Watch keeps sprite-name prefixes only on change, and Where then drops non-attack clips;
        // e.g. bossstartatk, bossATK, bossATK23 passes, but bossATK straight after bossATKbust
        // fails.
        List<string> order = LevelTests.Watch(14f, () => boss.GetComponent<SpriteRenderer>().sprite.name.Split('_')[0])
            .Where(attacks.Contains).ToList();
        Assert.Equal("bossstartatk", order[0]);
        Assert.Contains(order, a => a == "bossATKbust" || a == "bossATK23");
        for (int i = 1; i < order.Count; i++)
        {
            if (order[i] == "bossATK") Assert.Equal("bossstartatk", order[i - 1]);
            if (order[i] == "bossATKbust" || order[i] == "bossATK23") Assert.Equal("bossATK", order[i - 1]);
        }
    }

    [Fact]
    public void RetryStopsTheBossRush()
    {
        StartLevel();
        Run("press D", "wait 2.3", "release D", "mouse 14 1", "tap Mouse0", "press D", "wait 2.5", "release D");
        BossMOVE boss = Find("Boss").GetComponent<BossMOVE>();
        Damaged.Instance.isInvincible = true;
        // Polls in 0.02 s steps, at most 1800 of them (36 s), until Rushing is set.
        for (int i = 0; i < 1800 && !boss.Rushing; i++) Run("wait 0.02");
        Assert.True(boss.Rushing);
        Run("tap Escape", "click Retrybu");
        List<string> speed = LevelTests.Watch(1.5f, () => boss.GetComponent<Rigidbody2D>().velocity.x.ToString());
        Assert.Equal(new[] { "0" }, speed);
    }

    [Fact]
    public void LaunchedBossIsNotGroundedInTheAir()
    {
        StartLevel();
        GameObject boss = Find("Boss");
        Damaged.Instance.isInvincible = true;
        Run("press D", "wait 4.4", "release D", "mouse 30 1", "wait 3", "press A", "wait 0.25", "release A", "press S", "tap Mouse0", "release S");
        // The boss rests at y 5.5, so above 6 counts as airborne; the first change must be
        // "ground", and the next must be sprite boss_0 once above 6.
        List<string> clips = LevelTests.Watch(1f, () => boss.transform.position.y > 6f ? LevelTests.SpriteOf(boss) : "ground");
        Assert.Equal(new[] { "ground", "boss_0" }, clips.Take(2));
    }

    [Fact]
    public void MonsterStaysIdleUntilThePlayerIsNearOrItIsHit()
    {
        StartLevel();
        GameObject monster = Find("Monster");
        Run("press A", "wait 2.4", "release A", "tap W", "wait 0.3", "mouse -26 1", "tap Mouse1");
        Assert.Equal(-26f, monster.transform.position.x, 1);
        Assert.StartsWith("monster_", LevelTests.SpriteOf(monster));

        // The thrown sword flies over the flower and hits it from 14 away, knocking it back first.
        Run("tap R", "wait 1");
        Assert.True(monster.transform.position.x < -28f);
        Run("wait 2");
        Assert.True(monster.GetComponent<Monsterattack>().MonsterHP < 291f);
        Assert.True(monster.transform.position.x > -26f);
        Assert.StartsWith("monsterwalk_", LevelTests.SpriteOf(monster));
    }

    [Fact]
    public void SeedsHurtOnlyOnATopHit()
    {
        StartLevel();
        // A seed from the pool is placed by hand above the player and sent down at 5 a second; CHP
        // must still read 399 after 0.2 s.
        Tane seed = Objectpool.Instance.TanePool.Get().GetComponent<Tane>();
        seed.tolerance = 0.1f;
        seed.MonsterATK = 28f;
        seed.transform.position = new Vector3(0f, 1.5f, 0f);
        seed.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, -5f);
        Run("wait 0.2");
        Assert.False(seed.gameObject.activeSelf);
        Assert.Equal("399", Text("CHP"));

        seed = Objectpool.Instance.TanePool.Get().GetComponent<Tane>();
        seed.Fright = true;
        // Sent in from the side at 10 a second, 0.2 s is enough to cover the 1.5 to the player at
        // x 0, and this hit must lower CHP.
        seed.transform.position = new Vector3(-1.5f, 0.5f, 0f);
        seed.GetComponent<Rigidbody2D>().velocity = new Vector2(10f, 0f);
        Run("wait 0.2");
        Assert.False(seed.gameObject.activeSelf);
        Assert.NotEqual("399", Text("CHP"));
    }
}
