using DG.Tweening;
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the rotating quest list and the quest point chest round, and keeps questReworkServer as a
/// snapshot for syncing.
/// </summary>
public class QuestHandlerRework : Singleton<QuestHandlerRework>
{
    public Action OnNewQuestAdded = () => { };
    public Action OnHasQuestComplete = () => { };
    public Action OnQuestDoing = () => { };


    const string key_quest_rework = "QuestRework";
    const string key_last_quest_reward_kind = "LastQuestRewardKind";
    public const int number_of_gem_use_to_reset = 10;
    QuestRework questRework;
    public QuestReworkServer questReworkServer;


    // Tổng số điểm để sang sub level mới
    // Ứng với top 3 rank reward
    int[] arrTargetPoint = new int[3] { 100, 300, 1000 };

    /// <summary>
    /// Loads lazily, so every member that goes through this property may trigger InitData and a
    /// save on first access.
    /// </summary>
    public QuestRework QuestRework
    {
        get
        {
            if (questRework == null)
            {
                InitData();
            }
            return questRework;
        }
    }

    public void SetDataForServer()
    {
        questReworkServer = new QuestReworkServer();
        questReworkServer.chestKind = QuestRework.chestRewardKind.ToString();
        // Clamps lastTimeReplaceQuest to no earlier than yesterday before it is sent. This writes
        // to the live data as a side effect, though it is saved only on the next Save.
        if(QuestRework.lastTimeReplaceQuest.Date < DateTime1945.Now.Date.AddDays(-1))
        {
            QuestRework.lastTimeReplaceQuest = DateTime1945.Now.Date.AddDays(-1);
        }
        questReworkServer.lastTimeReplaceQuest = QuestRework.lastTimeReplaceQuest.ToFileTime();
        questReworkServer.lastUpdateNewQuest = QuestRework.lastUpdateNewQuest.ToFileTime();
        questReworkServer.numberOfReplaceTime = QuestRework.numberOfReplaceTime;
        questReworkServer.pointProgess = QuestRework.QuestPointProgess;
        questReworkServer.targetPoint = QuestRework.TargetQuestPoint;
        questReworkServer.listQuest = new List<QuestItemDataServer>();
        for (int i = 0, length = QuestRework.listQuest.Count; i < length; i++)
        {
            QuestItemDataServer itemServer = new QuestItemDataServer();
            itemServer.id = QuestRework.listQuest[i].id.ToString();
            itemServer.progress = QuestRework.listQuest[i].questProgess;
            questReworkServer.listQuest.Add(itemServer);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        Clock.OnStartNewDay += OnStartNewDay;
    }

    void OnStartNewDay(DateTime obj)
    {
        CheckAddNewQuest();
    }

    void InitData()
    {
        if (!SaveLoadHandler.Exist(key_quest_rework))
        {
            CreateNewQuest();
        }
        else
        {
            questRework = SaveLoadHandler.Load<QuestRework>(key_quest_rework);
        }
        SetDataForServer();
    }

    /// <summary>
    /// Starts a new chest round. The chest kind and target index step on from the saved last kind
    /// and wrap with modulo 3: saved 2 gives index 0, which is 100 points and ChestKind 0. The
    /// index is cast straight to ChestKind, so the enum order has to match arrTargetPoint.
    /// </summary>
    void CreateNewQuest()
    {
        int index = 0;
        int lengthArr = arrTargetPoint.Length;
        if (!SaveLoadHandler.Exist(key_last_quest_reward_kind))
        {
            questRework = new QuestRework(
                (ChestKind)index,       // Chọn rank đâu tiên là dùng treasure chest
                arrTargetPoint[index]   // Số quest progress tương ứng để đạt tiếp rank tiếp theo 
                );
        }
        else
        {
            index = SaveLoadHandler.Load<int>(key_last_quest_reward_kind) + 1;
            // Tăng dần legendary chest
            // Khi nào hết legendary chest thì sẽ push lại rank đầu tiên theo số index của mảng
            // arrTargetPoint = { 100, 300, 1000 }
            // arrTargetChest = { treasure chest, secret chest, legendary chest }
            index %= lengthArr;

            // TH test add 4 reward
            // Lần sub đầu tiên là khi index mảng là 1
            // Lần thứ hai là khi index mảng là 2
            // Lần thứ ba là index = 3
            // index % lengthArr trả lại giá trị bằng 0
            // Tương ứng với việc set lại arrTargetPoint[0] là 100 và push lại treasure chest
            questRework = new QuestRework(
                (ChestKind)index,
                arrTargetPoint[index]);
        }
        SaveLoadHandler.Save(key_last_quest_reward_kind, index);

        AddNewQuest();
        Save();
    }

    #region [----- QUEST CONFIG ---- ]

    #region [----------->     New Quest    ------------ ]

    /// <summary>
    /// Adds quests at most once per calendar day, and only while QuestRework still reports quests
    /// left to hand out.
    /// </summary>
    public void CheckAddNewQuest()
    {
        if (QuestRework.GetNumberOfNextQuests() == 0)
        {
            return;
        }
        // lastUpdateNewQuest: Thời gian cập nhật quest lần trước 

        // Cộng thêm quest nếu:
        // 1. Chưa cập nhật lần nào ( tại DateTime cập nhật = giá trị mặc định 
        if (QuestRework.lastUpdateNewQuest.Date < DateTime1945.Now.Date)
        {
            AddNewQuest();
        }

    }

    void AddNewQuest()
    {
        // Adds at most two quests per call, fewer when fewer remain.
        int numberOfAddingQuest = QuestRework.GetNumberOfNextQuests() < 2 ? QuestRework.GetNumberOfNextQuests() : 2;
        for (int i = 0; i < numberOfAddingQuest; i++)
        {
            // The current list is passed in so the wrapper can pick a new quest against the ones
            // already held.
            QuestItemData newQuest = QuestWrapperRework.GetNewQuestItemData(QuestRework.listQuest);
            QuestRework.AddNewQuest(newQuest);
        }
        OnNewQuestAdded();
        Save();
    }
    #endregion

    #region [--------------> Count number of completed quest  -------------]

    public bool HasCompletedQuest()
    {
        return GetNumberOfCompletedQuest() > 0;
    }

    public int GetNumberOfCompletedQuest()
    {
        int numberOfQuest = QuestRework.listQuest.Count;
        int numberOfCompletedQuest = 0;

        for (int i = 0; i < numberOfQuest; i++)
        {
            if (QuestRework.listQuest[i].IsCompleteQuest())
            {
                numberOfCompletedQuest += 1;
            }
        }

        return numberOfCompletedQuest;
    }

    #endregion

    #region [------ Claim Reward ------]

    // Nhận thưởng
    public void ClaimReward(int index)
    {
        // xử lý resource reward
        for (int i = 0, length = QuestRework.listQuest[index].ListReward.Count; i < length; i++)
        {
            switch (QuestRework.listQuest[index].ListReward[i].kind)
            {
                case GameUnit.Money:
                    Singleton<GameUnitWrapper>.Instance.AddMoney(QuestRework.listQuest[index].ListReward[i].amount);
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold +" + QuestRework.listQuest[index].ListReward[i].amount + ", ";
                    break;

                case GameUnit.Gem:
                    Singleton<GameUnitWrapper>.Instance.AddGem(QuestRework.listQuest[index].ListReward[i].amount);
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem +" + QuestRework.listQuest[index].ListReward[i].amount + ", ";
                    break;
            }
        }

        // Cong diem la reddatum: reward datum
        QuestRework.PlusQuestPoint(QuestRework.listQuest[index].QuestPoint);

        // Xoa quest tai vi tri index da hoan thanh -> luc nay hoan thanh index 0, xoa index 0, lan tiep hoan thanh index 1, xoa index1
        QuestRework.listQuest.RemoveAt(index);

        // Kiểm tra event trung xem có thì cộng ngôi sao
        if (Singleton<XmasEventManager>.Instance.IsInEvent())
        {
            Singleton<XmasEventManager>.Instance.PlusBell(XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission("Quest"), false);
        }

        // Kiểm tra event Combat xem có thì cộng sao
        if (Singleton<CombatEventManager>.Instance.IsInEvent())
        {
            // The combat event reuses the Xmas "Quest" bell amount as its energy gain.
            Singleton<CombatEventManager>.Instance.PlusEventEnergy(XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission("Quest"), false);
        }

        SetDataForServer();
        PersistentSingleton<GameStatistic>.Instance.logForServer += "quest";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();

        Save();
    }

    #endregion

    #region [-------> Claim Legendary Chest/ reset Quest  <----------]

    // Chi add reset quest truong hop hoan thanh het 3 qest
    public bool IsCompleteTotalQuest()
    {
        return QuestRework.IsCompleted();
    }


    /// <summary>
    /// Throws away the current round and builds a new one. CreateNewQuest already saves, so only
    /// the server snapshot is refreshed here.
    /// </summary>
    public void ClaimLegendaryChest()
    {
        // Bắt đầu vòng quest mới
        CreateNewQuest();
        SetDataForServer();
    }

    #endregion


    #region [------ Do quest ------ ]

    // Cập nhật quest
    public void DoTheQuest(QuestName questName, int amount)
    {
        for (int i = 0; i < QuestRework.listQuest.Count; i++)
        {
            // Only the first quest with a matching id is advanced.
            if (QuestRework.listQuest[i].id.Equals(questName))
            {
                // Nhan message
                QuestRework.listQuest[i].DoTheMission(amount);
                // Doi vi tri quest
                QuestRework.SortListQuest();
                Save();

                // Nếu đã đạt được yêu cầu thì thông báo chấm đỏ đã quest
                if (QuestRework.listQuest[i].IsCompleteQuest())
                {
                    OnHasQuestComplete();
                }

                OnQuestDoing();

                break;
            }
        }
    }



    #endregion


    #region [------ Reset quest ------ ]

    /// <summary>
    /// Có đủ tiền để restart hay không 
    /// </summary>
    /// <returns></returns>
    public bool IsEnoughGemToReplaceQuest()
    {
        return Singleton<GameUnitWrapper>.Instance.Gem >= number_of_gem_use_to_reset;
    }


    /// <summary>
    /// Returns false without changing anything when the replace is not free and gems are short.
    /// Otherwise the gem cost is charged only when the free replace is not available.
    /// </summary>
    public bool ClickReplaceQuest(int index)
    {
        // Neu vao ngay moi thi de trong --> tru di
        if (!QuestRework.IsCanReplaceQuestFree())
        {
            // Neu ngan hon --> return
            if (!IsEnoughGemToReplaceQuest())
            {
                return false;
            }
        }

        // Tru quest
        if (!QuestRework.IsCanReplaceQuestFree())
        {
            Singleton<GameUnitWrapper>.Instance.MinusGem(number_of_gem_use_to_reset);
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + number_of_gem_use_to_reset + " reset quest";
        }

        // IsCanReplaceQuestFree is checked before this call, because ReplaceQuest changes the
        // replace count and time that the check depends on.
        ReplaceQuest(index);
        SetDataForServer();
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();

        return true;

    }

    void ReplaceQuest(int index)
    {
        // Reads the backing field directly. It is non-null here because the earlier calls through
        // the QuestRework property have already loaded it.
        QuestItemData newQuest = QuestWrapperRework.GetNewQuestItemData(questRework.listQuest);
        QuestRework.listQuest[index] = newQuest;
        QuestRework.ReplaceQuest();
        Save();
    }



    #endregion


    #region [------ Save / Load  -----]

    public void Save()
    {
        SaveLoadHandler.Save(key_quest_rework, QuestRework);
    }

    #endregion


    #endregion

    /// <summary>
    /// Unsubscribes from the static clock event so a destroyed handler is not called on a new day.
    /// </summary>
    private void OnDestroy()
    {
        Clock.OnStartNewDay -= OnStartNewDay;
    }
}
