using System;
using System.Collections.Generic;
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
        // The game's own addresses (NetworkChecker's, the remote config's defaults) go to a closed
        // loopback port instead; a test's own loopback servers are reached directly.
        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://127.0.0.1:1");
        System.Net.Http.HttpClient.DefaultProxy = new System.Net.WebProxy("http://127.0.0.1:1", true);
    }

    public void Dispose()
    {
        Engine.Shutdown();
    }

    /// <summary>
    /// Starts the game as the start command does: the host's scenes, the boot scene, then frames
    /// until the game scene is up.
    /// </summary>
    protected static void StartGame()
    {
        Engine.Shutdown();
        Host.Start();
    }

    /// <summary>
    /// Runs host commands and gives back what they printed.
    /// </summary>
    protected static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>
    /// The screen as the host's show command prints it: each active text by its path.
    /// </summary>
    protected static Dictionary<string, string> Screen()
    {
        var texts = new Dictionary<string, string>();
        foreach (string line in Run("show").Split('\n'))
        {
            int separator = line.IndexOf(": ", StringComparison.Ordinal);
            if (separator > 0 && !line.StartsWith(" ", StringComparison.Ordinal))
            {
                texts[line.Substring(0, separator)] = line.Substring(separator + 2);
            }
        }
        return texts;
    }

    /// <summary>
    /// Writes a file into the test's persistent data folder (remote-config.json, cloud-save.json...).
    /// </summary>
    protected void WriteData(string fileName, string text)
    {
        Directory.CreateDirectory(dataPath);
        File.WriteAllText(Path.Combine(dataPath, fileName), text);
    }

    protected static double Cash()
    {
        return IdleCoreManager.UIReader.GetCurrentCash().Coins;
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
