using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the player does, in a fresh data folder, and drives it like the player's commands.
public static class Harness
{
    static bool registered;

    public static string Start(string dataFolder = null, string scene = SceneBuilders.FirstScene, string server = null)
    {
        if (!registered) { SceneBuilders.RegisterAll(); registered = true; }
        Engine.Reset();
        dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "clover-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataFolder);
        Engine.PersistentDataPath = dataFolder;
        Parse.ParseStandIn.StoreFolder = server ?? Path.Combine(dataFolder, "server");
        Engine.LoadScene(scene);
        Engine.Run(0.5f);
        return dataFolder;
    }

    public static GameObject Find(string name)
    {
        return Engine.AllObjects().LastOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    public static void Click(string name)
    {
        GameObject target = Find(name);
        Assert.True(target != null, "no active object named " + name);
        Button button = target.GetComponent<Button>();
        if (button != null) button.Press();
        else Drag(target.transform.position);
        Engine.Run(0.5f);
    }

    public static void Drag(params Vector2[] points)
    {
        Engine.PointerDown(points[0]);
        Engine.Step(1f / 30f);
        foreach (Vector2 p in points.Skip(1))
        {
            Engine.PointerMove(p);
            Engine.Step(1f / 30f);
        }
        Engine.PointerUp(points[points.Length - 1]);
        Engine.Step(1f / 30f);
    }

    public static void Key(KeyCode key)
    {
        Engine.KeyDown(key);
        Engine.Run(0.5f);
    }
}
