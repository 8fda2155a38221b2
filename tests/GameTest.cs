using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs and a fresh PlayOne scene with one frame run, and drives
/// it with the example's commands.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        StartPromp.startupAdShown = false;
        Engine.pointersOverUI.Clear();
        Console.SetOut(log);
        SceneLoader.Load();
        Engine.Tick(Program.Frame);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    protected static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.Objects)
            if (go.name == name)
                return go;
        return null;
    }

    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
}
