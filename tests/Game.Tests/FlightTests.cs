using System.Collections.Generic;
using System.Reflection;
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FlightTests : GameTest
{
    private UIStatePlayInGame ui;
    private SpawnPlayer spawn;
    private SpawnByNumber turn;

    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    private static UbhShotCtrl ShotCtrl(Transform parent, GameObject bullet)
    {
        var ctrl = new GameObject("Gun").AddComponent<UbhShotCtrl>();
        ctrl.transform.SetParent(parent);
        var shot = ctrl.gameObject.AddComponent<UbhBaseShot>();
        shot.m_bulletPrefab = bullet;
        ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = 0.5f });
        return ctrl;
    }

    /// <summary>A plane prefab as the level scenes hold it: stats, guns, state, health and move.</summary>
    private static GameObject PlanePrefab(AircraftKind kind)
    {
        var plane = new GameObject("Plane" + kind);
        plane.SetActive(false);
        plane.AddComponent<PlayerController>();
        plane.AddComponent<PlayerStats>().kind = kind;
        var bullet = new GameObject("Bullet") { tag = "PlayerBullet" };
        bullet.SetActive(false);
        bullet.AddComponent<BoxCollider2D>();
        bullet.AddComponent<BulletBehavior>();
        var shot = plane.AddComponent<PlayerShotManager>();
        shot.totalGunPlayer = new[] { new GameObject("Guns"), new GameObject("Skill") };
        foreach (GameObject guns in shot.totalGunPlayer) guns.transform.SetParent(plane.transform);
        shot.ubhShotCtrls = new[] { ShotCtrl(shot.totalGunPlayer[0].transform, bullet), ShotCtrl(shot.totalGunPlayer[0].transform, bullet) };
        shot.GunPlayer = new[] { shot.totalGunPlayer[0] };
        var state = plane.AddComponent<PlayerState>();
        state.shieldObj = new GameObject("Shield");
        state.skillEffect = new GameObject("SkillFx");
        var health = plane.AddComponent<PlayerHealth>();
        health.playerTransform = plane.transform;
        health.explosionPrefab = new GameObject("Explosion");
        health.Nhaydu = new GameObject("Nhaydu");
        return plane;
    }

    /// <summary>Loads a level scene and builds its level manager, in-level screen and spawner.</summary>
    private void StartRun(string scene)
    {
        SceneManager.LoadScene(scene);
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == scene, 10));

        var enemy = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        enemy.startHP = 10;
        enemy.gameObject.SetActive(false);
        turn = LevelWithTurn(enemy, 1);

        new GameObject("ZUIManager").AddComponent<ZUIManager>();
        ui = new GameObject("UIStatePlayInGame").AddComponent<UIStatePlayInGame>();
        ui.imgValueHearthBar = new GameObject("Hp").AddComponent<Image>();
        ui.imgValueHearthBarEffect = new GameObject("HpFx").AddComponent<Image>();
        ui.countDownUseSkill = new GameObject("SkillCd").AddComponent<Image>();
        ui.countDownUseDevice = new GameObject("DeviceCd").AddComponent<Image>();
        ui.device = new GameObject("Device");
        ui.Nhaydo = new GameObject("Nhaydo").transform;
        Set(ui, "btnSkill", new GameObject("BtnSkill").AddComponent<Button>());
        Set(ui, "btnDevice", new GameObject("BtnDevice").AddComponent<Button>());

        var prefabs = new List<GameObject>();
        foreach (AircraftKind kind in System.Enum.GetValues(typeof(AircraftKind))) prefabs.Add(PlanePrefab(kind));
        var spawnObject = new GameObject("SpawnPlayer");
        spawnObject.SetActive(false);
        spawn = spawnObject.AddComponent<SpawnPlayer>();
        spawn.pointSpawn = new[] { new GameObject("Point").transform };
        spawn.playerSpawn = prefabs.ToArray();
        spawnObject.SetActive(true);
        EngineLoop.Step();
        EngineLoop.Step();
    }

    [Fact]
    public void RunStartUsesBoostersOnceAndSpawnsTheSlotPlanesWithTheirStats()
    {
        Boot();
        var ammo = BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo);
        var fuel = BoostHandler.Instance.GetBoost(BoosterKind.BackUpFuel);
        ammo.AddBoostNumber(1);
        fuel.AddBoostNumber(1);
        Assert.True(BoostHandler.Instance.ChooseBoost(BoosterKind.RefinedAmmo));
        Assert.True(BoostHandler.Instance.ChooseBoost(BoosterKind.BackUpFuel));
        var kind = SlotHandler.Instance.GetSlot(0).aircraftHolding.Value;

        var slots = new List<int>();
        StartRun("Level1");
        spawn.OnSwitchPlayer += slots.Add;

        Assert.Equal(1, spawn.totalPlayerUser);
        var plane = spawn.listPlayerUser[0];
        Assert.True(plane.activeSelf);
        Assert.Equal(kind, plane.GetComponent<PlayerStats>().kind);
        // A fresh copy of the plane's stats gives its upgrade values before any booster.
        var stats = new GameObject("Stats").AddComponent<PlayerStats>();
        stats.kind = kind;
        int hit = stats.GetHittingDamage()[0];
        var shot = plane.GetComponent<PlayerShotManager>();
        int boosted = hit + (int)(hit * (ammo.value / 100f));
        // Both shot controllers get the ammo bonus once, not once per controller.
        Assert.All(shot.ubhShotCtrls, c => Assert.Equal(boosted, c.m_shotList[0].m_shotObj.m_bullet_damage));
        var health = plane.GetComponent<PlayerHealth>();
        Assert.Equal(stats.GetHp() + (int)(stats.GetHp() * (fuel.value / 100f)), health.maxHP);
        Assert.Equal(0, ammo.numberOfBoost);
        Assert.Equal(0, fuel.numberOfBoost);
        Assert.Equal(BoostInfo.BoostState.NotPrepare, ammo.state);
    }

    [Fact]
    public void PlaneTakesDamageDiesIntoTheNextSlotsPlaneAndIsRevivedWithItsSkill()
    {
        Boot();
        var second = (AircraftKind)1;
        SlotHandler.Instance.EquipAircraft(2, second);
        StartRun("Level1");
        var slots = new List<int>();
        spawn.OnSwitchPlayer += slots.Add;
        int dieEnd = 0;
        ui.playerDieEnd += () => dieEnd++;
        Assert.Equal(2, spawn.totalPlayerUser);

        var first = spawn.listPlayerUser[0].GetComponent<PlayerHealth>();
        Assert.True(EngineLoop.StepUntil(() => first.playerCanTakeDamage, 200));
        first.HitDamage(first.maxHP - 1);
        Assert.Equal(1, first.CurrentHP);
        Assert.True(first.gameObject.activeSelf);
        EngineLoop.StepUntil(() => first.playerCanTakeDamage, 100);
        first.HitDamage(5);

        // The spare plane comes from slot 2 (slot 1 is empty), and the device icon reads that slot.
        var next = spawn.listPlayerUser[1];
        Assert.False(first.gameObject.activeSelf);
        Assert.True(next.activeSelf);
        Assert.Equal(second, next.GetComponent<PlayerStats>().kind);
        Assert.Equal(new[] { 2 }, slots);
        EngineLoop.Step();

        // The extra life revives a plane; its skill still fires after the re-enable.
        spawn.DisableAirCraft();
        spawn.ActiveExtraAircraft();
        var revived = spawn.listPlayerUser.Find(p => p.activeSelf);
        Assert.Equal(spawn.listPlayerUser.IndexOf(revived) == 0 ? 0 : 2, slots[1]);
        EngineLoop.Step();
        int children = revived.transform.childCount;
        ui.useSkill();
        Assert.Equal(children + 1, revived.transform.childCount);

        var health = revived.GetComponent<PlayerHealth>();
        ui.refillCounter = 2;
        Assert.True(EngineLoop.StepUntil(() => health.playerCanTakeDamage, 200));
        health.HitDamage(health.CurrentHP);
        Assert.False(revived.activeSelf);
        Assert.Equal(1, dieEnd);
        Assert.Equal(LevelState.Defeat, LevelManager.Instance.State);
    }

    [Fact]
    public void FatalHitReportsTheDeathWithTheOneBasedLevelLikeTheLevelEvents()
    {
        Boot();
        StartRun("Level1");
        var health = spawn.listPlayerUser[0].GetComponent<PlayerHealth>();
        ui.refillCounter = 2;
        Assert.True(EngineLoop.StepUntil(() => health.playerCanTakeDamage, 200));
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            health.HitDamage(health.CurrentHP);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.Equal(0, CampainLevelManager.Instance.CurrentLevel);
        Assert.Matches(@"Analytics event PlayerDied \{Difficult=\w+, Level=1, Wave=", log.ToString());
    }

    /// <summary>The active bullets of the bullet pool.</summary>
    private static BulletCore[] FiredBullets()
    {
        return UbhSingletonMonoBehavior<UbhObjectPool>.instance.GetComponentsInChildren<BulletCore>();
    }

    [Fact]
    public void PlaneGunsFireWhenControlReturnsAndTheirBulletsHitWithTheAircraftDamage()
    {
        Boot();
        var kind = SlotHandler.Instance.GetSlot(0).aircraftHolding.Value;
        StartRun("Level1");
        var gun = spawn.listPlayerUser[0].GetComponent<PlayerShotManager>().ubhShotCtrls[0];
        Assert.False(gun.shooting);
        Assert.True(EngineLoop.StepUntil(() => FiredBullets().Length > 0, 300));
        Assert.True(gun.shooting);

        var stats = new GameObject("Stats").AddComponent<PlayerStats>();
        stats.kind = kind;
        int damage = stats.GetHittingDamage()[0];
        var enemy = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        enemy.startHP = 100000;
        enemy.Restart();
        var hitBox = new GameObject("HitBox");
        hitBox.transform.SetParent(enemy.transform);
        hitBox.AddComponent<EnemyHitDame>();
        hitBox.SendMessage("OnTriggerEnter2D", FiredBullets()[0].GetComponent<Collider2D>());
        Assert.Equal(100000 - damage, enemy.CurrentHP);

        // Guns switched off stop firing.
        spawn.listPlayerUser[0].GetComponent<PlayerShotManager>().StopShotControl();
        Assert.False(gun.shooting);
    }

    [Fact]
    public void PlaneAndEnemyCopiesOwnTheirShotsAndEditorValues()
    {
        Boot();
        StartRun("Level1");
        var prefab = spawn.playerSpawn[(int)spawn.listPlayerUser[0].GetComponent<PlayerStats>().kind].GetComponent<PlayerShotManager>();
        var plane = spawn.listPlayerUser[0].GetComponent<PlayerShotManager>();
        for (int i = 0; i < plane.ubhShotCtrls.Length; i++)
        {
            UbhBaseShot shot = plane.ubhShotCtrls[i].m_shotList[0].m_shotObj;
            UbhBaseShot prefabShot = prefab.ubhShotCtrls[i].m_shotList[0].m_shotObj;
            Assert.Same(plane, shot.GetComponentInParent<PlayerShotManager>());
            Assert.NotEqual(0, shot.m_bullet_damage);
            Assert.Equal(0, prefabShot.m_bullet_damage);
            // The bullet prefab lies outside the plane: the copy keeps it.
            Assert.Same(prefabShot.m_bulletPrefab, shot.m_bulletPrefab);
        }

        Assert.True(EngineLoop.StepUntil(() => turn.EnemyList.Count == 1, 300));
        Assert.NotSame(turn.enemyPrefab.GetComponent<EnemyBehavior>().powerEnemyEditor, ((EnemyBehavior)turn.EnemyList[0]).powerEnemyEditor);
    }

    [Fact]
    public void BulletLeavingTheCameraViewGoesBackToThePool()
    {
        Boot();
        StartRun("Level1");
        var view = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        view.transform.position = new Vector3(0, 5, -10);
        Assert.True(EngineLoop.StepUntil(() => FiredBullets().Length > 0, 300));
        var bullet = FiredBullets()[0].gameObject;

        Assert.True(EngineLoop.StepUntil(() => !bullet.activeSelf, 600));
        Assert.True(view.WorldToViewportPoint(bullet.transform.position).y > 1f);
        Assert.Same(UbhSingletonMonoBehavior<UbhObjectPool>.instance.transform, bullet.transform.parent);
    }
}
