/*
 * Drives the level with scripted input and checks the player's limits: stamina running out while
 * clinging to a wall or trying to jump or dash, the combo counter wrapping, the sword and skills
 * with no valid target, and damage being ignored or deferred. Each test starts the level and
 * alternates Run scripts with direct writes to singletons such as Datasana.Instance.Stamina to
 * force a case. Results are read back through the Player, State and Clip helpers imported from
 * PlayerTests.
 */
using UnityEngine;
using Xunit;
using static PlayerTests;

/// <summary>The player's rules: stamina, the combo, the skills' refusals, invincibility and death.</summary>
public class PlayerRulesTests : GameTest
{
    [Fact]
    public void WallClingDrainsStaminaUntilThePlayerLetsGoWithTheBarShake()
    {
        StartLevel();
        // Walks right to the wall, jumps, then holds D and W against it, so the player should be
        // climbing somewhere between 3.5 and 5 units up.
        Run("press D", "wait 0.8", "release D", "tap W", "wait 0.25", "press D", "press W", "wait 0.5");
        Assert.IsType<ClimbState>(State());
        Assert.StartsWith("climb_", Clip());
        Assert.InRange(Player.position.y, 3.5f, 5f);

        // Letting go of W leaves the player clinging, and the baseline height and stamina are read
        // after a 0.1 s settle.
        Run("release W", "wait 0.1");
        float y = Player.position.y;
        float stamina = Datasana.Instance.Stamina;
        Run("wait 1");
        Assert.Equal(y, Player.position.y, 2);
        // One second of clinging must cost between 9 and 10 stamina, about 10 per second, without
        // losing height to two decimals.
        Assert.InRange(Datasana.Instance.Stamina, stamina - 10f, stamina - 9f);

        Transform shake = Find("StaminaShake").transform;
        // Polls in 0.02 s steps, capped at 1200 steps (24 s), until stamina is gone, so a drain
        // that never reaches zero ends the loop instead of hanging the test.
        for (int i = 0; i < 1200 && Datasana.Instance.Stamina > 0f; i++)
        {
            Run("wait 0.02");
        }
        Run("wait 0.05");
        Assert.True(Player.position.y < y - 0.01f);
        Assert.IsType<JumpEND>(State());
        // The shake object sits at (960, 80, 0) whenever nothing is refused, as the dash test in
        // PlayerTests shows, so any other position means the bar is shaking after the player fell
        // off.
        Assert.NotEqual(new Vector3(960f, 80f, 0f), shake.position);
    }

    [Fact]
    public void ThePullUpPlaysOverTheWallsTop()
    {
        StartLevel();
        // Holding A and W for 2.7 s carries the player over the top, ending in the climb-end state
        // with its left-facing clip.
        Run("press D", "wait 1.25", "release D", "tap W", "wait 0.2", "press A", "press W", "wait 2.7");
        Assert.IsType<ClimbENDState>(State());
        Assert.StartsWith("climbENDL_", Clip());
    }

    [Fact]
    public void PlayercolFollowsItsChildWithoutDraggingIt()
    {
        StartLevel();
        // Its child as its Inspector note has it: an object under Playercol.
        Player.SetParent(Find("Playercol").transform);
        // After the reparenting the walk must still cover 2.5 to 3.2 units, and Playercol must sit
        // at the player's x to three decimals.
        Run("press D", "wait 0.6", "release D", "wait 0.5");
        Assert.InRange(Player.position.x, 2.5f, 3.2f);
        Assert.Equal(Player.position.x, Find("Playercol").transform.position.x, 3);
    }

    [Fact]
    public void ShortStaminaRefusesTheDoubleJumpAndDashButNotTheSwingOrGroundJump()
    {
        StartLevel();
        // The swing shows that attacking ignores stamina. Stamina is zeroed again afterwards
        // because it refills during the 0.5 s wait, at roughly 20 per second according to the dash
        // test, and that refill would let the double jump through.
        Datasana.Instance.Stamina = 0f;
        Run("mouse 5 1", "tap Mouse0");
        Assert.IsType<ATK>(State());
        Run("wait 0.5");
        Datasana.Instance.Stamina = 0f;
        Run("press D", "tap W", "wait 0.1");
        Assert.IsType<Jump>(State());
        // The second W in the air would be the double jump and LeftShift the dash. Both must be
        // refused: the state stays Jump, shifted stays false, and the shake leaves its resting
        // position.
        Run("tap W", "tap LeftShift");
        Assert.IsType<Jump>(State());
        Assert.False(Movesana.Instance.shifted);
        Assert.NotEqual(new Vector3(960f, 80f, 0f), Find("StaminaShake").transform.position);
    }

    [Fact]
    public void StaminaShakeOnACanvasImageWithoutRendererRuns()
    {
        StartLevel();
        // The Stamina bar object gets a StaminaShake of its own, and no log line may mention
        // StaminaShake.Update once it runs.
        Find("Stamina").AddComponent<StaminaShake>();
        Run("tap LeftShift", "wait 0.1");
        Assert.DoesNotContain(Log, line => line.Contains("StaminaShake.Update"));
    }

    [Fact]
    public void ComboCountCyclesZeroToThreeAndRestartsAfterAPause()
    {
        StartLevel();
        Run("mouse 5 1", "wait 0.1");
        // Five passes of two taps each: Count reads i % 4, giving 0, 1, 2, 3, 0, and four is true
        // only on the fourth pass. The second tap in a pass leaves Count unchanged, and 0.3 s
        // later the state is still ATK.
        for (int i = 0; i < 5; i++)
        {
            Run("tap Mouse0");
            Assert.Equal(i % 4, Attacksana.Instance.Count);
            Assert.Equal(i == 3, Attacksana.Instance.four);
            Run("tap Mouse0");
            Assert.Equal(i % 4, Attacksana.Instance.Count);
            Run("wait 0.3");
            Assert.IsType<ATK>(State());
        }
        // A fresh swing after a one-second pause reads Count 0, meaning the combo has restarted.
        Run("wait 1", "tap Mouse0");
        Assert.Equal(0, Attacksana.Instance.Count);
    }

    [Fact]
    public void TheSwordLeavesAnEnemyThatCannotBeFrozenWithoutAnError()
    {
        StartLevel();
        // Every enemy in the scene can be frozen, so the start tree is made one that cannot.
        UnityEngine.Object.Destroy(Find("Sakura").GetComponent<Sakuramove>());
        // Walks left to the tree and swings at it. The expected log line shows the hit code found
        // no IFreezable and went on, and no line starts with "exception:".
        Run("press A", "wait 0.3", "release A", "mouse -3 1", "tap Mouse0", "wait 0.1");
        Assert.Contains("log: IFreezable == null", Log);
        Assert.DoesNotContain(Log, line => line.StartsWith("exception:"));
    }

    [Fact]
    public void FAndRAreRefusedWithoutATargetButRThrowsWhileAimingByHand()
    {
        StartLevel();
        // With nothing locked, F only writes its refusal log line. The player stays at x 0 and the
        // F cooldown fill stays 0, so no cooldown started.
        Run("mouse 6 0", "tap F", "wait 0.5");
        Assert.Contains("log: 沒有鎖定目標", Log);
        Assert.Equal(0f, Player.position.x, 2);
        Assert.Equal(0f, Find("SkillUI_F").GetComponent<UnityEngine.UI.Image>().fillAmount);

        // R is refused the same way: no throw sound and no R cooldown.
        Run("tap R", "wait 0.2");
        Assert.DoesNotContain("sound: event:/Sanaatk3", Log);
        Assert.Equal(0f, Find("SkillUI_R").GetComponent<UnityEngine.UI.Image>().fillAmount);

        // Holding the right button switches to manual aim, and then R throws without a lock. The
        // dust lands 2 to 5 units right, toward the mouse at x 6.
        Run("press Mouse1", "wait 0.1", "tap R", "wait 0.1");
        Assert.Contains("sound: event:/Sanaatk3", Log);
        Assert.InRange(Find("Dusteffect(Clone)").transform.position.x, 2f, 5f);
    }

    [Fact]
    public void HitsAreIgnoredWhileInvincibleOrDashingAndDeathInTheAirWaitsForLanding()
    {
        StartLevel();
        // The second 50-point hit lands 0.1 s after the first, while the player is still
        // invincible, so only one hit counts: 399 - 50 = 349.
        Damaged.Instance.TakeDamage(50f);
        Run("wait 0.1");
        Damaged.Instance.TakeDamage(50f);
        Assert.Equal(349f, Datasana.Instance.HP);
        SpriteRenderer sprite = Player.GetComponent<SpriteRenderer>();
        // Sampling sprite.enabled over 0.4 s gives the blink pattern off, on, off, on, after which
        // invincibility is over.
        Assert.Equal(new[] { "False", "True", "False", "True" }, LevelTests.Watch(0.4f, () => sprite.enabled.ToString()));
        Assert.False(Damaged.Instance.isInvincible);

        // The hit lands while the player is dashing and is ignored even though invincibility is
        // off, so HP stays 349.
        Run("tap LeftShift");
        Damaged.Instance.TakeDamage(50f);
        Assert.Equal(349f, Datasana.Instance.HP);

        // A 400-point hit in mid-jump sets Die at once, but the body stays Dynamic until it lands.
        // It then turns Static at y ≈ 0.5 and YOUDIED appears.
        Run("wait 0.5", "tap W", "wait 0.5");
        Damaged.Instance.TakeDamage(400f);
        Assert.True(Movesana.Instance.Die);
        Run("wait 0.1");
        Assert.Equal(RigidbodyType2D.Dynamic, Player.GetComponent<Rigidbody2D>().bodyType);
        Run("wait 0.4");
        Assert.Equal(RigidbodyType2D.Static, Player.GetComponent<Rigidbody2D>().bodyType);
        Assert.Equal(0.5f, Player.position.y, 1);
        Assert.NotNull(Find("YOUDIED"));
    }
}
