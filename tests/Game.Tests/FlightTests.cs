/*
 * Tests that play the flight part of the game in real level scenes: boosters applied at run start,
 * plane damage, death and revive, power-up timing, gun fire and bullet damage, prefab copies,
 * bullet pooling, enemy event hooks, and two full levels started from the menu that end in victory
 * or defeat. PlanePrefab and EnemyPrefab build inactive prefabs like the ones the scenes hold.
 * StartRun, BuildLevel and SpawnHooked load a scene, add a level and call BuildRun, which adds the
 * in-level screen and a SpawnPlayer with one plane prefab per AircraftKind. The fields ui, spawn
 * and turn are set by these helpers, so one of them must run before a test reads them.
 */
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FlightTests : GameTest
{
    private UIStatePlayInGame ui;
    private SpawnPlayer spawn;
    /// <summary>
    /// Set by StartRun, BuildLevel or SpawnHooked; BuildLevel returns the boss turn separately.
    /// </summary>
    private SpawnByNumber turn;

    /// <summary>
    /// One shot of the given bullet at speed 20 with a 0.1 s delay after it; its damage keeps its
    /// default here, PlanePrefab leaves it that way and EnemyPrefab sets it.
    /// </summary>
    private static UbhShotCtrl ShotCtrl(Transform parent, GameObject bullet)
    {
        var ctrl = new GameObject("Gun").AddComponent<UbhShotCtrl>();
        ctrl.transform.SetParent(parent);
        var shot = ctrl.gameObject.AddComponent<UbhBaseShot>();
        shot.m_bulletPrefab = bullet;
        shot.m_bulletSpeed = 20f;
        ctrl.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = shot, m_afterDelay = 0.1f });
        return ctrl;
    }

    /// <summary>A plane prefab as the level scenes hold it: stats, guns, state, health and move.</summary>
    private static GameObject PlanePrefab(AircraftKind kind)
    {
        var plane = new GameObject("Plane" + kind);
        // Inactive, so the components added below do not run on the prefab; the spawner works from
        // copies of it.
        plane.SetActive(false);
        plane.AddComponent<PlayerController>();
        plane.AddComponent<PlayerStats>().kind = kind;
        // The body, tagged Player, holds the plane's collider and health.
        var body = new GameObject("Body") { tag = "Player" };
        body.transform.SetParent(plane.transform);
        // Inactive trigger tagged PlayerBullet, the template both guns fire.
        var bullet = new GameObject("Bullet") { tag = "PlayerBullet" };
        bullet.SetActive(false);
        bullet.AddComponent<BoxCollider2D>().isTrigger = true;
        bullet.AddComponent<BulletBehavior>();
        var shot = plane.AddComponent<PlayerShotManager>();
        // Two gun groups; GunPlayer starts with only the first, and the power-up test expects the
        // second to become active.
        shot.totalGunPlayer = new[] { new GameObject("Guns"), new GameObject("Skill") };
        foreach (GameObject guns in shot.totalGunPlayer) guns.transform.SetParent(plane.transform);
        // Two shot controllers under the first group, so the booster test can check that each gets
        // the ammo bonus once.
        shot.ubhShotCtrls = new[] { ShotCtrl(shot.totalGunPlayer[0].transform, bullet), ShotCtrl(shot.totalGunPlayer[0].transform, bullet) };
        shot.GunPlayer = new[] { shot.totalGunPlayer[0] };
        var state = plane.AddComponent<PlayerState>();
        state.shieldObj = new GameObject("Shield");
        state.skillEffect = new GameObject("SkillFx");
        state.winEffect = new GameObject("WinFx");
        plane.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>().isTrigger = true;
        var health = body.AddComponent<PlayerHealth>();
        health.playerTransform = plane.transform;
        health.explosionPrefab = new GameObject("Explosion");
        health.Nhaydu = new GameObject("Nhaydu");
        return plane;
    }

    /// <summary>Loads a level scene and builds its level manager (one plain enemy), in-level screen and spawner.</summary>
    private void StartRun(string scene)
    {
        SceneManager.LoadScene(scene);
        // The load completes on a later frame, so up to 10 frames are stepped until the scene is
        // active.
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == scene, 10));

        var enemy = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        enemy.startHP = 10;
        enemy.gameObject.SetActive(false);
        turn = LevelWithTurn(enemy, 1);
        BuildRun();
    }

    /// <summary>The level scene's in-level screen and spawner.</summary>
    private void BuildRun()
    {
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
        Set(ui, "prefabSkillEffect", new GameObject("SkillEffect"));
        ui.txtVictory = new GameObject("Victory");
        ui.txtDefeat = new GameObject("Defeat");

        var prefabs = new List<GameObject>();
        // One prefab per AircraftKind value in enum order; the copy test indexes playerSpawn with
        // (int)kind, which assumes the values start at 0 and run in sequence.
        foreach (AircraftKind kind in System.Enum.GetValues(typeof(AircraftKind))) prefabs.Add(PlanePrefab(kind));
        var spawnObject = new GameObject("SpawnPlayer");
        // The spawner stays inactive until its spawn point and prefabs are assigned; the two
        // frames after activation let it spawn the slot planes.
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
        // One of each booster is added and chosen before the run, which is expected to spend both.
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
        // The ammo percentage is added once and truncated: for example hit 20 with value 10 gives
        // 20 + (int)(20 × 0.10) = 22.
        int boosted = hit + (int)(hit * (ammo.value / 100f));
        // Both shot controllers get the ammo bonus once, not once per controller.
        Assert.All(shot.ubhShotCtrls, c => Assert.Equal(boosted, c.m_shotList[0].m_shotObj.m_bullet_damage));
        var health = plane.GetComponentInChildren<PlayerHealth>();
        // Max HP follows the same rule, with the fuel percentage applied to GetHp.
        Assert.Equal(stats.GetHp() + (int)(stats.GetHp() * (fuel.value / 100f)), health.maxHP);
        Assert.Equal(0, ammo.numberOfBoost);
        Assert.Equal(0, fuel.numberOfBoost);
        // Both boosters are spent, and the ammo booster's state returns to NotPrepare.
        Assert.Equal(BoostInfo.BoostState.NotPrepare, ammo.state);
    }

    [Fact]
    public void PlaneTakesDamageDiesIntoTheNextSlotsPlaneAndIsRevivedWithItsSkill()
    {
        Boot();
        var second = (AircraftKind)1;
        // Puts kind 1 in slot 2, which together with slot 0's plane gives two planes to spawn.
        SlotHandler.Instance.EquipAircraft(2, second);
        StartRun("Level1");
        var slots = new List<int>();
        spawn.OnSwitchPlayer += slots.Add;
        int dieEnd = 0;
        ui.playerDieEnd += () => dieEnd++;
        Assert.Equal(2, spawn.totalPlayerUser);

        var first = spawn.listPlayerUser[0].GetComponentInChildren<PlayerHealth>();
        // Waits until the plane can take damage before hitting it.
        Assert.True(EngineLoop.StepUntil(() => first.playerCanTakeDamage, 200));
        // Dealing maxHP - 1 leaves exactly 1 HP, so the later hit of 5 is fatal.
        first.HitDamage(first.maxHP - 1);
        Assert.Equal(1, first.CurrentHP);
        Assert.True(first.gameObject.activeInHierarchy);
        // Waits for playerCanTakeDamage again before the fatal hit.
        EngineLoop.StepUntil(() => first.playerCanTakeDamage, 100);
        first.HitDamage(5);

        // The spare plane comes from slot 2 (slot 1 is empty), and the device icon reads that slot.
        var next = spawn.listPlayerUser[1];
        Assert.False(first.gameObject.activeInHierarchy);
        Assert.True(next.activeSelf);
        Assert.Equal(second, next.GetComponent<PlayerStats>().kind);
        Assert.Equal(new[] { 2 }, slots);
        EngineLoop.Step();

        // The extra life revives a plane; its skill still fires after the re-enable.
        spawn.DisableAirCraft();
        spawn.ActiveExtraAircraft();
        var revived = spawn.listPlayerUser.Find(p => p.activeSelf);
        // ActiveExtraAircraft may revive either plane; OnSwitchPlayer must then report slot 0 for
        // the first plane or slot 2 for the second.
        Assert.Equal(spawn.listPlayerUser.IndexOf(revived) == 0 ? 0 : 2, slots[1]);
        EngineLoop.Step();
        int children = revived.transform.childCount;
        ui.useSkill();
        // Using the skill adds one child to the revived plane, so the skill effect is still
        // created after the re-enable.
        Assert.Equal(children + 1, revived.transform.childCount);

        var health = revived.GetComponentInChildren<PlayerHealth>();
        // With refillCounter at 2 the test expects this death to end the run: the plane goes
        // inactive, playerDieEnd fires once and the level is a defeat.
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
        var health = spawn.listPlayerUser[0].GetComponentInChildren<PlayerHealth>();
        ui.refillCounter = 2;
        Assert.True(EngineLoop.StepUntil(() => health.playerCanTakeDamage, 200));
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        // Console output is captured while the fatal hit runs, and restored in finally so later
        // output goes back to the real console.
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
        // CurrentLevel is 0 while the logged PlayerDied event must carry Level=1.
        Assert.Matches(@"Analytics event PlayerDied \{Difficult=\w+, Level=1, Wave=", log.ToString());
    }

    [Fact]
    public void ShieldOrMagnetPickedUpAgainLastsItsFullTimeFromTheSecondPickup()
    {
        Boot();
        StartRun("Level1");
        var plane = spawn.listPlayerUser[0];
        var state = plane.GetComponent<PlayerState>();
        state.box = plane.AddComponent<CircleCollider2D>();
        var health = plane.GetComponentInChildren<PlayerHealth>();
        Assert.True(EngineLoop.StepUntil(() => health.playerCanTakeDamage, 200));

        float start = Time.time;
        state.SetShieldActive(2f);
        state.SetMagnetActive(2f);
        Assert.True(EngineLoop.StepUntil(() => Time.time >= start + 1f, 200));
        // The second pickup at 1 s restarts both timers for 2 s, so at 2.5 s, past the first
        // pickup's end at 2 s, the shield is still on and the magnet radius still 10; both end
        // later, and the radius drops back to 2.
        state.SetShieldActive(2f);
        state.SetMagnetActive(2f);
        Assert.True(EngineLoop.StepUntil(() => Time.time >= start + 2.5f, 200));
        Assert.False(health.playerCanTakeDamage);
        Assert.True(state.shieldObj.activeSelf);
        Assert.Equal(10f, state.box.radius);
        Assert.True(EngineLoop.StepUntil(() => health.playerCanTakeDamage, 200));
        Assert.Equal(2f, state.box.radius);

        // A power-up cut short by the plane's disable switches to its guns again after the re-enable.
        var shot = plane.GetComponent<PlayerShotManager>();
        shot.GetPowerUp();
        plane.SetActive(false);
        plane.SetActive(true);
        shot.GetPowerUp();
        Assert.True(shot.totalGunPlayer[1].activeSelf);
    }

    /// <summary>The active bullets of the bullet pool.</summary>
    private static BulletCore[] FiredBullets()
    {
        // GetComponentsInChildren skips inactive objects by default, so only the bullets in flight
        // are returned.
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
        // The gun is not shooting at spawn and starts once bullets appear, within 300 frames.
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
        // A bullet's collider is sent to a separate enemy's hit box as a trigger; its HP must drop
        // by exactly the aircraft's first hitting damage.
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
        // The plane's prefab is found by indexing playerSpawn with the plane's kind.
        var prefab = spawn.playerSpawn[(int)spawn.listPlayerUser[0].GetComponent<PlayerStats>().kind].GetComponent<PlayerShotManager>();
        var plane = spawn.listPlayerUser[0].GetComponent<PlayerShotManager>();
        for (int i = 0; i < plane.ubhShotCtrls.Length; i++)
        {
            UbhBaseShot shot = plane.ubhShotCtrls[i].m_shotList[0].m_shotObj;
            UbhBaseShot prefabShot = prefab.ubhShotCtrls[i].m_shotList[0].m_shotObj;
            Assert.Same(plane, shot.GetComponentInParent<PlayerShotManager>());
            Assert.NotEqual(0, shot.m_bullet_damage);
            // The copies get their damage from the plane's stats, while the prefab's shots stay at
            // 0.
            Assert.Equal(0, prefabShot.m_bullet_damage);
            // The bullet prefab lies outside the plane: the copy keeps it.
            Assert.Same(prefabShot.m_bulletPrefab, shot.m_bulletPrefab);
        }

        Assert.True(EngineLoop.StepUntil(() => turn.EnemyList.Count == 1, 300));
        // Each spawned enemy must own its powerEnemyEditor and not share the prefab's.
        Assert.NotSame(turn.enemyPrefab.GetComponent<EnemyBehavior>().powerEnemyEditor, ((EnemyBehavior)turn.EnemyList[0]).powerEnemyEditor);
    }

    [Fact]
    public void BulletLeavingTheCameraViewGoesBackToThePool()
    {
        Boot();
        StartRun("Level1");
        var view = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        // The main camera sits at y 5, and the bullets fly out the top of its view.
        view.transform.position = new Vector3(0, 5, -10);
        Assert.True(EngineLoop.StepUntil(() => FiredBullets().Length > 0, 300));
        var bullet = FiredBullets()[0].gameObject;

        Assert.True(EngineLoop.StepUntil(() => !bullet.activeSelf, 600));
        // Within 600 frames the bullet goes inactive past the top of the view (viewport y above 1)
        // and sits under the pool again.
        Assert.True(view.WorldToViewportPoint(bullet.transform.position).y > 1f);
        Assert.Same(UbhSingletonMonoBehavior<UbhObjectPool>.instance.transform, bullet.transform.parent);
    }

    /// <summary>In the menu, the first level's button and the play popup as ItemChapterWrap and the Menu scene
    /// wire them; Play takes the level's energy and loads its scene.</summary>
    private static void PlayFirstLevelFromTheMenu()
    {
        SceneManager.LoadScene("Menu");
        EngineLoop.Step();
        var zui = new GameObject("ZUIManager").AddComponent<ZUIManager>();
        var loading = new GameObject("LoadingManager").AddComponent<LoadingManager>();
        loading.rootLoading = new GameObject("Root");
        loading.sliderLoading = new GameObject("Slider").AddComponent<Slider>();
        loading.txtProgressLoading = new GameObject("Progress").AddComponent<TextMeshProUGUI>();
        var popupObject = new GameObject("UIRoot_SelectModeGameManager");
        popupObject.SetActive(false);
        var popup = popupObject.AddComponent<UISelectModeGameManager>();
        popup.difficultyLevelManager = popupObject.AddComponent<DifficultyLevelManager>();
        popup.txtNameLevel = new GameObject("Title").AddComponent<TextMeshProUGUI>();
        popup.txtEnergyNeedToPlay = new GameObject("Energy").AddComponent<TextMeshProUGUI>();
        popup.txtBtnPlayGame = new GameObject("PlayText").AddComponent<TextMeshProUGUI>();
        popup.btnPlayGame = new GameObject("Play").AddComponent<Button>();
        // The popup is built inactive, and ZUIManager finds it by its object name.
        zui.AllPopups = new Popup[] { popup };

        int energy = GameUnitWrapper.Instance.Energy;
        CampainLevelManager.Instance.OpenLevel(0, 0);
        ZUIManager.Instance.OpenPopup("UIRoot_SelectModeGameManager");
        popup.btnPlayGame.onClick.Invoke();
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == "Level1", 600));
        // OpenLevel(0, 0) picks the first level; Play spends the Easy energy of sheet row 1 and
        // loads Level1 within 600 frames.
        Assert.Equal(energy - EnergyInfoSheet.Get(1).numberUse_Easy, GameUnitWrapper.Instance.Energy);
    }

    /// <summary>An enemy prefab as the level scenes hold it: path mover, body, a trigger hit box and a gun
    /// firing down, its sheet row named by IDEnemyChapter.</summary>
    private static T EnemyPrefab<T>(int bulletDamage) where T : EnemyBehavior
    {
        var prefab = new GameObject(typeof(T).Name);
        prefab.SetActive(false);
        prefab.AddComponent<SgkSplineMove>().speed = 10f;
        prefab.AddComponent<Rigidbody2D>();
        var enemy = prefab.AddComponent<T>();
        // The type name is the sheet row key, the same name the tests pass to
        // EnemyInfoWrapper.GetEnemyHP.
        enemy.powerEnemyEditor.IDEnemyChapter = typeof(T).Name;
        var hitBox = new GameObject("HitBox") { tag = "Enemy" };
        hitBox.transform.SetParent(prefab.transform);
        hitBox.AddComponent<BoxCollider2D>().isTrigger = true;
        hitBox.AddComponent<EnemyHitDame>();
        var bullet = new GameObject("EnemyBullet") { tag = "EnemyBullet" };
        bullet.SetActive(false);
        bullet.AddComponent<BoxCollider2D>().isTrigger = true;
        bullet.AddComponent<BulletCore>();
        var gun = ShotCtrl(prefab.transform, bullet);
        gun.m_startOnAwake = false;
        // The gun is turned 180° about z so it fires down at the plane, and it waits for an action
        // to start it instead of firing on Awake.
        gun.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
        gun.m_shotList[0].m_shotObj.m_bullet_damage = bulletDamage;
        return enemy;
    }

    /// <summary>A level as its scene holds it: the main camera over the spawned plane, a wave of two EnemyEx
    /// walking down into the view and firing, then a wave with a BossShip doing the same; then the in-level screen and spawner.</summary>
    private SpawnByNumber BuildLevel(int enemyBulletDamage)
    {
        var view = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        view.transform.position = new Vector3(0, 11, -10);
        view.orthographicSize = 8f;
        view.aspect = 0.5f;
        var path = new GameObject("Path").AddComponent<SWS.PathManager>();
        // The path runs from (2, 20) down to (2, 15), so the enemies stop in a column at x 2,
        // which Drag(270) later puts the plane under.
        path.waypoints = new[] { new Vector3(2, 20, 0), new Vector3(2, 15, 0) }.Select(p =>
        {
            var point = new GameObject("Waypoint").transform;
            point.SetParent(path.transform);
            point.position = p;
            return point;
        }).ToArray();

        var enemy = EnemyPrefab<EnemyEx>(enemyBulletDamage);
        enemy.ubhShotCtrl = enemy.GetComponentInChildren<UbhShotCtrl>(true);
        turn = LevelWithTurn(enemy, 2);
        turn.transform.position = path.waypoints[0].position;
        turn.timeBetween = 1f;
        // Two enemies spawned 1 s apart at the path start; each walks the path and then fires.
        turn.enemyActions.Add(new TurnManager.EnemyMember { name = "PoolPathAndMove", reference = path });
        turn.enemyActions.Add(new TurnManager.EnemyMember { name = "ShotBullet" });

        var boss = EnemyPrefab<BossShip>(enemyBulletDamage);
        boss.ubh_ShotCtrl = new[] { boss.GetComponentInChildren<UbhShotCtrl>(true) };
        var bossSequence = new GameObject("BossSequence").AddComponent<SequenceWave>();
        // The boss gets its own sequence, wave and turn under the level manager, after the first
        // wave.
        bossSequence.transform.SetParent(turn.GetComponentInParent<LevelManager>().transform);
        var bossWave = new GameObject("BossWave").AddComponent<WaveManager>();
        bossWave.transform.SetParent(bossSequence.transform);
        var bossTurn = new GameObject("BossTurn").AddComponent<SpawnByNumber>();
        bossTurn.transform.SetParent(bossWave.transform);
        bossTurn.enemyPrefab = boss;
        bossTurn.transform.position = path.waypoints[0].position;
        bossTurn.enemyActions.Add(new TurnManager.EnemyMember { name = "PoolPathAndMove", reference = path });
        bossTurn.enemyActions.Add(new TurnManager.EnemyMember { name = "ShotBulletbyId", values = { "1", "0" } });
        // BuildRun comes last, so the screen and spawner are created after the level's waves.
        BuildRun();
        return bossTurn;
    }

    /// <summary>Level 1 with a turn spawning the level's prefab out of the plane's line of fire, the designer
    /// having hooked one of its events to an action; returns the spawned enemy.</summary>
    private T SpawnHooked<T>(System.Func<T> prefab, string eventName, string value, TurnManager.EnemyMember action) where T : EnemyBehavior
    {
        Boot();
        SceneManager.LoadScene("Level1");
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == "Level1", 10));
        turn = LevelWithTurn(prefab(), 1);
        // Placed at (100, 100), so only the test's own HP assignments change the enemy's health.
        turn.transform.position = new Vector3(100, 100, 0);
        // Hooks the named enemy event, with its value, to the given action on the turn.
        turn.enemyEvents.Add(new TurnManager.EnemyEventHook { name = eventName, value = value, actions = { action } });
        BuildRun();
        Assert.True(EngineLoop.StepUntil(() => turn.EnemyList.Count == 1, 300));
        return (T)turn.EnemyList[0];
    }

    [Fact]
    public void BossWhoseTurnHooksItsZeroHpToItsSecondGunRefillsFromItsSecondLifeThenDies()
    {
        System.Func<BossMultiHealth> prefab = () =>
        {
            var boss = EnemyPrefab<BossMultiHealth>(0);
            boss.gun1 = new GameObject("Gun1");
            boss.gun1.transform.SetParent(boss.transform);
            // The boss is built with gun1 under it, which the ActiveGun2 hook is expected to
            // switch off.
            return boss;
        };
        var boss = SpawnHooked(prefab, "CheckHetHp", null, new TurnManager.EnemyMember { name = "ActiveGun2" });
        Assert.Equal(EnemyInfoWrapper.GetEnemyHP("BossMultiHealth", 1, 0), boss.CurrentHP);
        Assert.True(boss.gun1.activeSelf);

        boss.CurrentHP = 0;
        // The first zero refills HP from life 1 of the sheet and hides gun1 while the boss stays
        // Started; the second zero kills it.
        Assert.Equal(EnemyInfoWrapper.GetEnemyHP("BossMultiHealth", 1, 1), boss.CurrentHP);
        Assert.False(boss.gun1.activeSelf);
        Assert.Equal(EnemyState.Started, boss.State);
        boss.CurrentHP = 0;
        Assert.Equal(EnemyState.Killed, boss.State);
    }

    [Fact]
    public void EnemyWhoseTurnHooksAnHpRatioFiresItsActionOnceAtThatRatioAndAgainOnARerun()
    {
        var drop = new TurnManager.EnemyMember { name = "DropItem", values = { "1" } };
        var enemy = SpawnHooked(() =>
        {
            // Created inside the factory, which runs after the scene load, so LoadScene does not
            // destroy the item.
            drop.reference = new GameObject("HalfHpItem");
            return EnemyPrefab<EnemyEx>(0);
        }, "checkHPEnemy", "0.5", drop);
        // Counts clones named "HalfHpItem(Clone)", the name Unity gives an Instantiate copy.
        System.Func<int> drops = () => Object.FindObjectsOfType<Transform>().Count(t => t.name == "HalfHpItem(Clone)");

        enemy.CurrentHP = enemy.startHP / 2 + 1;
        Assert.Equal(0, drops());
        enemy.CurrentHP = enemy.startHP / 2;
        Assert.Equal(1, drops());
        enemy.CurrentHP = enemy.startHP / 4;
        // With ratio 0.5 the drop fires when HP reaches exactly startHP / 2, not at one above it,
        // and not again at a quarter.
        Assert.Equal(1, drops());

        enemy.CurrentHP = 0;
        Assert.True(EngineLoop.StepUntil(() => turn.IsEnd, 10));
        turn.StartTurn();
        // After the kill ends the turn, StartTurn brings back the same enemy object, and crossing
        // the ratio again drops a second item.
        Assert.True(EngineLoop.StepUntil(() => enemy.State == EnemyState.Started, 300));
        enemy.CurrentHP = enemy.startHP / 2;
        enemy.CurrentHP = enemy.startHP / 4;
        Assert.Equal(2, drops());
    }

    /// <summary>A finger drags across the screen by the given number of pixels.</summary>
    private static void Drag(float dx)
    {
        Input.SetTouch(new Vector2(540, 960), TouchPhase.Began);
        EngineLoop.Step();
        Input.SetTouch(new Vector2(540 + dx, 960), TouchPhase.Moved);
        EngineLoop.Step();
        Input.SetTouch(new Vector2(540 + dx, 960), TouchPhase.Ended);
        // Began, Moved and Ended each take one frame, starting at (540, 960) and moving dx pixels
        // horizontally.
        EngineLoop.Step();
    }

    [Fact]
    public void LevelPlayedFromTheMenuIsWonByThePlaneDraggedUnderItsWavesAndBoss()
    {
        Boot();
        var kind = SlotHandler.Instance.GetSlot(0).aircraftHolding.Value;
        PlayFirstLevelFromTheMenu();
        var bossTurn = BuildLevel(0);
        var level = LevelManager.Instance;
        var plane = spawn.listPlayerUser[0];
        // The plane cannot move at first; the test waits until LockMove clears.
        Assert.True(EngineLoop.StepUntil(() => !plane.GetComponent<PlayerController>().LockMove, 300));

        // The enemies walk their path and fire as their turn tells them; they have their sheet HP.
        Assert.True(EngineLoop.StepUntil(() => turn.EnemyList.Count == 2, 300));
        var first = (EnemyEx)turn.EnemyList[0];
        Assert.Equal(EnemyInfoWrapper.GetEnemyHP("EnemyEx", 1, 0), first.CurrentHP);
        Assert.True(first.ubhShotCtrl.shooting);
        Assert.True(EngineLoop.StepUntil(() => first.transform.position == new Vector3(2, 15, 0), 300));

        // The guns fire with the aircraft's damage, but miss until a drag brings the plane under them.
        var stats = new GameObject("Stats").AddComponent<PlayerStats>();
        stats.kind = kind;
        int damage = stats.GetHittingDamage()[0];
        Assert.Contains(FiredBullets(), b => b.CompareTag("PlayerBullet") && b.power == damage);
        Assert.Contains(FiredBullets(), b => b.CompareTag("EnemyBullet"));
        // Both sides are firing, yet the first enemy keeps its full sheet HP until the plane
        // moves.
        Assert.Equal(EnemyInfoWrapper.GetEnemyHP("EnemyEx", 1, 0), first.CurrentHP);
        Assert.Equal(0f, plane.transform.position.x);
        Drag(270);
        // A 270 pixel drag takes the plane from x 0 to x 2, under the enemies' column.
        Assert.Equal(2f, plane.transform.position.x);

        // The bullets kill the wave, then the boss with its sheet HP; every wave cleared is a victory.
        Assert.True(EngineLoop.StepUntil(() => turn.IsEnd, 2000));
        Assert.All(turn.EnemyList, e => Assert.Equal(EnemyState.Killed, e.State));
        Assert.True(EngineLoop.StepUntil(() => bossTurn.EnemyList.Count == 1, 300));
        var boss = bossTurn.EnemyList[0];
        Assert.Equal(EnemyInfoWrapper.GetEnemyHP("BossShip", 1, 0), boss.CurrentHP);
        Assert.True(EngineLoop.StepUntil(() => level.State != LevelState.Playing, 20000));
        // The first turn ends with every enemy killed, the boss spawns with its sheet HP, and the
        // level must end as a victory.
        Assert.Equal(LevelState.Victory, level.State);
        Assert.Equal(EnemyState.Killed, boss.State);

        // The end screen follows, and the level is recorded as passed.
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == "EndGame", 600));
        Assert.True(EndGame.win);
        // The EndGame scene loads with win set, and the first normal level is saved as Passed.
        Assert.Equal(LevelStateData.Passed, CampainLevelManager.Instance.totalNormalLevel[0].state);
    }

    [Fact]
    public void LevelPlayedFromTheMenuIsLostWhenTheEnemyBulletsKillThePlane()
    {
        Boot();
        PlayFirstLevelFromTheMenu();
        // Each enemy bullet deals 100000 damage, so one hit is fatal, and with refillCounter at 2
        // no revive is expected.
        BuildLevel(100000);
        ui.refillCounter = 2;
        var plane = spawn.listPlayerUser[0];
        Assert.True(EngineLoop.StepUntil(() => !plane.GetComponent<PlayerController>().LockMove, 300));
        // The drag puts the plane under the enemies' fire.
        Drag(270);

        Assert.True(EngineLoop.StepUntil(() => LevelManager.Instance.State != LevelState.Playing, 5000));
        Assert.Equal(LevelState.Defeat, LevelManager.Instance.State);
        Assert.False(plane.activeSelf);
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == "EndGame", 600));
        Assert.False(EndGame.win);
        // After the defeat the level stays Unlocked and is not marked Passed.
        Assert.Equal(LevelStateData.Unlocked, CampainLevelManager.Instance.totalNormalLevel[0].state);
    }
}
