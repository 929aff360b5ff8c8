/*
 * Decides after a won level whether to show the rating popup and records the player's answer under
 * one save key. Start checks EndGame.win and IsShowRatingPopup; the Rate, NoRate and
 * CloseUIRateGame handlers each hide the popup and save a state that controls when it may come
 * back.
 */
using System;
using UnityEngine;

public class RatingGame : MonoBehaviour
{
    private const string key_rate_store_mechanim = "RatingStoreMechanim";
    private const int lowest_level_to_show_rating = 10;
    private const int number_days_feedback_again = 3;

    public GameObject UIRatingGame;

    public enum RatingState
    {
        Good,
        Feedback,
        TurnOff,
    }

    public class RatingInfo
    {
        public RatingState state;
        public DateTime lastTimeClick;
    }

    RatingInfo ratingInfo;

    private void Start()
    {
        if (EndGame.win)
        {
            if (IsShowRatingPopup())
            {
                UIRatingGame.SetActive(true);
            }
        }
    }

    public bool IsShowRatingPopup()
    {
        // Needs the highest level above 10 and a current level whose remainder by 10 is 4, 7 or 0;
        // level 14 qualifies, 15 does not. With no saved answer the popup shows; Good never shows
        // again; Feedback waits at least 3 calendar days; TurnOff waits until any later day.
        if (CampainLevelManager.Instance.HighestLevel > lowest_level_to_show_rating && IsInLevelShouldShowRating())
        {
            if (!SaveLoadHandler.Exist(key_rate_store_mechanim))
            {
                return true;
            }
            else
            {
                ratingInfo = SaveLoadHandler.Load<RatingInfo>(key_rate_store_mechanim);
                if (ratingInfo.state == RatingState.Feedback)
                {
                    // Compares dates only: a click on one day and a check three days later gives
                    // 3, enough to show again.
                    if (DateTime1945.Now.Date.Subtract(ratingInfo.lastTimeClick.Date).Days >= number_days_feedback_again)
                    {
                        return true;
                    }
                }
                else if (ratingInfo.state == RatingState.TurnOff)
                {
                    if (DateTime1945.Now.Date.Subtract(ratingInfo.lastTimeClick.Date).Days > 0)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool IsInLevelShouldShowRating()
    {
        int remainder = CampainLevelManager.Instance.CurrentLevel % lowest_level_to_show_rating;
        if (remainder == 4 || remainder == 7 || remainder == 0)
        {
            return true;
        }
        return false;
    }

    public void ClickGood()
    {
        // Good stores no click date, since that state never reads it.
        ratingInfo = new RatingInfo();
        ratingInfo.state = RatingState.Good;
        Save();
    }

    public void ClickFeedBack()
    {
        ratingInfo = new RatingInfo();
        ratingInfo.state = RatingState.Feedback;
        ratingInfo.lastTimeClick = DateTime1945.Now.Date;
        Save();
    }

    public void ClickTurnOff()
    {
        ratingInfo = new RatingInfo();
        ratingInfo.state = RatingState.TurnOff;
        ratingInfo.lastTimeClick = DateTime1945.Now.Date;
        Save();
    }

    public void Save()
    {
        SaveLoadHandler.Save(key_rate_store_mechanim, ratingInfo);
    }
    
    public void Rate()
    {
        Application.OpenURL("market://details?id=com.example.game");
        ClickGood();
        UIRatingGame.SetActive(false);
    }
    public void NoRate()
    {
        // Sends a feedback email with an empty body, then records Feedback so the popup is held
        // back for 3 days.
        EmailSender.SendEmail("FeedBack Rating", string.Empty);
        ClickFeedBack();
        UIRatingGame.SetActive(false);
    }
    public void CloseUIRateGame()
    {
        UIRatingGame.SetActive(false);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("UiSfx_Click");
        ClickTurnOff();
    }
}
