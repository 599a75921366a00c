using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the Home scene. It builds the scene, runs its frames and takes
/// each argument "Type.Method" or "Type.Method:argument" as a press of the button bound to that
/// method, with a second of frames after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // GAME_DATA_PATH may name the folder that keeps the save and PlayerPrefs between runs.
        string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        Application.persistentDataPath = dataPath ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
        Directory.CreateDirectory(Application.persistentDataPath);

        HomeScene.Build();
        UnityHost.RunSeconds(1);

        foreach (string arg in args)
        {
            if (UnityHost.quitRequested)
            {
                break;
            }
            Press(arg);
            UnityHost.RunSeconds(1);
        }

        HomeDisplayUI home = HomeDisplayUI.Singleton;
        if (home != null)
        {
            Console.WriteLine("Gold: " + home.goldValue.text);
            Console.WriteLine("Soul: " + home.soulValue.text);
            Console.WriteLine("Diamond: " + home.diamondValue.text);
        }
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
    }

    private static void Press(string arg)
    {
        string[] parts = arg.Split(':', 2);
        string[] names = parts[0].Split('.');
        Type type = typeof(HomeDisplayUI).Assembly.GetType(names[0]);
        MethodInfo method = type == null ? null : type.GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance);
        Component target = null;
        foreach (GameObject gameObject in UnityHost.sceneObjects)
        {
            if (target == null && method != null && gameObject.activeSelf)
            {
                target = gameObject.GetComponent(type);
            }
        }
        if (target == null)
        {
            Console.WriteLine("No button for " + arg);
            return;
        }

        Button button;
        if (HomeScene.buttons.TryGetValue(parts[0], out button) && !(button.gameObject.activeSelf && button.interactable))
        {
            Console.WriteLine(arg + ": the button is not interactable");
            return;
        }

        Console.WriteLine("Press " + arg);
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = parameters.Length == 0 ? null
            : new object[] { Convert.ChangeType(parts.Length > 1 ? parts[1] : "", parameters[0].ParameterType) };
        try
        {
            method.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            // As in Unity, a script's exception is logged and the game goes on.
            Debug.LogError(e.InnerException);
        }
    }
}
