using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One quest held in the round: its target and rewards are copied from a QuestSheet step when it
/// is handed out. QuestItemDataServer mirrors its id and progress.
/// </summary>
public class QuestItemData
{
    public QuestItemData(QuestName id, int targetQuestAmount, int questPoint, int gold, int gem)
    {
        this.id = id;
        this.questProgess = 0;
        this.TargetQuestAmount = targetQuestAmount;
        this.QuestPoint = questPoint;
        // [0] vàng, [1] gem
        this.ListReward = new List<ItemRewardData>();
        this.ListReward.Add(new ItemRewardData(GameUnit.Money, gold));
        this.ListReward.Add(new ItemRewardData(GameUnit.Gem, gem));
    }

    public QuestName id
    {
        get; private set;
    }

    public int questProgess;

    public int TargetQuestAmount
    {
        get; private set;
    }

    public int QuestPoint
    {
        get; private set;
    }

    public List<ItemRewardData> ListReward
    {
        get; private set;
    }

    /// <summary>
    /// Progress stops at the target.
    /// </summary>
    public void DoTheMission(int amount)
    {
        questProgess = Mathf.Min(questProgess + amount, TargetQuestAmount);
    }

    public bool IsCompleteQuest()
    {
        return questProgess >= TargetQuestAmount;
    }
}
