/*
 * Tests that step the engine frame by frame with EngineLoop. The level and turn tests boot, build
 * the level, sequence wave, wave and turn chain with LevelWithTurn, let the turn spawn copies of a
 * prefab, then act on those enemies. The drag test boots nothing: it builds its own camera and
 * plane and feeds touches through Input.SetTouch.
 */
using System.Collections.Generic;
using System.Linq;
using SkyGameKit;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    [Fact]
    public void LevelIsWonWhenTheEnemiesOfItsWavesAreKilled()
    {
        Boot();
        var prefab = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        // Ten HP is taken below as 4 and then 6, so the first hit leaves the enemy Started and the
        // second kills it.
        prefab.startHP = 10;
        prefab.gameObject.SetActive(false);

        var turn = LevelWithTurn(prefab, 2);
        var level = turn.GetComponentInParent<LevelManager>();
        var sequence = turn.GetComponentInParent<SequenceWave>();
        turn.timeBetween = 0.5f;
        var states = new List<LevelState>();
        level.OnStateChange += () => states.Add(level.State);
        int sequenceEnds = 0;
        sequence.onEndWave += () => sequenceEnds++;

        // Steps at most 300 frames while the turn spawns its two enemies half a second apart.
        Assert.True(EngineLoop.StepUntil(() => level.AliveEnemy.Count == 2, 300));
        Assert.Same(sequence, level.CurrentSequenceWave);
        BaseEnemy first = turn.EnemyList[0];
        first.CurrentHP -= 4;
        Assert.Equal(EnemyState.Started, first.State);
        first.CurrentHP -= 6;
        Assert.Equal(EnemyState.Killed, first.State);
        Assert.False(first.gameObject.activeSelf);
        Assert.Single(level.AliveEnemy);
        // One enemy is still alive, so a frame later the level must still be Playing.
        EngineLoop.Step();
        Assert.Equal(LevelState.Playing, level.State);

        // Killing the last enemy by the dead zone must change the level's state once, only to
        // Victory, and end the sequence wave once.
        turn.EnemyList[1].Die(EnemyKilledBy.DeadZone);
        Assert.True(EngineLoop.StepUntil(() => level.State != LevelState.Playing, 100));
        Assert.Equal(new[] { LevelState.Victory }, states);
        Assert.Equal(1, sequenceEnds);
    }

    [Fact]
    public void TurnSetsItsFieldsAndCallsItsActionsOnEachEnemyAfterRestart()
    {
        Boot();
        var prefab = new GameObject("Boss");
        prefab.SetActive(false);
        // The spline mover on the prefab is what carries each spawned boss along the path given
        // below.
        prefab.AddComponent<SgkSplineMove>().speed = 10f;
        var bossPrefab = prefab.AddComponent<BossShip_GunToaTau>();
        bossPrefab.startHP = 100;
        bossPrefab.burnObject = new GameObject("Burn");
        var path = new GameObject("Path").AddComponent<SWS.PathManager>();
        path.waypoints = new[] { new Vector3(0, 10, 0), new Vector3(3, 5, 0) }.Select(p =>
        {
            var point = new GameObject("Waypoint").transform;
            point.SetParent(path.transform);
            point.position = p;
            return point;
        }).ToArray();

        var turn = LevelWithTurn(bossPrefab, 2);
        // Fields are set on each spawned enemy by member name, with string values.
        turn.enemyFields.Add(new TurnManager.EnemyMember { name = "CustomID", values = { "guntoa" } });
        turn.enemyActions.Add(new TurnManager.EnemyMember { name = "ActiveBurn" });
        // This action gets the path as its reference and "1" as its value; the asserts expect each
        // boss to end at the last waypoint (3, 5, 0).
        turn.enemyActions.Add(new TurnManager.EnemyMember { name = "PoolPathAndMove", values = { "1" }, reference = path });
        var level = turn.GetComponentInParent<LevelManager>();
        Assert.True(EngineLoop.StepUntil(() => level.AliveEnemy.Count == 2, 300));

        // The burn that ActiveBurn lit stays lit (Restart would put it out) and is under the boss
        // whose CustomID the turn set.
        Assert.All(turn.EnemyList, enemy =>
        {
            var boss = (BossShip_GunToaTau)enemy;
            Assert.Equal("guntoa", boss.CustomID);
            Assert.True(boss.cacheBurnObject.gameObject.activeSelf);
            Assert.Same(boss.transform, boss.cacheBurnObject.parent);
            Assert.Equal(new Vector3(3, 5, 0), boss.transform.position);
        });
    }

    [Fact]
    public void DragMovesThePlaneWithinTheCameraBoundsUnlessMoveIsLocked()
    {
        var camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        var view = camera.AddComponent<Camera>();
        // Size 8 with aspect 0.5 gives a view 16 tall and 8 wide, so the plane may reach x ±4 and
        // y ±8.
        view.orthographicSize = 8f;
        view.aspect = 0.5f;
        var plane = new GameObject("Plane").AddComponent<PlayerController>();
        plane.transform.position = new Vector3(0, 3, 0);
        EngineLoop.Step();

        // The screen's middle is the world's origin; a quarter screen is 2 across and 4 up.
        Input.SetTouch(new Vector2(540, 960), TouchPhase.Began);
        EngineLoop.Step();
        // Moving 270 px right and 240 px up is 2 units each way, so the plane goes from (0, 3) to
        // (2, 5).
        Input.SetTouch(new Vector2(810, 1200), TouchPhase.Moved);
        EngineLoop.Step();
        Assert.Equal(new Vector3(2, 5, 0), plane.transform.position);
        // The drag now totals 4 and 8 units from the start, so the plane would reach (4, 11); the
        // top edge at y 8 holds it at (4, 8).
        Input.SetTouch(new Vector2(1080, 1920), TouchPhase.Moved);
        EngineLoop.Step();
        Assert.Equal(new Vector3(4, 8, 0), plane.transform.position);

        plane.LockMove = true;
        // Dragging back to the middle would move the plane, but LockMove keeps it where it is.
        Input.SetTouch(new Vector2(540, 960), TouchPhase.Moved);
        EngineLoop.Step();
        Assert.Equal(new Vector3(4, 8, 0), plane.transform.position);
    }
}
