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

        var turn = LevelWithTurn(prefab, 2);
        var level = turn.GetComponentInParent<LevelManager>();
        var sequence = turn.GetComponentInParent<SequenceWave>();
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
