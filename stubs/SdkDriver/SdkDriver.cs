// Stand-in plumbing for the outside SDKs: a hidden object whose Update answers their calls a frame later (as the
// real SDKs answer from outside) and advances LeanTween's tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SdkDriver : MonoBehaviour
{
    static SdkDriver instance;
    static readonly List<Action> queued = new List<Action>();

    internal static void Ensure()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("~SdkStandIns");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SdkDriver>();
        }
    }

    // Runs the action on the main loop's next frame.
    internal static void Later(Action action)
    {
        lock (queued)
            queued.Add(action);
        Ensure();
    }

    void Update()
    {
        Action[] now;
        lock (queued)
        {
            now = queued.ToArray();
            queued.Clear();
        }
        foreach (Action action in now)
            action();
        LeanTween.update(Time.deltaTime);
    }
}
