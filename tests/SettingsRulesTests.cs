/*
 * Checks the rules under the title settings across restarts, with PlayerPrefs carried through each
 * Restart. Covered are first-run defaults drawn from the UI culture against saved values coming
 * back, the filtering of the resolution list, volume clamps at both ends, and the stats Onedata
 * sets for Normal and Hard.
 */
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using Xunit;
using static TitleTests;

/// <summary>The rules the title and settings rest on: defaults, restores, filters, clamps, difficulties.</summary>
public class SettingsRulesTests : GameTest
{
    [Fact]
    public void OptionStoresFirstRunDefaultsAndRestoresSavedValues()
    {
        // The UI culture is changed for the test and put back in finally, so later tests run under
        // the machine's own.
        CultureInfo machine = CultureInfo.CurrentUICulture;
        try
        {
            // The first start under ja-JP stores 60 fps, vsync off and ja-JP. The second start,
            // under the invariant culture, must come back in zh-TW from the saved choice rather
            // than from the culture.
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            Restart();
            Run("wait 2");
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(0, QualitySettings.vSyncCount);
            Assert.Equal(60, PlayerPrefs.GetInt("SavedFPS"));
            Assert.Equal(0, PlayerPrefs.GetInt("SavedVSync"));
            Assert.Equal("ja-JP", PlayerPrefs.GetString("SavedLanguage"));
            Assert.Equal("ja-JP", Option.Instance.GameLanguage);

            Run("click Configbu", "click FPS144bu", "click VONbu", "click ChChange");
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            Restart();
            Run("wait 2");
            Assert.Equal(144, Application.targetFrameRate);
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.Equal("zh-TW", LocalizationSettings.SelectedLocale.Identifier.Code);
            Assert.Equal("zh-TW", Option.Instance.GameLanguage);
        }
        finally
        {
            CultureInfo.CurrentUICulture = machine;
        }
    }

    [Fact]
    public void ResolutionListIsFilteredWithoutRepeatsAndSavedOneShownAtNextStart()
    {
        // The display lists 800x600, 1024x768, 1176x664, 1280x720 twice, 1920x1080 twice, 1920x1200, 2560x1440.
        Run("click Configbu");
        TMP_Dropdown dropdown = Find("STConfig").GetComponent<TMP_Dropdown>();
        // Kept, each once: 1280x720, 1920x1080 and 2560x1440. Dropped: 800x600, 1024x768, 1176x664
        // and 1920x1200, along with the repeated entries.
        Assert.Equal(new[] { "1280 x 720", "1920 x 1080", "2560 x 1440" }, dropdown.options.Select(o => o.text));

        // Index 1 is 1920 x 1080. After the restart both the label and ResolutionINT must show it.
        Run("choose STConfig 1");
        Restart();
        Run("wait 1.5", "click Configbu");
        Assert.Equal("1920 x 1080", Text("STConfigText"));
        Assert.Equal(1, Option.Instance.ResolutionINT);
    }

    [Fact]
    public void VolumeBarsClampAtTheirEndsAndShowFullScale()
    {
        // Dragging far past the right end clamps the master bus at 1. The label shows "100%", the
        // handle stops at 671, the top of its range, and the fill is 560 wide.
        Run("click Configbu", "drag SoundTEN 5000");
        Assert.Equal(1f, Volume("bus:/"));
        Assert.Equal("100%", Text("SoundValue"));
        Assert.Equal(671f, Find("SoundTEN").transform.localPosition.x);
        Assert.Equal(560f, Width("SoundFill"));

        // Clicking far left clamps BGM at 0. The handle stops at -1127, and the fill keeps a width
        // of 30 instead of shrinking to zero.
        Run("pointer BGMClick -500");
        Assert.Equal(0f, Volume("bus:/BGM"));
        Assert.Equal("0.0%", Text("BGMValue"));
        Assert.Equal(-1127f, Find("BGMTEN").transform.localPosition.x);
        Assert.Equal(30f, Width("BGMFill"));
    }

    [Fact]
    public void OnedataSetsNormalAndHardStatsAndLevelKeepsTheirObjects()
    {
        // The scene holds Normal's numbers as well: one is put out of the way before Onedata starts.
        Run("click Startbu");
        // MonsterHP is zeroed before the level finishes starting, so reading 291 a second later
        // shows that Onedata wrote the Normal value itself.
        Onedata.Instance.MonsterHP = 0;
        Run("wait 1");
        Assert.Equal(291, Onedata.Instance.MonsterHP);
        Assert.NotNull(Find("DestroyEasy"));
        Assert.Null(Find("DestroyNor"));

        Restart();
        Run("click DifficultySwitcher");
        StartLevel();
        // Hard sets 401 monster HP, 41 flower attack, a 1.7 cooldown and 2062 boss HP, and keeps
        // both the DestroyEasy and DestroyNor objects.
        Assert.Equal(401, Onedata.Instance.MonsterHP);
        Assert.Equal(41, Onedata.Instance.FlowerATK);
        Assert.Equal(1.7f, Onedata.Instance.Tanecd);
        Assert.Equal(2062f, Object.FindObjectOfType<BossATK>().MonsterHP);
        Assert.NotNull(Find("DestroyEasy"));
        Assert.NotNull(Find("DestroyNor"));
    }
}
