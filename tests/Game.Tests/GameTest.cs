using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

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

    // Steps frames until the server's reply has been handled, for at most five seconds.
    protected static void StepUntilReply(Func<bool> condition)
    {
        var watch = System.Diagnostics.Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 5000)
        {
            EngineLoop.Step();
            Thread.Sleep(1);
        }
        Assert.True(condition());
    }

    // A widget on its own object with a rect, as the scenes build them.
    protected static T Widget<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    protected static T[] Widgets<T>(string name, int count) where T : Component
    {
        return Enumerable.Range(0, count).Select(i => Widget<T>(name + i)).ToArray();
    }

    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    protected static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>A widget of the given type on its own object, its own widgets filled one level down.</summary>
    protected static object Part(Type type, string name, int depth)
    {
        if (type == typeof(GameObject)) return new GameObject(name, typeof(RectTransform));
        if (type == typeof(Transform)) type = typeof(RectTransform);
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        var part = type == typeof(RectTransform) ? go.GetComponent<RectTransform>() : go.AddComponent(type);
        if (depth > 0 && type.Namespace == null) Fill(part, depth - 1);
        go.SetActive(true);
        return part;
    }

    /// <summary>A screen's serialized widgets, as its prefab holds them (arrays of ten).</summary>
    protected static T Fill<T>(T screen, int depth) where T : Component
    {
        for (Type t = screen.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                object value = field.GetValue(screen);
                if (field.FieldType.IsArray && value is Array array && array.Length == 0)
                {
                    Type element = field.FieldType.GetElementType();
                    var parts = Array.CreateInstance(element, 10);
                    for (int i = 0; i < parts.Length; i++) parts.SetValue(Part(element, field.Name + i, depth), i);
                    if (parts.GetValue(0) != null) field.SetValue(screen, parts);
                }
                else if (value == null || value is Component c && c == null)
                {
                    object part = Part(field.FieldType, field.Name, depth);
                    if (part != null) field.SetValue(screen, part);
                }
            }
        }
        return screen;
    }

    /// <summary>A screen or popup as its prefab holds it, inactive until it is opened.</summary>
    protected static T Screen<T>(string name) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        var screen = go.AddComponent<T>();
        Fill(screen, 1);
        return screen;
    }

    /// <summary>A child object of parent holding a component T, named as the prefab names it.</summary>
    protected static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>The menu's popup manager with the container popup "Popup_UIPanelOpenShopContainer".</summary>
    protected static PopupReceiveRewardContainer ContainerPopup()
    {
        var art = PersistentHumbleSingleton<ResourceChapter>.Instance;
        art.sprIconContainer = new Sprite[5];
        art.iconAircraftKinds = art.iconWingManKinds = art.iconDeviceKinds = art.iconBoostKinds = new Sprite[40];
        var ui = new GameObject("ZUI", typeof(RectTransform)).AddComponent<ZUIManager>();
        var container = Screen<PopupReceiveRewardContainer>("Popup_UIPanelOpenShopContainer");
        ui.AllPopups = new[] { container.gameObject.AddComponent<Popup>() };
        return container;
    }

    /// <summary>The offers' complete screen with its reward boxes, each icon inside its own box.</summary>
    protected static void PurchaseCompleteBoxes(UIOfferManager offers, int count)
    {
        offers.boxItemPurchaseCompletes = new UIOfferManager.BoxItemPurchaseComplete[count];
        for (int i = 0; i < count; i++)
        {
            var box = Child<RectTransform>(offers.popupShowPurchaseComplete, "Box");
            offers.boxItemPurchaseCompletes[i] = new UIOfferManager.BoxItemPurchaseComplete
            {
                imgIcon = Child<UnityEngine.UI.Image>(box, "Icon"),
                txtAmount = Child<TMPro.TextMeshProUGUI>(box, "Amount"),
            };
        }
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        if (Directory.Exists(saveFolder)) Directory.Delete(saveFolder, true);
    }
}
