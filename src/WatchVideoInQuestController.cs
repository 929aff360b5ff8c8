/*
 * Limits watching a video from the quest screen to once per day, with the count saved under
 * "TimeWatchVideoInQuest". Each read of timeWatchVideoEachDay reloads the record. A record dated
 * before the date of DateTime1945.Now is replaced by a zeroed one and saved, so the limit resets
 * on the first access of a new day or when Clock raises OnStartNewDay.
 */
using System;
using UnityEngine;

public class WatchVideoInQuestController : MonoBehaviour
{
    WatchVideoInQuestImp obj;

    private void Start()
    {
        Clock.OnStartNewDay += OnStartNewDay;
    }

    private void OnStartNewDay(DateTime obj)
    {
        GetWatchVideoInQuestInfo();
    }

    public int timeWatchVideoEachDay
    {
        get
        {
            GetWatchVideoInQuestInfo();

            return obj.watchingCounter;
        }
    }
    
    public void WatchedVideos()
    {
        if (obj == null)
            GetWatchVideoInQuestInfo();
        obj.watchingCounter++;
        SaveLoadHandler.Save("TimeWatchVideoInQuest", obj);
    }

    public bool CanWatchVideo()
    {
        // Reloads through the property, so a new day reads 0 and allows one watch.
        return timeWatchVideoEachDay < 1;
    }

    public int GetTimeLeft()
    {
        if (obj == null)
            GetWatchVideoInQuestInfo();

        // Uses the cached record; with one watch counted this gives 0.
        return 1 - obj.watchingCounter;
    }

    void GetWatchVideoInQuestInfo()
    {
        if (!SaveLoadHandler.Exist("TimeWatchVideoInQuest"))
        {
            obj = new WatchVideoInQuestImp();
            SaveLoadHandler.Save("TimeWatchVideoInQuest", obj);
        }
        else
        {
            obj = SaveLoadHandler.Load<WatchVideoInQuestImp>("TimeWatchVideoInQuest");
            // Only an earlier date resets the count; the constructor already cuts the stored time
            // to a date.
            if (obj.currentTime.Date < DateTime1945.Now.Date)
            {
                obj = new WatchVideoInQuestImp();
                SaveLoadHandler.Save("TimeWatchVideoInQuest", obj);
            }
        }
    }

    public class WatchVideoInQuestImp
    {
        public int watchingCounter;
        public DateTime currentTime;

        public WatchVideoInQuestImp()
        {
            watchingCounter = 0;
            currentTime = DateTime1945.Now.Date;
        }
    }
}
