using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One quest chest round: the quests held now, the quest points earned towards the chest, and the
/// daily quest and replace stamps. Saved whole under "QuestRework"; QuestReworkServer mirrors it.
/// </summary>
public class QuestRework
{
    // Số quest được phát trong một vòng rương
    public const int number_of_quest_per_round = 3;

    public QuestRework(ChestKind chestRewardKind, int targetQuestPoint)
    {
        this.chestRewardKind = chestRewardKind;
        this.TargetQuestPoint = targetQuestPoint;
        this.QuestPointProgess = 0;
        this.listQuest = new List<QuestItemData>();
        this.numberOfAddedQuest = 0;
        this.numberOfReplaceTime = 0;
    }

    public ChestKind chestRewardKind
    {
        get; private set;
    }

    public List<QuestItemData> listQuest;

    // Thời gian cập nhật quest gần nhất
    public DateTime lastUpdateNewQuest
    {
        get; private set;
    }

    // Thời gian thay đổi quest gần nhất
    public DateTime lastTimeReplaceQuest;

    // Số lần thay quest trong ngày của lastTimeReplaceQuest
    public int numberOfReplaceTime
    {
        get; private set;
    }

    // Điểm đã tích lũy được
    public int QuestPointProgess
    {
        get; private set;
    }

    // Điểm cần để mở rương
    public int TargetQuestPoint
    {
        get; private set;
    }

    // Số quest đã phát trong vòng này
    private int numberOfAddedQuest;

    /// <summary>
    /// Quests of this round that are still to be handed out.
    /// </summary>
    public int GetNumberOfNextQuests()
    {
        return Math.Max(0, number_of_quest_per_round - numberOfAddedQuest);
    }

    /// <summary>
    /// Stamps the daily hand-out. A null quest (the quest sheet has none) is not added or counted.
    /// </summary>
    public void AddNewQuest(QuestItemData quest)
    {
        if (quest != null)
        {
            listQuest.Add(quest);
            numberOfAddedQuest += 1;
        }
        lastUpdateNewQuest = DateTime1945.Now;
    }

    /// <summary>
    /// The chest can be claimed once the points reach the target.
    /// </summary>
    public bool IsCompleted()
    {
        return QuestPointProgess >= TargetQuestPoint;
    }

    public void PlusQuestPoint(int amount)
    {
        QuestPointProgess += amount;
    }

    /// <summary>
    /// Completed quests move to the top; the others keep their order.
    /// </summary>
    public void SortListQuest()
    {
        List<QuestItemData> sorted = listQuest.OrderBy(quest => quest.IsCompleteQuest() ? 0 : 1).ToList();
        listQuest.Clear();
        listQuest.AddRange(sorted);
    }

    /// <summary>
    /// One free replace a day: free when the last replace was on an earlier day or none was made
    /// today.
    /// </summary>
    public bool IsCanReplaceQuestFree()
    {
        if (lastTimeReplaceQuest.Date < DateTime1945.Now.Date)
        {
            return true;
        }
        return numberOfReplaceTime == 0;
    }

    /// <summary>
    /// Counts a replace; the count starts again on a new day.
    /// </summary>
    public void ReplaceQuest()
    {
        if (lastTimeReplaceQuest.Date < DateTime1945.Now.Date)
        {
            numberOfReplaceTime = 0;
        }
        numberOfReplaceTime += 1;
        lastTimeReplaceQuest = DateTime1945.Now;
    }
}
