using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using SkyGameKit;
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

    /// <summary>A level as a play scene holds it: level, sequence wave, wave, and one turn spawning the prefab.</summary>
    protected static SpawnByNumber LevelWithTurn(EnemyBehavior enemyPrefab, int number)
    {
        var level = new GameObject("Level").AddComponent<LevelManager>();
        var sequence = new GameObject("Sequence").AddComponent<SequenceWave>();
        sequence.transform.SetParent(level.transform);
        var wave = new GameObject("Wave").AddComponent<WaveManager>();
        wave.transform.SetParent(sequence.transform);
        var turn = new GameObject("Turn").AddComponent<SpawnByNumber>();
        turn.transform.SetParent(wave.transform);
        turn.enemyPrefab = enemyPrefab;
        turn.number = number;
        return turn;
    }

    /// <summary>The game-server stand-in on a free loopback port, with the client pointed at it.</summary>
    protected static GameServer.Server StartServer()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        LanleFen.LanleFenClient.ServerUrl = "ws://127.0.0.1:" + port + "/";
        return GameServer.Server.Start(port);
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }
}
