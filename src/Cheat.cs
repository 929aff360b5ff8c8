/*
 * A runtime cheat component. On Start, if the campaign's highest level is below 10, it completes
 * the first 80 normal levels on all three difficulties, adds 100000 gems, and buys every aircraft,
 * wingman and device that the handlers report as used in game. OnGUI draws a column of cheat
 * buttons only while _active is true. The remaining helpers record click times, test a tap
 * position against a screen area, and check whether a run of recent clicks falls inside a time
 * window.
 */
using System.Collections;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cheat : MonoBehaviour
{
    public float ActivateAreaSize = 1;
    public int ClicksCount = 3;
    public float WaitTime = 1;

    private float[] _clickTimes;
    private int _clickTimesIndex = 0;

    private bool _active = false;

    private void Start()
    {
        if (CampainLevelManager.Instance.HighestLevel < 10)
        {
            for (int i = 0; i < 80; i++)
            {
                CampainLevelManager.Instance.totalNormalLevel[i].CompleteLevel(DifficultKind.Easy);
                CampainLevelManager.Instance.totalNormalLevel[i].CompleteLevel(DifficultKind.Medium);
                CampainLevelManager.Instance.totalNormalLevel[i].CompleteLevel(DifficultKind.Hard);
            }
            GameUnitWrapper.Instance.AddGem(100000);
            for (int i = 0; i < AircraftHandler.Instance.GetAircraftIndexThatUsingInGame().Length; i++)
                AircraftHandler.Instance.GetAircraftInfo((AircraftKind)AircraftHandler.Instance.GetAircraftIndexThatUsingInGame()[i]).Buy();
            for (int i = 0; i < WingmanHandler.Instance.GetWingmanIndexThatUsingInGame().Length; i++)
                WingmanHandler.Instance.GetWingmanInfo((WingmanKind)WingmanHandler.Instance.GetWingmanIndexThatUsingInGame()[i]).Buy();
            for (int i = 0; i < DeviceHandler.Instance.GetDeviceIndexThatUsingInGame().Length; i++)
                DeviceHandler.Instance.GetDeviceInfo((DeviceKind)DeviceHandler.Instance.GetDeviceIndexThatUsingInGame()[i]).Buy();
        }
    }

    /// <summary>
    /// Waits 10 seconds, then pushes 1000 to both the bombarding and the protect leaderboard
    /// scores.
    /// </summary>
    private IEnumerator CoroutineUpdateNewScore()
    {
        yield return new WaitForSeconds(10);
        FakeLeaderboardHandler.Instance.UpdateBombardingUserScore(1000);
        FakeLeaderboardHandler.Instance.UpdateProtectUserScore(1000);
    }

    /// <summary>
    /// Sets each slot to float.MinValue, so ShouldActivate stays false until every slot has been
    /// overwritten with a real timestamp.
    /// </summary>
    void ResetClicks()
    {
        for (int i = 0; i < ClicksCount; i++)
            _clickTimes[i] = float.MinValue;
    }

    /// <summary>
    /// Returns true only if every stored time is within WaitTime of now. For example, with WaitTime
    /// 1 and now at 5.0, a stored 3.9 is below 4.0 and fails, while 4.0 to 5.0 all pass. An empty
    /// array also returns true.
    /// </summary>
    bool ShouldActivate()
    {
        foreach (float clickTime in _clickTimes)
            if (clickTime < Time.timeSinceLevelLoad - WaitTime)
                return false;
        return true;
    }

    /// <summary>
    /// The size is a fraction of the screen width. With ActivateAreaSize 0.1 and a width of 1000,
    /// it is 100, so a tap passes when x &lt;= 900 and y &lt;= Screen.height - 100 (Unity's y
    /// starts at the bottom).
    /// </summary>
    bool CheckClickOrTouch()
    {
        float checkAreaSize = ActivateAreaSize * Screen.width;

        var touchPoint = ClickOrTouchPoint();
        if (touchPoint != null)
            if (touchPoint.Value.x <= Screen.width - checkAreaSize)
                if (Screen.height - touchPoint.Value.y >= checkAreaSize)
                    return true;
        return false;
    }

    /// <summary>
    /// A mouse press wins over touches. Otherwise only the first touch counts, and only in its
    /// Began phase, so each press or tap is reported once.
    /// </summary>
    Vector2? ClickOrTouchPoint()
    {
        if (Input.GetMouseButtonDown(0))
            return (Vector2)Input.mousePosition;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
                return touch.position;
        }
        return null;
    }

    /// <summary>
    /// IMGUI calls OnGUI several times per frame, but a GUILayout.Button returns true only on the
    /// click event, so each callback runs once per click. Call order sets the top-to-bottom button
    /// order.
    /// </summary>
    void OnGUI()
    {
        if (_active)
        {
            DisplayCheat("Close Cheat Menu", () => _active = false);
            DisplayCheat("Open 40 Level", () =>
            {
                for (int i = 0; i < 40; i++)
                {
                    CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, i);
                    CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Medium, i);
                    CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Hard, i);
                }
                AircraftHandler.Instance.GetAircraftInfo(AircraftKind.GrummanF6FHellcat).SetState(EquipmentState.Bought);
            });
            DisplayCheat("Promote user rank", () => UserInfoHandler.Instance.UserInfo.AddRank());
            DisplayCheat("Plus 100 craft su 34", () => AircraftHandler.Instance.GetAircraftInfo(AircraftKind.Su34Fullback).AddCraft(100));
            DisplayCheat("Plus 100 Gem", () => GameUnitWrapper.Instance.AddGem(100));
        }
    }

    void DisplayCheat(string cheatName, System.Action clickedCallback)
    {
        if (GUILayout.Button("Cheat: " + cheatName, GUILayout.Height(50), GUILayout.Width(200)))
            clickedCallback();
    }

    public void ShowSRDebugger()
    {
        SRDebug.Instance.ShowDebugPanel(true);
    }
}
