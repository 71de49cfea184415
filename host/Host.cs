/*
 * Turns text commands into engine input and renders the running scene as text. Boot must run
 * first: it resets the engine with a data path, registers the title and level builders under their
 * scene names, loads the title and steps one frame. Do splits each line into a command, an object
 * name and an optional trailing number. It then presses keys, moves the mouse, waits frames or
 * hands pointer events to Send, stepping the engine for taps, waits and UI events. Show walks the
 * root objects and recurses into their children, formatting each one through N, Tint and Name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the scenes, runs frames of 1/60 s, takes the input commands and shows
/// the screen as text. The program and the tests drive the game through it the same way.
/// </summary>
public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>A fresh start: PlayerPrefs read from persistentDataPath (null: the engine's own), the title loaded, one frame run.</summary>
    public static void Boot(string persistentDataPath)
    {
        Engine.Reset(persistentDataPath ?? Application.persistentDataPath);
        SceneManager.RegisterScene("New Scene", TitleScene.Build);
        SceneManager.RegisterScene("SampleScene", LevelScene.Build);
        SceneManager.LoadSceneNow("New Scene");
        Engine.Step();
    }

    /// <summary>Runs one input command; false once the game quits.</summary>
    public static bool Do(string line)
    {
        // A null separator array splits on any whitespace, and empty entries are dropped, so runs
        // of spaces act as one.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and keep the loop going.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string command = words[0].ToLowerInvariant();
        // The object's name is everything between the command and its number, if it takes one.
        bool numbered = command == "pointer" || command == "drag" || command == "choose";
        // Example: "drag Stamina Bar 120" gives words [drag, Stamina, Bar, 120]; it is numbered,
        // so the name takes 4 - 2 = 2 words from index 1, "Stamina Bar". Math.Max keeps the count
        // at zero for a bare "pointer".
        string name = string.Join(" ", words, 1, Math.Max(0, words.Length - (numbered ? 2 : 1)));
        // The number is read only when there are three or more words, so "pointer Start" leaves an
        // empty name and 0; float.Parse throws on a last word that is not a number.
        float number = numbered && words.Length > 2 ? float.Parse(words[words.Length - 1], Inv) : 0f;
        switch (command)
        {
            case "quit":
                return false;
            case "show":
                Engine.Output(Show());
                break;
            case "press":
            case "release":
            case "tap":
                KeyCode key;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key))
                {
                    Engine.Output("unknown key: " + name);
                    break;
                }
                // press only holds the key and release only lets it go; tap holds it for one
                // frame, then releases it for one.
                if (command != "release") Input.Press(key);
                if (command == "tap") Engine.Step();
                if (command != "press") Input.Release(key);
                if (command == "tap") Engine.Step();
                break;
            case "mouse":
                Vector3 world = new Vector3(float.Parse(words[1], Inv), float.Parse(words[2], Inv), 0f);
                // World units go through the main camera to a screen point; both coordinates must
                // be given or indexing throws.
                Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));
                break;
            case "wait":
                // Seconds become frames at 60 per second, rounded: 0.5 runs 30 frames, 0.01 runs 1
                // (0.6 rounds up), and zero or a negative time runs none.
                int frames = (int)Math.Round(float.Parse(words[1], Inv) * 60f);
                for (int i = 0; i < frames; i++)
                {
                    Engine.Step();
                }
                break;
            case "hover":
            case "leave":
            case "click":
            case "pointer":
            case "drag":
            case "choose":
                // Find returns only active objects, so a button on a hidden panel cannot be
                // reached until the panel is shown.
                GameObject go = GameObject.Find(name);
                if (go == null)
                {
                    Engine.Output("no active object named " + name);
                    break;
                }
                Send(go, command, number);
                Engine.Step();
                break;
            default:
                Engine.Output("unknown command: " + line);
                break;
        }
        return !Engine.QuitRequested;
    }

    // The UI event the command stands for, sent to every component of the object that takes it.
    static void Send(GameObject go, string command, float number)
    {
        Vector3 at = ScreenPosition(go);
        PointerEventData data = new PointerEventData(EventSystem.current);
        // pointer and drag put the command's number in x and keep the object's screen y; "pointer
        // Bar 300" on an object at (960, 540) presses at (300, 540).
        data.position = new Vector2(command == "pointer" || command == "drag" ? number : at.x, at.y);
        if (command == "choose")
        {
            // choose sets the dropdown value directly, with no pointer events; the cast truncates,
            // so 2.7 selects option 2, and the object must have a TMP_Dropdown.
            go.GetComponent<TMP_Dropdown>().value = (int)number;
            return;
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            if (command == "hover" && c is IPointerEnterHandler enter) enter.OnPointerEnter(data);
            if (command == "leave" && c is IPointerExitHandler exit) exit.OnPointerExit(data);
            if (command == "click" && c is IPointerClickHandler click) click.OnPointerClick(data);
            if (command == "pointer" && c is IPointerDownHandler down) down.OnPointerDown(data);
            if (command == "drag" && c is IBeginDragHandler begin) begin.OnBeginDrag(data);
        }
        // A drag runs whole at one position: begin on every handler first, then drag on each, then
        // end on each.
        if (command != "drag") return;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is IDragHandler drag) drag.OnDrag(data);
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is IEndDragHandler end) end.OnEndDrag(data);
        }
    }

    // UI objects sit on an overlay canvas: their world position is in screen pixels.
    static Vector3 ScreenPosition(GameObject go)
    {
        if (go.transform is RectTransform || Camera.main == null) return go.transform.position;
        return Camera.main.WorldToScreenPoint(go.transform.position);
    }

    /// <summary>The screen as text: the active scene, then each active object, children indented under their parent.</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder("scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (go.transform.parent == null) Show(text, go, 0);
        }
        return text.ToString();
    }

    static void Show(StringBuilder text, GameObject go, int depth)
    {
        // Returning here also skips the children, which are inactive in the hierarchy too.
        if (!go.activeInHierarchy) return;
        Vector3 p = go.transform.position;
        // Two spaces per depth, then name and world position; a child at (1.5, 0.25) prints as "
        // Name (1.5, 0.25)".
        text.Append('\n').Append(' ', depth * 2).Append(go.name).Append(" (").Append(N(p.x)).Append(", ").Append(N(p.y)).Append(')');
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null) text.Append(" sprite ").Append(Name(sr.sprite)).Append(sr.enabled ? "" : " (off)").Append(Tint(sr.color));
        MeshRenderer mesh = go.GetComponent<MeshRenderer>();
        if (mesh != null) text.Append(" mesh ").Append(Name(mesh.sharedMaterial)).Append(mesh.enabled ? "" : " (off)");
        Image image = go.GetComponent<Image>();
        if (image != null)
        {
            text.Append(" image ").Append(Name(image.sprite)).Append(image.enabled ? "" : " (off)").Append(Tint(image.color));
            if (image.fillAmount < 1f) text.Append(" fill ").Append(N(image.fillAmount));
        }
        TMP_Text label = go.GetComponent<TMP_Text>();
        if (label != null)
        {
            text.Append(" text \"").Append(label.text.Replace("\n", "\\n")).Append('"').Append(Tint(label.color));
            if (label.font != null) text.Append(" font ").Append(label.font.name);
        }
        TMP_Dropdown dropdown = go.GetComponent<TMP_Dropdown>();
        if (dropdown != null) text.Append(" options ").Append(dropdown.options.Count).Append(" value ").Append(dropdown.value);
        if (go.transform is RectTransform rect && image != null) text.Append(" size ").Append(N(rect.sizeDelta.x)).Append('x').Append(N(rect.sizeDelta.y));
        foreach (Transform child in go.transform)
        {
            Show(text, child.gameObject, depth + 1);
        }
    }

    static string Tint(Color c)
    {
        return c == Color.white ? "" : " color " + N(c.r) + "," + N(c.g) + "," + N(c.b) + "," + N(c.a);
    }

    static string Name(UnityEngine.Object o)
    {
        return o == null ? "none" : o.name;
    }

    static string N(float v)
    {
        // At most two decimals with trailing zeros dropped: 3f prints 3, 1.25f prints 1.25, 0.333f
        // prints 0.33.
        return v.ToString("0.##", Inv);
    }
}
