using System;
using System.IO;
using EngineStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Gives each test a fresh engine and an empty persistent data folder of its own.
/// </summary>
public abstract class TestGame : IDisposable
{
    protected readonly string dataPath;

    protected TestGame()
    {
        Engine.Shutdown();
        dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
    }

    public void Dispose()
    {
        Engine.Shutdown();
    }

    /// <summary>
    /// Creates an inactive object, adds the components in order, then activates it, as a scene
    /// holds them, so each Awake finds the components beside it.
    /// </summary>
    protected static GameObject Spawn(params Type[] components)
    {
        var gameObject = new GameObject(components[0].Name);
        gameObject.SetActive(false);
        foreach (Type component in components)
        {
            gameObject.AddComponent(component);
        }
        gameObject.SetActive(true);
        return gameObject;
    }
}
