// The title "New Scene", written as code: what the scene file holds (objects, components, the values
// it sets, each button wired to its handler). UI objects sit on an overlay canvas, so their world
// position is in screen pixels (1920 x 1080, centre 960, 540).
// The settings object is a root of its own, kept across scenes by SettingsPanel.Awake, with STConfig
// on it; Configbu shows its hidden child "Panel". A later scene finds that one instead of building a copy.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Localization;
using UnityEngine.UI;
using static SceneKit;

public static class TitleScene
{
    public static void Build()
    {
        MainCamera(0f, 0f);
        Add<Option>(Obj("Option"));

        // The menu: FkImage holds the buttons; Configbu hides it while the settings are open.
        GameObject canvas = Img("Canvas", null, 0f, 0f, 1920f, 1080f, "title_bg");
        GameObject menu = Img("FkImage", canvas.transform, 0f, -200f, 600f, 500f, "title_menu");
        Button<Startbu>(menu.transform, "Startbu", 0f, 150f, "Start", c => c.StartGame);
        Configbu config = Button<Configbu>(menu.transform, "Configbu", 0f, 50f, "Settings", c => c.ConfigGame);
        Button<Exitbu>(menu.transform, "Exitbu", 0f, -50f, "Exit", c => c.EXITGame);
        Button<DifficultySwitcher>(menu.transform, "DifficultySwitcher", 0f, -150f, null, c => c.ToggleDifficulty);
        GameObject panel = Settings();
        Open(config, panel);
        Set(config, "FkImage", menu);
        ESCbu close = Part(panel, "ESCbu").GetComponent<ESCbu>();
        Set(close, "FkImage", menu);
        Set(close, "ESCstop", null);
    }

    /// <summary>The settings view that Configbu shows: in the persistent settings object if one is kept, else in a new one.</summary>
    public static GameObject Settings()
    {
        if (SettingsPanel.Instance != null) return Part(SettingsPanel.Instance.gameObject, "Panel");

        GameObject root = Ui("SettingsPanel", null, 0f, 0f);
        Add<SettingsPanel>(root);
        GameObject panel = Img("Panel", root.transform, 0f, 0f, 1920f, 1080f, "settings_bg");
        Transform p = panel.transform;

        // Volume rows: the bar (press), its fill, the value label and the handle (drag); the bar
        // spans the handle's range, minX to maxX in the row.
        string[] names = { "Sound", "BGM", "SE" };
        string[] keys = { "Master", "BGM", "SE" };
        Type[] handles = { typeof(SoundTEN), typeof(BGMTEN), typeof(SETEN) };
        Type[] bars = { typeof(SoundClick), typeof(BGMClick), typeof(SEClick) };
        for (int i = 0; i < 3; i++)
        {
            Transform row = Ui(names[i] + "Row", p, 228f, 360f - 80f * i).transform;
            Localized(Label(names[i] + "Label", row, -1000f, 35f), keys[i]);
            GameObject bar = Img(names[i] + "Click", row, -228f, 0f, 1798f, 40f, "volume_bar");
            RectTransform fill = (RectTransform)Img(names[i] + "Fill", row, -1127f, 0f, 30f, 40f, "volume_fill").transform;
            fill.pivot = new Vector2(0f, 0.5f);
            TextMeshProUGUI value = Label(names[i] + "Value", row, 600f, 35f).GetComponent<TextMeshProUGUI>();
            GameObject handle = Img(names[i] + "TEN", row, 0f, 0f, 40f, 60f, "volume_handle");
            Component ten = handle.AddComponent(handles[i]);
            Component click = bar.AddComponent(bars[i]);
            Set(ten, "fillBar", fill);
            Set(ten, "valueText", value);
            Set(click, "fillBar", fill);
            Set(click, "valueText", value);
            Set(click, "handle", handle.transform);
            handle.SetActive(false);
        }

        // Language buttons, each lit (JPTT) while its locale is selected.
        Localized(Label("LanguageLabel", p, -700f, 100f), "Language");
        EnChange en = Button<EnChange>(p, "EnChange", -300f, 100f, null, c => () => c.EnGame("en"), "English");
        JPChange jp = Button<JPChange>(p, "JPChange", 0f, 100f, null, c => () => c.JPGame("ja-JP"), "日本語");
        ChChange ch = Button<ChChange>(p, "ChChange", 300f, 100f, null, c => c.CHGame, "繁體中文");
        Add<JPTT>(en.gameObject, ("targetLocaleCode", "en"), ("jpSprite", Sprite.Blank("language_on")));
        Add<JPTT>(jp.gameObject, ("targetLocaleCode", "ja-JP"), ("jpSprite", Sprite.Blank("language_on")));
        Add<JPTT>(ch.gameObject, ("targetLocaleCode", "zh-TW"), ("jpSprite", Sprite.Blank("language_on")));

        // Frame-rate cap: a light (lit while its cap is in force) under each button.
        Localized(Label("FrameRateLabel", p, -700f, 0f), "FrameRate");
        Lit<FPS60Hz>(p, "FPS60Hz", -450f, 0f, null, "60");
        Lit<FPS120Hz>(p, "FPS120Hz", -300f, 0f, null, "120");
        Lit<FPS144Hz>(p, "FPS144Hz", -150f, 0f, null, "144");
        Lit<FPS240Hz>(p, "FPS240Hz", 0f, 0f, null, "240");
        Set(Lit<Monitor>(p, "Monitor", 150f, 0f, "Monitor", null), "_monitorfps", 165);
        Lit<Unlimited>(p, "Unlimited", 300f, 0f, "Unlimited", null);
        Hit<FPS60bu>(p, "FPS60bu", -450f, 0f, c => c.SwitchFPS);
        Hit<FPS120bu>(p, "FPS120bu", -300f, 0f, c => c.SwitchFPS);
        Hit<FPS144bu>(p, "FPS144bu", -150f, 0f, c => c.SwitchFPS);
        Hit<FPS240bu>(p, "FPS240bu", 0f, 0f, c => c.SwitchFPS);
        Hit<BUMonitor>(p, "BUMonitor", 150f, 0f, c => c.SwitchFPS);
        Hit<BUUnlimited>(p, "BUUnlimited", 300f, 0f, c => c.SwitchFPS);

        // VSync and window mode.
        Localized(Label("VSyncLabel", p, -700f, -100f), "VSync");
        Lit<VON>(p, "VON", -450f, -100f, "On", null);
        Lit<VOFF>(p, "VOFF", -300f, -100f, "Off", null);
        Hit<VONbu>(p, "VONbu", -450f, -100f, c => c.SwitchFPS);
        Hit<VOFFbu>(p, "VOFFbu", -300f, -100f, c => c.SwitchFPS);
        Localized(Label("WindowModeLabel", p, -700f, -200f), "WindowMode");
        Lit<Windowed>(p, "Windowed", -450f, -200f, "Windowed", null);
        Lit<Borderless>(p, "Borderless", -300f, -200f, "Borderless", null);
        Hit<BUWindowed>(p, "BUWindowed", -450f, -200f, c => c.SwitchToWindowed);
        Hit<BUBorderless>(p, "BUBorderless", -300f, -200f, c => c.SwitchToBorderless);

        // Resolution: the dropdown shows its choice in its caption.
        Localized(Label("ResolutionLabel", p, -700f, -300f), "Resolution");
        GameObject res = Img("STConfig", p, -300f, -300f, 300f, 60f, "dropdown");
        TMP_Dropdown dropdown = res.AddComponent<TMP_Dropdown>();
        dropdown.captionText = Label("STConfigText", res.transform, 0f, 0f).GetComponent<TextMeshProUGUI>();
        dropdown.onValueChanged.AddListener(Add<STConfig>(root, ("resDropdown", dropdown)).OnResolutionChanged);

        Open(Button<ESCbu>(p, "ESCbu", 0f, -420f, "Back", c => c.ConfigGame), panel);

        panel.SetActive(false);
        return panel;
    }

    /// <summary>Wires a Configbu or ESCbu to the panel and its three handles, which it shows or hides.</summary>
    public static void Open(Component button, GameObject panel)
    {
        Set(button, "SettingsPanel", panel);
        Set(button, "SoundTEN", Part(panel, "SoundTEN"));
        Set(button, "BGMTEN", Part(panel, "BGMTEN"));
        Set(button, "SETEN", Part(panel, "SETEN"));
    }

    // A label whose text and font follow the selected locale (string table "UI").
    static void Localized(GameObject label, string key)
    {
        Add<Fonts>(label, ("myString", new LocalizedString("UI", key)));
    }

    // An image with its label as a child: localized by key, or a fixed text.
    static GameObject Light(Transform parent, string name, float x, float y, string key, string text)
    {
        GameObject go = Img(name, parent, x, y, 140f, 60f, "option");
        GameObject label = Label(name + "Text", go.transform, 0f, 0f);
        if (key != null) Localized(label, key);
        else label.GetComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    // A light that its class lights (jpSprite) while its setting is in force.
    static T Lit<T>(Transform parent, string name, float x, float y, string key, string text) where T : Component
    {
        return Add<T>(Light(parent, name, x, y, key, text), ("jpSprite", Sprite.Blank("option_on")));
    }

    // A button: an image with its label as a child, its class, and onClick wired to the handler.
    static T Button<T>(Transform parent, string name, float x, float y, string key, Func<T, UnityAction> handler, string text = null) where T : Component
    {
        GameObject go = Light(parent, name, x, y, key, text);
        ((RectTransform)go.transform).sizeDelta = new Vector2(300f, 70f);
        go.GetComponent<Image>().sprite = Sprite.Blank("button");
        Button button = go.AddComponent<Button>();
        T c = Add<T>(go);
        button.onClick.AddListener(handler(c));
        return c;
    }

    // The clickable area over a light.
    static void Hit<T>(Transform parent, string name, float x, float y, Func<T, UnityAction> handler) where T : Component
    {
        GameObject go = Img(name, parent, x, y, 140f, 60f, "option_hit");
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(handler(Add<T>(go)));
    }
}
