using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects in code, as Unity loads them from a scene file: the fields that the scene
/// sets are filled in before the object wakes. The art is left out: UI objects are blank.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// A new active object with a component of type T whose fields are set, in pairs of field name
    /// and value, before its Awake.
    /// </summary>
    public static T Add<T>(string name, params object[] fields) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            Set(component, (string)fields[i], fields[i + 1]);
        }
        gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// Sets a field, private or inherited, as the scene would.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        throw new ArgumentException(target.GetType().Name + " has no field " + field);
    }

    public static Text Text(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    public static Button Button(string name)
    {
        return new GameObject(name).AddComponent<Button>();
    }

    public static Image Image(string name)
    {
        return new GameObject(name).AddComponent<Image>();
    }

    /// <summary>
    /// A panel or indicator, hidden until a script shows it.
    /// </summary>
    public static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// A named pool of hidden objects of type T, each with its Text.
    /// </summary>
    public static UIPool Pool<T>(string poolName, int count) where T : UIPoolObject
    {
        UIPoolObject[] poolObjects = new UIPoolObject[count];
        for (int i = 0; i < count; i++)
        {
            GameObject gameObject = Hidden(poolName + " " + i);
            gameObject.AddComponent<Text>();
            poolObjects[i] = gameObject.AddComponent<T>();
        }
        UIPool pool = Add<UIPool>(poolName + " Pool", "poolName", poolName, "poolObjects", poolObjects);
        pool.gameObject.AddComponent<AudioSource>();
        return pool;
    }
}
