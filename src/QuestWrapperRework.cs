using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds quests from QuestSheet for the current chest round.
/// </summary>
public class QuestWrapperRework
{
    /// <summary>
    /// Picks at random a sheet quest whose name is not among the current quests; when every quest
    /// is already held, any quest may come again. The array step is the round's chest kind
    /// (0, 1, 2), capped at the last step. Returns null when the sheet holds no quest.
    /// </summary>
    public static QuestItemData GetNewQuestItemData(List<QuestItemData> current)
    {
        List<QuestSheet> allQuests = new List<QuestSheet>(QuestSheet.GetDictionary().Values);
        if (allQuests.Count == 0)
        {
            return null;
        }

        List<QuestSheet> freeQuests = new List<QuestSheet>();
        for (int i = 0; i < allQuests.Count; i++)
        {
            QuestName questName = GetQuestName(allQuests[i]);
            if (!current.Exists(quest => quest.id == questName))
            {
                freeQuests.Add(allQuests[i]);
            }
        }
        if (freeQuests.Count == 0)
        {
            freeQuests = allQuests;
        }

        QuestSheet sheet = freeQuests[UnityEngine.Random.Range(0, freeQuests.Count)];
        int step = Mathf.Min((int)Singleton<QuestHandlerRework>.Instance.QuestRework.chestRewardKind, sheet.amountMission.Length - 1);
        return new QuestItemData(
            GetQuestName(sheet),
            sheet.amountMission[step],
            sheet.questPoint[step],
            sheet.gold[step],
            sheet.gem[step]);
    }

    static QuestName GetQuestName(QuestSheet sheet)
    {
        return (QuestName)Enum.Parse(typeof(QuestName), sheet.name);
    }
}
