using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The contents that WindowsManager opens by WindowType: each is built by the method named as the WindowType value
// (`public static GameObject Settings()`, or `Settings(Window window)` to set window.Size / window.TitleKey),
// each in its own file src/Scenes/Windows/<WindowType>.cs. A content holds "Inline", "Outline" and/or "Controller".
public static partial class WindowPrefabs
{
    public static List<Window> Windows()
    {
        List<Window> windows = new List<Window>();
        foreach (string type in Enum.GetNames(typeof(WindowType)))
        {
            Window window = new Window(type);
            MethodInfo build = typeof(WindowPrefabs).GetMethod(type, BindingFlags.Public | BindingFlags.Static);
            if (build != null)
            {
                GameObject content = (GameObject)build.Invoke(null, build.GetParameters().Length == 0 ? null : new object[] { window });
                content.AddComponent<WindowOpenedLog>().type = type;
                Engine.RegisterPrefab("Windows/" + type, content);
                window.Content = content.transform;
            }
            windows.Add(window);
        }
        return windows;
    }
}

// On the root of each window content (instantiated by WindowsManager when the window opens): the player prints it.
public class WindowOpenedLog : MonoBehaviour
{
    public string type;

    void Awake()
    {
        Debug.Log("window: " + type);
    }
}
