using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Gives each test its own save folder, a fresh engine and empty sheet tables.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
        Restart();
    }

    /// <summary>A new run of the program on the same saves.</summary>
    protected static void Restart()
    {
        EngineLoop.Reset();
        foreach (Type type in typeof(Deserializer).Assembly.GetTypes())
        {
            MethodInfo getDictionary = type.GetMethod("GetDictionary", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
            if (getDictionary != null && !type.IsGenericTypeDefinition) ((IDictionary)getDictionary.Invoke(null, null)).Clear();
        }
    }

    /// <summary>Runs the start until the game leaves "LoadingData"; returns the scene it lands in.</summary>
    protected static string Boot()
    {
        LoadingDataScene.Build();
        EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name != "LoadingData");
        return SceneManager.GetActiveScene().name;
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }
}
