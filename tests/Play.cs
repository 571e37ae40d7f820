using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene table from clean PlayerPrefs in a file of its own.</summary>
public abstract class Play : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    protected readonly List<string> said = new List<string>();

    protected Play()
    {
        Engine.output = said.Add;
        controlls.Tilt = controlls.steering = controlls.arrows = false;
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>Starts at scene 0, then loads the given scene and runs its first frame.</summary>
    protected void Start(int scene = 0)
    {
        Host.Start(prefs);
        if (scene != 0) Load(scene);
    }

    /// <summary>Loads the scene through the engine and runs its first frame.</summary>
    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
        Host.Frame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Assert.Null(Host.Run(command));
    }

    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Script<T>(string name) => Engine.Find(name).GetComponent<T>();
    protected static int Loaded => Application.loadedLevel;
}
