using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file holds, written as code: objects with their components and the values the
/// scene sets on them. The engine runs Awake only after a scene's build returns, as after loading.
/// </summary>
public static class SceneKit
{
    const BindingFlags AnyField = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>An object at a world position, optionally under a parent.</summary>
    public static GameObject Obj(string name, float x = 0f, float y = 0f, Transform parent = null, string tag = null, int layer = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0f);
        if (tag != null) go.tag = tag;
        go.layer = layer;
        return go;
    }

    /// <summary>The orthographic main camera looking at X,Y from 10 units in front.</summary>
    public static Camera MainCamera(float x, float y)
    {
        Camera camera = Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        camera.transform.position = new Vector3(x, y, -10f);
        return camera;
    }

    /// <summary>A UI object on the overlay canvas (screen pixels): a root at the screen centre plus X,Y, a child at X,Y in its parent.</summary>
    public static GameObject Ui(string name, Transform parent, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = parent == null ? new Vector3(960f + x, 540f + y, 0f) : new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>A UI image W x H showing a blank sprite, named after the object unless given.</summary>
    public static GameObject Img(string name, Transform parent, float x, float y, float w, float h, string sprite = null)
    {
        GameObject go = Ui(name, parent, x, y);
        ((RectTransform)go.transform).sizeDelta = new Vector2(w, h);
        go.AddComponent<Image>().sprite = Sprite.Blank(sprite ?? name);
        return go;
    }

    public static GameObject Label(string name, Transform parent, float x = 0f, float y = 0f, string text = "")
    {
        GameObject go = Ui(name, parent, x, y);
        go.AddComponent<TextMeshProUGUI>().text = text;
        return go;
    }

    /// <summary>The object NAME under ROOT, also an inactive one.</summary>
    public static GameObject Part(GameObject root, string name)
    {
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            if (t.name == name) return t.gameObject;
        }
        return null;
    }

    /// <summary>Adds a component and sets its serialized fields by name, public or private.</summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (var (field, value) in fields) Set(c, field, value);
        return c;
    }

    /// <summary>Sets one field as the scene's serialized data would.</summary>
    public static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, AnyField | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    /// <summary>A clip of blank placeholder sprites named NAME_0, NAME_1, ...</summary>
    public static Sprite[] Clip(string name, int frames)
    {
        Sprite[] clip = new Sprite[frames];
        for (int i = 0; i < frames; i++) clip[i] = Sprite.Blank(name + "_" + i);
        return clip;
    }
}
