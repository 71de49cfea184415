using System;
using System.Reflection;
using UnityEngine;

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

    /// <summary>Adds a component and sets its serialized fields by name, public or private.</summary>
    public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (var (field, value) in fields) Set(c, field, value);
        return c;
    }

    /// <summary>Sets one field (or property) as the scene's serialized data would.</summary>
    public static void Set(object target, string field, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, AnyField | BindingFlags.DeclaredOnly);
            if (f != null) { f.SetValue(target, value); return; }
            PropertyInfo p = t.GetProperty(field, AnyField | BindingFlags.DeclaredOnly);
            if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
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
