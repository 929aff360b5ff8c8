using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for the first scene, "LoadingData": the launch services (FireBaseRemote
/// and EasyMobileInit), the GameMasterController object (kept across loads) with one prefab per
/// handler, and the AutoNextSceneLoading object pointing at it. The prefabs sit under an inactive
/// holder, so they wake only as the copies that the GameMasterController instantiates.
/// </summary>
public static class LoadingDataScene
{
    public static readonly Type[] Handlers =
    {
        typeof(GameUnitWrapper),
        typeof(UserInfoHandler),
        typeof(CampainLevelManager),
        typeof(AircraftHandler),
        typeof(WingmanHandler),
        typeof(DeviceHandler),
        typeof(SlotHandler),
        typeof(BoostHandler),
        typeof(QuestHandlerRework),
        typeof(ShopHandler),
        typeof(IAPController),
        typeof(SettingHandler),
        typeof(FakeLeaderboardHandler),
        typeof(XmasEventManager),
        typeof(CombatEventManager),
        typeof(BombardingLevelManager),
        typeof(ProtectionLevelManager),
        typeof(LanleFen.LanleFenClient),
        // Last, so that the handlers listening for a new day have subscribed when its Start
        // announces one.
        typeof(Clock)
    };

    public static GameMasterController Build()
    {
        SceneManager.LoadScene("LoadingData");
        EngineLoop.Step();

        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(holder);
        var prefabs = new GameObject[Handlers.Length];
        for (int i = 0; i < Handlers.Length; i++)
        {
            prefabs[i] = new GameObject(Handlers[i].Name);
            prefabs[i].transform.SetParent(holder.transform);
            prefabs[i].AddComponent(Handlers[i]);
        }

        // The launch services the scene holds: remote config and the start event, and the mobile
        // kit; FireBaseRemote keeps their object across loads.
        var services = new GameObject("LaunchServices");
        services.AddComponent<FireBaseRemote>();
        services.AddComponent<EasyMobileInit>();

        var master = new GameObject("GameMasterController");
        master.SetActive(false);
        var controller = master.AddComponent<GameMasterController>();
        SetField(controller, "prefabHandlers", prefabs);
        master.AddComponent<DonotDestroyOnLoad>();
        master.SetActive(true);

        var loading = new GameObject("AutoNextSceneLoading");
        SetField(loading.AddComponent<AutoNextSceneLoading>(), "gameMasterController", controller);
        return controller;
    }

    // The scene file's serialized values, set as the engine sets them.
    private static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
