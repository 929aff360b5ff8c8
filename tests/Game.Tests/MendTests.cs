using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Xunit;

/// <summary>
/// Faults mended in flight, the wingmen, the run screen and the boss event, each driven through the
/// code that runs it in the game.
/// </summary>
public class MendTests : GameTest
{
    /// <summary>
    /// The in-level screen that Play creates; tests that call Play read and write its timers,
    /// counters and power-up state through this field.
    /// </summary>
    private UIStatePlayInGame ui;

    /// <summary>
    /// The object is deactivated before AddComponent, so Unity defers the component's Awake and
    /// OnEnable until the caller has set its fields and activates the object.
    /// </summary>
    private static T Inactive<T>(string name) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    /// <summary>Loads a play scene with a level manager (one enemy turn) and the in-level screen.</summary>
    private void Play(string scene)
    {
        SceneManager.LoadScene(scene);
        // StepUntil returns whether the active scene took the requested name within its limit;
        // asserting it fails the test early when the load does not finish.
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == scene, 10));
        // The enemy stays inactive and starts with 10 HP; it only feeds the level's single turn
        // and is never hit here.
        var enemy = Inactive<EnemyBehavior>("Enemy");
        enemy.startHP = 10;
        var turn = LevelWithTurn(enemy, 1);

        new GameObject("ZUIManager").AddComponent<ZUIManager>();
        ui = new GameObject("UIStatePlayInGame").AddComponent<UIStatePlayInGame>();
        ui.imgValueHearthBar = new GameObject("Hp").AddComponent<Image>();
        ui.imgValueHearthBarEffect = new GameObject("HpFx").AddComponent<Image>();
        // One frame lets the new objects' Start methods run with the health bar images already
        // assigned.
        EngineLoop.Step();
    }

    /// <summary>An enemy with a hit box tagged "Enemy"; returns the hit box's collider.</summary>
    private static Collider2D HitBox(string id, long hp, out EnemyBehavior enemy)
    {
        // Restart is called after startHP is set, so CurrentHP begins at hp; the HP assertions in
        // later tests subtract from that value.
        enemy = new GameObject(id).AddComponent<EnemyBehavior>();
        enemy.id = id;
        enemy.startHP = hp;
        enemy.Restart();
        // Hitters reach the enemy through this child: it is tagged "Enemy", carries EnemyHitDame
        // and the returned collider, and its parent carries the EnemyBehavior.
        var box = new GameObject("HitBox");
        box.tag = "Enemy";
        box.transform.SetParent(enemy.transform);
        box.AddComponent<EnemyHitDame>();
        return box.AddComponent<BoxCollider2D>();
    }

    [Fact]
    public void DeviceAndWingmanUpgradesCountInProtectAndBombardingScenes()
    {
        Boot();
        var device = DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Missile);
        // Two upgrades are made once, before the loop, so the level-2 check has to hold in both
        // scenes after each scene load.
        device.Upgrade();
        device.Upgrade();
        var wingman = WingmanHandler.Instance.GetWingmanInfo(WingmanKind.F4UCorsair);
        wingman.Upgrade();
        wingman.Upgrade();
        float bonus = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
        int hit = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(WingmanKind.F4UCorsair, wingman.GetLevel());

        foreach (string scene in new[] { "Protect", "Bombarding" })
        {
            Play(scene);
            var stats = Inactive<DeviceStats>("Device");
            stats.deviceKind = DeviceKind.Missile;
            stats.gameObject.SetActive(true);
            Assert.Equal(2, stats.GetLevel());
            // The screen's device button timer must equal the level-2 missile cooldown, so
            // DeviceStats read the upgraded level in this scene.
            Assert.Equal(DeviceUpgradeInfoWrapper.GetUpgradeInfo(DeviceKind.Missile, 2).coolDown, ui.timeRemainButtonDevice);

            var shot = Inactive<WingmanShotControl>("Wingman");
            Set(shot, "wingmanKind", WingmanKind.F4UCorsair);
            var gun = new GameObject("Gun").AddComponent<UbhShotCtrl>();
            // The gun has a single shot entry whose shot component sits on the gun's own object,
            // so index 0 is the only damage value to check.
            gun.m_shotList.Add(new UbhShotCtrl.ShotInfo { m_shotObj = gun.gameObject.AddComponent<UbhBaseShot>() });
            shot.ubhShotCtrls = new[] { gun };
            shot.gameObject.SetActive(true);
            EngineLoop.Step();
            // A non-zero base damage keeps the equality below from passing as 0 equals 0.
            Assert.NotEqual(0, hit);
            // Damage is the per-hit upgrade plus the pilot-rank bonus truncated by the int cast;
            // with hit 10 and bonus 0.25 that gives 10 + (int)2.5 = 12.
            Assert.Equal(hit + (int)(hit * bonus), gun.m_shotList[0].m_shotObj.m_bullet_damage);
        }
    }

    [Fact]
    public void BellsOfABombardingRunAreCreditedWhenItsLastBaseFallsAfterTheVictory()
    {
        Boot();
        Play("Bombarding");
        Set(ui, "prefabSkillEffect", new GameObject("SkillEffect"));
        var bases = new GameObject("Bases").AddComponent<BombardingController>();
        EngineLoop.Step();
        // totalBase is set after the Step, so it replaces whatever the controller's Start set, and
        // one DestroyOneBase removes the last base.
        Set(bases, "totalBase", 1);
        var stats = PersistentSingleton<GameStatistic>.Instance;
        stats.isOpenEventNoel = true;
        // With the Noel event open and 5 rings held, the run is expected to credit exactly 5
        // bells.
        stats.ring = 5;
        int bells = XmasEventManager.Instance.NumberOfBell;

        // Victory is set before the last base falls, which is the order this test covers.
        LevelManager.Instance.State = LevelState.Victory;
        bases.DestroyOneBase();
        float start = Time.time;
        // Six seconds of game time are stepped without asserting the wait; only the bell count is
        // checked afterwards.
        EngineLoop.StepUntil(() => Time.time > start + 6f);
        Assert.Equal(bells + 5, XmasEventManager.Instance.NumberOfBell);
    }

    [Fact]
    public void WingmanPowerUpAndXF85LaserStartAfreshWhenTheWingmanIsEnabledAgain()
    {
        Boot();
        Play("Level1");
        var powerUp = Inactive<WingmanGetPowerUp>("Wingman");
        powerUp.GunNormal = new[] { new GameObject("Normal") };
        powerUp.GunPowerUp = new[] { new GameObject("PowerUp") };
        powerUp.gameObject.SetActive(true);
        ui.getPowerUp();
        Assert.True(powerUp.GunPowerUp[0].activeSelf);
        // The plane is lost mid power-up; the wingman comes back with the next plane.
        powerUp.gameObject.SetActive(false);
        powerUp.gameObject.SetActive(true);
        // Re-enabling the wingman turns the power-up gun off again, and a later getPowerUp turns
        // it back on.
        Assert.False(powerUp.GunPowerUp[0].activeSelf);
        ui.getPowerUp();
        Assert.True(powerUp.GunPowerUp[0].activeSelf);

        var laser = Inactive<GunWingmanXF85>("XF85");
        laser.Gun = new GameObject("Beam");
        laser.laser = new GameObject("Laser").AddComponent<ReflectiveLaser>();
        laser.gameObject.SetActive(true);
        Assert.NotEqual(0, laser.takeDameEnemy);
        // One million HP keeps the enemy alive through both hits, so each hit appears as exactly
        // takeDameEnemy of lost HP.
        var box = HitBox("Enemy", 1000000, out EnemyBehavior enemy);
        laser.Onhit(new LaserHitInfo { collider = box });
        Assert.Equal(1000000 - laser.takeDameEnemy, enemy.CurrentHP);
        // Disabled within the hit interval, the laser hits again at once after it is enabled.
        laser.gameObject.SetActive(false);
        laser.gameObject.SetActive(true);
        laser.Onhit(new LaserHitInfo { collider = box });
        // After two hits with damage d, HP is 1,000,000 − 2d; the second hit lands at once even
        // though the laser was toggled within its hit interval.
        Assert.Equal(1000000 - 2 * laser.takeDameEnemy, enemy.CurrentHP);
    }

    [Fact]
    public void PickupTimerStartedAgainKeepsTheItemUntilTheNewTimerEnds()
    {
        Boot();
        Play("Level1");
        var item = new GameObject("Magnet").AddComponent<Image>();
        ui.typeItem = new[] { item.transform };
        ui.timeActionItems = new[] { new UIStatePlayInGame.TimeActionItem { imgTypeItem = new GameObject("Timer").AddComponent<Image>() } };

        float start = Time.time;
        // The first timer would end at start + 2; it is restarted at start + 1 for another 2
        // seconds, so the item has to last until start + 3.
        ui.TimeActiveItem(2f, 0);
        Assert.True(EngineLoop.StepUntil(() => Time.time >= start + 1f, 200));
        ui.TimeActiveItem(2f, 0);
        Assert.True(EngineLoop.StepUntil(() => Time.time >= start + 2.5f, 200));
        // At start + 2.5 the first timer has run out, yet the item must still be shown.
        Assert.True(item.gameObject.activeSelf);
        Assert.True(EngineLoop.StepUntil(() => !item.gameObject.activeSelf, 200));
        Assert.True(Time.time >= start + 3f);
    }

    [Fact]
    public void ExtraLifeGemButtonsComeBackOnceThePlayerHasTheGems()
    {
        Boot();
        Play("Level1");
        var extra = new GameObject("UIShowExtraLife").AddComponent<ExtraAircraftController>();
        var withVideo = new GameObject("GemWithVideo").AddComponent<Button>();
        var gemOnly = new GameObject("GemOnly").AddComponent<Button>();
        Set(extra, "btnFree", new GameObject("Free").AddComponent<Button>());
        Set(extra, "btnWatchVideo", new GameObject("Video").AddComponent<Button>());
        Set(extra, "btnUseGemWithVideo", withVideo);
        Set(extra, "btnUseGemOnly", gemOnly);
        Set(extra, "txtStateOfButton", new GameObject("State").AddComponent<TextMeshProUGUI>());
        // The player starts with no gems, so the first two InitExtra calls see an empty balance.
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);

        extra.InitExtra();
        Assert.False(withVideo.interactable);
        ui.refillCounter = 1;
        extra.InitExtra();
        // With refillCounter at 1 and no gems, the gem-only button is disabled; each button is
        // checked again after 30 gems are added.
        Assert.False(gemOnly.interactable);

        GameUnitWrapper.Instance.AddGem(30);
        extra.InitExtra();
        Assert.True(gemOnly.interactable);
        ui.refillCounter = 0;
        extra.InitExtra();
        Assert.True(withVideo.interactable);
    }

    [Fact]
    public void RocketTakesItsOwnHpAndLaterHitsKeepTheirPower()
    {
        Boot();
        var skill = new GameObject("SkillF86").AddComponent<BulletSkillF86TakeDame>();
        var coil = new GameObject("Coil").AddComponent<TakeDameDeviceCoilOverload>();
        skill.power = 50;
        coil.power = 70;
        // Each hitter is paired with the power it was given, 50 and 70, and both are checked
        // against a fresh rocket and a fresh enemy.
        foreach (var (hitter, power) in new (Component, long)[] { (skill, 50), (coil, 70) })
        {
            var rocketBox = HitBox("Rocket", 30, out EnemyBehavior rocket);
            var enemyBox = HitBox("Enemy", 1000, out EnemyBehavior enemy);
            // SendMessage calls OnTriggerEnter2D by name, so the handler runs without a physics
            // contact.
            hitter.SendMessage("OnTriggerEnter2D", rocketBox);
            // A 30 HP rocket struck with 50 or 70 power ends at exactly 0 HP and in the Killed
            // state.
            Assert.Equal(0, rocket.CurrentHP);
            Assert.Equal(EnemyState.Killed, rocket.State);
            hitter.SendMessage("OnTriggerEnter2D", enemyBox);
            // The later hit loses nothing: the enemy drops from 1000 to 950 or 930.
            Assert.Equal(1000 - power, enemy.CurrentHP);
        }
    }

    [Fact]
    public void SecondBossFightSkipsTheIntroFlyIn()
    {
        Boot();
        CombatEventManager.Instance.CombatEventBoss.isFistTimeFighting = false;
        var cameraObject = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cameraObject.orthographicSize = 16;
        var cam = Inactive<CameraBossEventACtrl>("CameraBossEvent");
        // Kept disabled so its Start, which waits for the spawned planes, stays out; that Start
        // ends with this StartFight.
        cam.enabled = false;
        cam.levelManagerObject = new GameObject("Level");
        cam.cameraObject = cameraObject;
        cam.bossObject = new GameObject("Boss").transform;
        cam.playerObject = new GameObject("Plane").transform;
        cam.wingmanObject = new GameObject("Wingman").transform;
        cam.gameObject.SetActive(true);

        float start = Time.time;
        cam.StartFight();
        Assert.True(EngineLoop.StepUntil(() => Time.time >= start + 1.6f, 200));
        // The camera goes from orthographic size 16 to 32 within 1.6 seconds.
        Assert.Equal(32f, cameraObject.orthographicSize);
        Assert.True(cameraObject.transform.position.y < -30f);
        // The player is expected at the origin with unit scale, so StartFight positions the plane
        // directly.
        Assert.Equal(Vector3.zero, cam.playerObject.position);
        Assert.Equal(Vector3.one, cam.playerObject.localScale);
    }

    [Fact]
    public void EndFightWritesEachPartsHpBackIntoTheBossState()
    {
        Boot();
        var parts = new EnemyShape[2];
        int[] ids = { 2, 5 };
        for (int i = 0; i < 2; i++)
        {
            parts[i] = new GameObject("Part" + ids[i]).AddComponent<EnemyShape>();
            parts[i].IDEnemy = ids[i];
            parts[i].Restart();
        }
        EngineLoop.Step();
        // One frame after creation, the controller has registered both parts.
        Assert.Equal(2, CombatEventController.Instance.listCombatGunStock.Count);

        // Part 2 loses all of its startHP and part 5 loses 400, giving one dead part and one
        // damaged part.
        parts[0].CurrentHP -= parts[0].startHP;
        parts[1].CurrentHP -= 400;
        CombatEventController.Instance.EndFight();

        // Restart followed by Boot starts the game again, so the values below must come from the
        // boss state that EndFight saved.
        Restart();
        Boot();
        var boss = CombatEventManager.Instance.CombatEventBoss.listEnemies;
        Assert.Equal(EnemyStates.Dead, boss[2].state);
        Assert.Equal(EnemyStates.Live, boss[5].state);
        Assert.Equal(CombatEventWrapper.GetHpOfEnemy(5) - 400, boss[5].currentHp);
        // listEnemies is indexed by enemy ID; ID 0 was never part of the fight and keeps its full
        // HP.
        Assert.Equal(CombatEventWrapper.GetHpOfEnemy(0), boss[0].currentHp);
    }
}
