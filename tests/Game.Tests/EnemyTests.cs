/*
 * Tests of enemies in play: spawning through a turn, following a pooled copy of a path, dying, HP
 * taken from the chapter sheet, and hits passed on through child parts. Each test builds its
 * prefabs in code and leaves them inactive so that they serve only as templates. EngineLoop.Step
 * and StepUntil run frames until a condition holds or a step limit is reached, and StepUntil
 * returns false when the limit runs out.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using SkyGameKit;
using SWS;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Builds a path from world points, one child waypoint per point, in the order given.
    /// </summary>
    private static PathManager MakePath(params Vector3[] points)
    {
        var path = new GameObject("Path").AddComponent<PathManager>();
        path.waypoints = points.Select(p =>
        {
            var wp = new GameObject("Waypoint").transform;
            wp.SetParent(path.transform);
            wp.position = p;
            return wp;
        }).ToArray();
        return path;
    }

    [Fact]
    public void EnemyWalksAPooledPathAndDiesOffTheAliveList()
    {
        Boot();
        var prefab = new GameObject("Enemy");
        // An inactive prefab runs no Awake, and only the spawned copies take part in play.
        prefab.SetActive(false);
        prefab.AddComponent<SgkSplineMove>().speed = 10f;
        var enemyPrefab = prefab.AddComponent<EnemyBehavior>();
        enemyPrefab.startHP = 100;

        var turn = LevelWithTurn(enemyPrefab, 1);
        // The level is found from the turn upward through its parents.
        var level = turn.GetComponentInParent<LevelManager>();
        Assert.True(EngineLoop.StepUntil(() => level.AliveEnemy.Count == 1, 300));
        var enemy = (EnemyBehavior)turn.EnemyList[0];

        var spline = enemy.GetComponent<SgkSplineMove>();
        var reached = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            // A copy made per pass; capturing i itself would make every listener record 3.
            int point = i;
            var onPoint = new UnityEngine.Events.UnityEvent();
            onPoint.AddListener(() => reached.Add(point));
            // Events are matched to waypoints by index, one per waypoint 0 to 2.
            spline.events.Add(onPoint);
        }

        var path = MakePath(new Vector3(0, 10, 0), new Vector3(0, 5, 0), new Vector3(5, 5, 0));
        // Starting at waypoint 1 puts the enemy at (0,5,0) at once, so only points 1 and 2 are
        // reported, in that order.
        enemy.PoolPathAndMove(path, 1);
        Assert.Equal(new Vector3(0, 5, 0), enemy.transform.position);
        Assert.True(EngineLoop.StepUntil(() => reached.Count == 2, 300));
        Assert.Equal(new[] { 1, 2 }, reached);
        Assert.Equal(new Vector3(5, 5, 0), enemy.transform.position);
        // The enemy moves along a copy spawned from PathPool, not along the path passed in.
        var pathCopy = spline.pathContainer.transform;
        Assert.NotSame(path.transform, pathCopy);
        Assert.True(PoolManager.Pools["PathPool"].IsSpawned(pathCopy));

        // Start HP is 100: losing 60 leaves 40 and the enemy alive; losing the other 40 reaches 0
        // and kills it.
        enemy.CurrentHP -= 60;
        Assert.Single(level.AliveEnemy);
        enemy.CurrentHP -= 40;
        Assert.Equal(EnemyState.Killed, enemy.State);
        Assert.Empty(level.AliveEnemy);
        // Death deactivates the enemy, stops its movement and returns the path copy to the pool.
        Assert.False(enemy.gameObject.activeSelf);
        Assert.False(spline.IsMoving());
        Assert.False(PoolManager.Pools["PathPool"].IsSpawned(pathCopy));
    }

    [Fact]
    public void ChapterOneTurnSpawnsEnemyAndBossWithTheirSheetHp()
    {
        Boot();
        var prefab = new GameObject("Enemy");
        prefab.SetActive(false);
        var enemyPrefab = prefab.AddComponent<EnemyEx>();
        // This key selects the enemy's row in the chapter sheet: 100 HP for the enemy, 3000 for
        // the boss in chapter 0.
        enemyPrefab.powerEnemyEditor.IDEnemyChapter = "EnemyEx";
        var bossObject = new GameObject("Boss");
        bossObject.SetActive(false);
        var bossPrefab = bossObject.AddComponent<BossMultiHealth>();
        bossPrefab.gun1 = new GameObject("Gun1");
        bossPrefab.powerEnemyEditor.IDEnemyChapter = "BossMultiHealth";

        var turn = LevelWithTurn(enemyPrefab, 1);
        var bossTurn = new GameObject("BossTurn").AddComponent<SpawnByNumber>();
        // The boss turn sits beside the first turn under the same level, so both spawns count in
        // AliveEnemy.
        bossTurn.transform.SetParent(turn.transform.parent);
        bossTurn.enemyPrefab = bossPrefab;
        var level = turn.GetComponentInParent<LevelManager>();
        Assert.True(EngineLoop.StepUntil(() => level.AliveEnemy.Count == 2, 300));
        Assert.Equal(0, CampainLevelManager.Instance.CurrentChapter);

        Assert.Equal(100, turn.EnemyList[0].CurrentHP);
        var boss = (BossMultiHealth)bossTurn.EnemyList[0];
        Assert.Equal(3000, boss.CurrentHP);
        boss.ActiveGun2();
        // Switching on the second gun raises the boss to 4000 HP.
        Assert.Equal(4000, boss.CurrentHP);
    }

    [Fact]
    public void MultipleLaserPassesEachHitOnlyOnceToItsGuns()
    {
        Boot();
        var root = new GameObject("MultipleLaser");
        // The root stays inactive while the gun and its hit box are wired, so start-up code sees
        // every reference.
        root.SetActive(false);
        var enemy = root.AddComponent<EnemyMultipleLaser>();
        enemy.startHP = 100;
        var gun = new GameObject("Gun").AddComponent<ChildEnemyMultipleLaser>();
        gun.transform.SetParent(root.transform);
        var hitBox = new GameObject("HitBox");
        hitBox.transform.SetParent(gun.transform);
        hitBox.AddComponent<BoxCollider2D>();
        var gunHp = hitBox.AddComponent<EnemyLaserHitDame>();
        gunHp.enemyBehavior = enemy;
        gunHp.parentEnemyLaser = enemy;
        enemy.childLasers = new[] { gun };
        root.SetActive(true);
        enemy.Restart();
        EngineLoop.Step();
        // The gun's HP is set once the first frame has run, so the hits below start from a known
        // 100.
        gunHp.CurrentHP = 100;

        // Each 10-point hit on the body reaches the gun once: 100 - 10 - 10 = 80; a doubled hit
        // would leave 60.
        enemy.CurrentHP -= 10;
        enemy.CurrentHP -= 10;
        Assert.Equal(80, gunHp.CurrentHP);
    }

    [Fact]
    public void InvisibleEnemyTakesCrashDamageFromThePlaneOfTheHitCollider()
    {
        Boot();
        var plane = new GameObject("Plane");
        var stats = plane.AddComponent<PlayerStats>();
        stats.kind = AircraftKind.BoeingP26Peashooter;
        var body = new GameObject("Body");
        // The collider sits on a tagged child; the crash damage comes from the PlayerStats of the
        // plane above it.
        body.tag = "Player";
        body.transform.SetParent(plane.transform);
        var collider = body.AddComponent<BoxCollider2D>();

        var enemy = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        // Large enough that one crash leaves the enemy alive, so its HP can be compared.
        enemy.startHP = 100000;
        enemy.powerEnemyEditor.crashingType = CrashingType.PlayerDie;
        enemy.Restart();
        var hitBox = new GameObject("HitBox");
        hitBox.transform.SetParent(enemy.transform);
        hitBox.AddComponent<EnemyHitInvisibleMain>();

        // Delivers the trigger message directly, as a physics contact would.
        hitBox.SendMessage("OnTriggerEnter2D", collider);
        Assert.Equal(100000 - stats.GetCrashingDamage(), enemy.CurrentHP);
    }

    [Fact]
    public void BeecraftSkillPutsItsFourLasersInFourLanes()
    {
        Boot();
        // Camera.main finds a camera through the MainCamera tag.
        new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var laser = new GameObject("Laser");
        laser.SetActive(false);
        laser.AddComponent<LaserControlOnOff>();
        var skill = new GameObject("Skill");
        skill.SetActive(false);
        var gun = skill.AddComponent<GunSkillBeecraft>();
        gun.Laser = laser;
        gun.playerStats = new GameObject("Plane").AddComponent<PlayerStats>();
        skill.SetActive(true);

        Assert.True(EngineLoop.StepUntil(() => gun.listLaserControl.Count == 4, 300));
        // Lasers are placed in creation order at x = 3, -3, 1.5 and -1.5.
        Assert.Equal(new[] { 3f, -3f, 1.5f, -1.5f }, gun.listLaserControl.Select(t => t.position.x));
    }
}
