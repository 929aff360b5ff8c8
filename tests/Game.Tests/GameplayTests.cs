using System.Collections.Generic;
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
        prefab.startHP = 10;
        prefab.gameObject.SetActive(false);

        var level = new GameObject("Level").AddComponent<LevelManager>();
        var sequence = new GameObject("Sequence").AddComponent<SequenceWave>();
        sequence.transform.SetParent(level.transform);
        var wave = new GameObject("Wave").AddComponent<WaveManager>();
        wave.transform.SetParent(sequence.transform);
        var turn = new GameObject("Turn").AddComponent<SpawnByNumber>();
        turn.transform.SetParent(wave.transform);
        turn.enemyPrefab = prefab;
        turn.number = 2;
        turn.timeBetween = 0.5f;
        var states = new List<LevelState>();
        level.OnStateChange += () => states.Add(level.State);
        int sequenceEnds = 0;
        sequence.onEndWave += () => sequenceEnds++;

        Assert.True(EngineLoop.StepUntil(() => level.AliveEnemy.Count == 2, 300));
        Assert.Same(sequence, level.CurrentSequenceWave);
        BaseEnemy first = turn.EnemyList[0];
        first.CurrentHP -= 4;
        Assert.Equal(EnemyState.Started, first.State);
        first.CurrentHP -= 6;
        Assert.Equal(EnemyState.Killed, first.State);
        Assert.False(first.gameObject.activeSelf);
        Assert.Single(level.AliveEnemy);
        EngineLoop.Step();
        Assert.Equal(LevelState.Playing, level.State);

        turn.EnemyList[1].Die(EnemyKilledBy.DeadZone);
        Assert.True(EngineLoop.StepUntil(() => level.State != LevelState.Playing, 100));
        Assert.Equal(new[] { LevelState.Victory }, states);
        Assert.Equal(1, sequenceEnds);
    }
}
