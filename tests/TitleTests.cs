/*
 * Drives the title scene's menu and settings panel with scripted clicks, drags and keys. Each test
 * checks what reaches the engine, PlayerPrefs and the FMOD buses, and what Restart brings back.
 * SpriteOf and Volume are shared helpers, also imported by the settings rules tests. They read a
 * UI Image's sprite name, whose lit and unlit pairs are option_on/option and language_on/button,
 * and a bus's current volume. Later tests cover languages, frame-rate caps, vsync, window modes,
 * resolution and difficulty. The last test checks that one Option object lives across scenes and
 * writes settings.json.
 */
using System.IO;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The title menu and the settings panel, driven as a player would.</summary>
public class TitleTests : GameTest
{
    internal static string SpriteOf(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    internal static float Volume(string bus)
    {
        // The result code from getVolume is ignored; only the out value is returned.
        RuntimeManager.GetBus(bus).getVolume(out float v);
        return v;
    }

    [Fact]
    public void TitleMenuPlaysMusicLightsButtonsStartsAndQuits()
    {
        Assert.Contains("sound: event:/BGMEvent", Log);
        foreach (string button in new[] { "Startbu", "Exitbu", "Configbu" }) Lights(button);

        // Exit only has to raise Engine.QuitRequested, so the run goes on to test the panel and
        // the level.
        Run("click Exitbu");
        Assert.True(Engine.QuitRequested);
        Assert.Contains("sound: event:/UIbutton", Log);

        Run("click Configbu");
        Lights("ESCbu");
        // Escape closes the panel at the title. In the level it opens a menu whose Retrybu lights
        // the same way.
        Run("tap Escape");
        StartLevel();
        Assert.Contains("sound: event:/UIstart0", Log);
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
        Run("tap Escape");
        Lights("Retrybu");
    }

    void Lights(string button)
    {
        // The label checked is the button's name plus "Text". It must turn white on hover and back
        // to black on leave.
        Run("hover " + button);
        Assert.Equal(Color.white, Colour(button + "Text"));
        Run("leave " + button);
        Assert.Equal(Color.black, Colour(button + "Text"));
    }

    [Fact]
    public void SettingsPanelOpensPausingMusicAndClosesThreeWays()
    {
        GameObject menu = Find("FkImage");
        // The same open-and-close cycle runs once for each way of closing. Opening hides FkImage
        // and pauses the title music, and closing restores both.
        foreach (string close in new[] { "click ESCbu", "tap Escape", "tap Mouse1" })
        {
            Run("click Configbu");
            Assert.False(menu.activeSelf);
            Assert.NotNull(Find("Panel"));
            Assert.NotNull(Find("SoundTEN"));
            Assert.NotNull(Find("BGMTEN"));
            Assert.NotNull(Find("SETEN"));
            Assert.True(MusicPaused("event:/BGMEvent"));

            Run(close);
            Assert.True(menu.activeSelf);
            Assert.Null(Find("Panel"));
            Assert.False(MusicPaused("event:/BGMEvent"));
        }
    }

    [Fact]
    public void VolumeBarsSetBusesAndAreRestoredAtNextStart()
    {
        // Handle range -1127..671 in its row at screen x 1188; bars span screen x 61..1859.
        Run("click Configbu", "drag SoundTEN 880.888", "pointer BGMClick 510.5", "pointer SEClick 960");
        // The bars run from 61 to 1859, 1798 wide, so a value is (x - 61) / 1798. Drag 880.888
        // gives 819.888 / 1798 = 0.456, BGM 510.5 gives 0.25 and SE 960 gives 0.5. Handles sit at
        // -1127 + 1798v, for example -677.5 for 0.25. Fills are 30 + 530v wide, for example 271.68
        // for 0.456.
        Assert.Equal(0.456f, Volume("bus:/"), 3);
        Assert.Equal("45.6%", Text("SoundValue"));
        Assert.Equal(271.68f, Width("SoundFill"), 1);
        Assert.Equal(-307.11f, Find("SoundTEN").transform.localPosition.x, 1);
        Assert.Equal(0.25f, Volume("bus:/BGM"), 3);
        Assert.Equal("25.0%", Text("BGMValue"));
        Assert.Equal(-677.5f, Find("BGMTEN").transform.localPosition.x, 1);
        Assert.Equal(0.5f, Volume("bus:/SE"), 3);
        Assert.Equal("50.0%", Text("SEValue"));

        Restart();
        // The saved volumes are back on the buses before the panel is opened. The labels and
        // handle positions follow once it opens.
        Assert.Equal(0.456f, Volume("bus:/"), 3);
        Assert.Equal(0.25f, Volume("bus:/BGM"), 3);
        Assert.Equal(0.5f, Volume("bus:/SE"), 3);
        Run("click Configbu");
        Assert.Equal("45.6%", Text("SoundValue"));
        Assert.Equal("25.0%", Text("BGMValue"));
        Assert.Equal("50.0%", Text("SEValue"));
        Assert.Equal(-677.5f, Find("BGMTEN").transform.localPosition.x, 1);
    }

    [Fact]
    public void LanguageButtonsSwitchSaveLightAndRelabel()
    {
        // These labels move up to y 6 under Japanese and return to 0 under English.
        string[] moved = { "MonitorText", "UnlimitedText", "WindowedText", "BorderlessText" };
        Run("click Configbu", "click JPChange");
        // Japanese switches the locale, saves it, lights JPChange and darkens EnChange. It also
        // relabels SoundLabel in the ja-JP font.
        Assert.Equal("ja-JP", LocalizationSettings.SelectedLocale.Identifier.Code);
        Assert.Equal("ja-JP", PlayerPrefs.GetString("SavedLanguage"));
        Assert.Equal("language_on", SpriteOf("JPChange"));
        Assert.Equal("button", SpriteOf("EnChange"));
        Assert.Equal("マスター", Text("SoundLabel"));
        Assert.Equal("MainFont_ja-JP", Find("SoundLabel").GetComponent<TMP_Text>().font.name);
        Assert.All(moved, label => Assert.Equal(6f, Find(label).transform.localPosition.y));

        Run("click ChChange");
        // Chinese saves zh-TW, lights ChChange and darkens JPChange.
        Assert.Equal("zh-TW", PlayerPrefs.GetString("SavedLanguage"));
        Assert.Equal("language_on", SpriteOf("ChChange"));
        Assert.Equal("button", SpriteOf("JPChange"));

        Run("click EnChange");
        Assert.Equal("en", LocalizationSettings.SelectedLocale.Identifier.Code);
        Assert.Equal("en", PlayerPrefs.GetString("SavedLanguage"));
        Assert.Equal("Master", Text("SoundLabel"));
        Assert.All(moved, label => Assert.Equal(0f, Find(label).transform.localPosition.y));
    }

    [Fact]
    public void FrameRateButtonsSetSaveAndLightTheCap()
    {
        Run("wait 2", "click Configbu");
        int[] caps = { 60, 120, 144, 240 };
        foreach (int cap in caps)
        {
            // Each cap button sets and saves its cap and lights its own FPS…Hz sprite, leaving
            // every other cap's sprite unlit.
            Run("click FPS" + cap + "bu", "wait 0.1");
            Assert.Equal(cap, Application.targetFrameRate);
            Assert.Equal(cap, PlayerPrefs.GetInt("SavedFPS"));
            foreach (int other in caps)
            {
                Assert.Equal(other == cap ? "option_on" : "option", SpriteOf("FPS" + other + "Hz"));
            }
        }

        Run("click BUMonitor", "wait 0.1");
        // Monitor sets and saves 165 here and lights its own sprite, darkening the 240 light the
        // loop left on.
        Assert.Equal(165, Application.targetFrameRate);
        Assert.Equal(165, PlayerPrefs.GetInt("SavedFPS"));
        Assert.Equal("option_on", SpriteOf("Monitor"));
        Assert.Equal("option", SpriteOf("FPS240Hz"));

        Run("click BUUnlimited", "wait 0.1");
        // Unlimited stores -1, Unity's value for no explicit frame-rate cap.
        Assert.Equal(-1, Application.targetFrameRate);
        Assert.Equal(-1, PlayerPrefs.GetInt("SavedFPS"));
        Assert.Equal("option_on", SpriteOf("Unlimited"));
        Assert.Equal("option", SpriteOf("FPS240Hz"));
    }

    [Fact]
    public void VSyncButtonsSetSaveAndDarkenFrameRateLights()
    {
        Run("wait 2", "click Configbu", "click VONbu", "wait 0.1");
        // Turning vsync on leaves the target at 60 but darkens the FPS60Hz light. Turning it off
        // lights that sprite again.
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(1, PlayerPrefs.GetInt("SavedVSync"));
        Assert.Equal("option_on", SpriteOf("VON"));
        Assert.Equal("option", SpriteOf("VOFF"));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal("option", SpriteOf("FPS60Hz"));

        Run("click VOFFbu", "wait 0.1");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(0, PlayerPrefs.GetInt("SavedVSync"));
        Assert.Equal("option", SpriteOf("VON"));
        Assert.Equal("option_on", SpriteOf("VOFF"));
        Assert.Equal("option_on", SpriteOf("FPS60Hz"));

        // A cap picked while vsync is on turns it off, now and at the next start.
        Run("click VONbu", "click FPS60bu", "wait 0.1");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal("option_on", SpriteOf("FPS60Hz"));
        Restart();
        Run("wait 2");
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void WindowModeButtonsSetSaveLightAndAreRestored()
    {
        Run("click Configbu");
        var modes = new[]
        {
            (button: "BUWindowed", mode: FullScreenMode.Windowed, saved: 3, lit: "Windowed", dark: "Borderless"),
            (button: "BUBorderless", mode: FullScreenMode.FullScreenWindow, saved: 1, lit: "Borderless", dark: "Windowed"),
        };
        foreach (var m in modes)
        {
            Run("click " + m.button);
            Assert.Equal(m.mode, Screen.fullScreenMode);
            Assert.Equal(m.saved, PlayerPrefs.GetInt("SavedWindowMode"));
            Assert.Equal("option_on", SpriteOf(m.lit));
            Assert.Equal("option", SpriteOf(m.dark));

            // Each mode must survive a restart and be lit again when the panel reopens.
            Restart();
            Run("wait 1.5", "click Configbu");
            Assert.Equal(m.mode, Screen.fullScreenMode);
            Assert.Equal("option_on", SpriteOf(m.lit));
        }
    }

    [Fact]
    public void ResolutionLargestOnFirstRunThenChosenOneAppliedAndSaved()
    {
        // On first run the largest listed size, 2560x1440, is applied and its width saved.
        Assert.Equal(2560, Screen.width);
        Assert.Equal(1440, Screen.height);
        Assert.Equal(2560, PlayerPrefs.GetInt("SavedResWidth"));

        // Choosing index 0 applies 1280x720, saves both dimensions and updates the label.
        Run("click Configbu", "choose STConfig 0");
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
        Assert.Equal(1280, PlayerPrefs.GetInt("SavedResWidth"));
        Assert.Equal(720, PlayerPrefs.GetInt("SavedResHeight"));
        Assert.Equal("1280 x 720", Text("STConfigText"));
    }

    [Fact]
    public void DifficultyCyclesBlinksAndEasyShapesTheLevel()
    {
        // Clicks cycle Normal → Hard → Easy, each playing UIchangediff. On Easy the switcher's
        // alpha changes within 0.5 s.
        Assert.Equal("Normal", Text("DifficultySwitcherText"));
        Run("click DifficultySwitcher");
        Assert.Equal("Hard", Text("DifficultySwitcherText"));
        Assert.Contains("sound: event:/UIchangediff", Log);
        Run("click DifficultySwitcher");
        Assert.Equal("Easy", Text("DifficultySwitcherText"));
        float alpha = Find("DifficultySwitcher").GetComponent<Image>().color.a;
        Run("wait 0.5");
        Assert.NotEqual(alpha, Find("DifficultySwitcher").GetComponent<Image>().color.a);

        StartLevel();
        // Easy sets 210 monster HP and 160 flower MaxHP, and removes both the DestroyEasy and
        // DestroyNor objects.
        Assert.Equal(210, Onedata.Instance.MonsterHP);
        Assert.Equal(160f, Object.FindObjectOfType<ATK_flower>().MaxHP);
        Assert.Null(Find("DestroyEasy"));
        Assert.Null(Find("DestroyNor"));
    }

    [Fact]
    public void OptionPersistsAcrossScenesAndSavesSettingsFile()
    {
        Assert.Contains(Log, line => line.Contains("Steamworks"));
        Option option = Option.Instance;
        Run("click DifficultySwitcher");
        StartLevel();
        // The same Option object survives the level start. Back at the title it is the only one,
        // and it still holds Hard.
        Assert.Same(option, Option.Instance);

        Run("tap Escape", "hover Titlebu");
        Assert.Equal(Color.white, Colour("TitlebuText"));
        Run("click Titlebu", "wait 0.5");
        Assert.Equal("New Scene", SceneManager.GetActiveScene().name);
        Assert.Same(option, Assert.Single(Object.FindObjectsOfType<Option>()));
        Assert.Equal(Option.Difficulty.Hard, Option.Instance.currentDiff);

        // SaveData writes the given locale into settings.json under SaveDir.
        Option.SaveData("ja-JP");
        Assert.Contains("\"locale\":\"ja-JP\"", File.ReadAllText(Path.Combine(SaveDir, "settings.json")));
    }
}
