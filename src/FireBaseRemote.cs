/*
 * Starts Firebase and pulls Remote Config values. Awake first runs the singleton registration,
 * then checks Firebase dependencies asynchronously. Only when the check reports Available does
 * InitializeFirebase set isFirebaseInitialized, log a start-game analytics event and call
 * FetchDataAsync. That fetch's continuation, FetchComplete, activates the fetched values or logs
 * why the fetch did not succeed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.RemoteConfig;
using Firebase.Analytics;


public class FireBaseRemote : PersistentSingleton<FireBaseRemote>
{
    /// <summary>
    /// Set to true only when the dependency check reports Available; it stays false if resolution
    /// fails.
    /// </summary>
    public bool isFirebaseInitialized = false;

    public FireBaseRemote()
    {
    }

    Firebase.DependencyStatus dependencyStatus = global::Firebase.DependencyStatus.UnavailableOther;

    protected override void Awake()
    {
        base.Awake();

        global::Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == global::Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError("Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    private void InitializeFirebase()
    {
        var defaults = new System.Collections.Generic.Dictionary<string, object>();

        Debug.Log("RemoteConfig configured and ready!");

        isFirebaseInitialized = true;

        FalconFirebaseLogger.LogEvent("EventStartGame");

        //Fetch data from Firebase's cloud
        FetchDataAsync();
    }

    // Start a fetch request.
    public System.Threading.Tasks.Task FetchDataAsync()
    {
        Debug.Log("Fetching data...");
        // A cache expiration of TimeSpan.Zero makes cached values count as stale, so each call
        // asks the server, subject to the throttling reported in FetchComplete.
        System.Threading.Tasks.Task fetchTask = global::Firebase.RemoteConfig.FirebaseRemoteConfig.FetchAsync(TimeSpan.Zero);
        return fetchTask.ContinueWith(FetchComplete);
    }

    void FetchComplete(System.Threading.Tasks.Task fetchTask)
    {
        // IsCompleted is also true for canceled and faulted tasks, so it must be tested last or
        // every outcome would log success.
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        // The result is read from Info rather than from the task. Only Success activates the
        // fetched values. Failure reasons other than Error and Throttled log nothing.
        var info = global::Firebase.RemoteConfig.FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case global::Firebase.RemoteConfig.LastFetchStatus.Success:
                global::Firebase.RemoteConfig.FirebaseRemoteConfig.ActivateFetched();
                Debug.Log(String.Format("Remote data loaded and ready (last fetch time {0}).", info.FetchTime));
                break;
            case global::Firebase.RemoteConfig.LastFetchStatus.Failure:
                switch (info.LastFetchFailureReason)
                {
                    case global::Firebase.RemoteConfig.FetchFailureReason.Error:
                        Debug.Log("Fetch failed for unknown reason");
                        break;
                    case global::Firebase.RemoteConfig.FetchFailureReason.Throttled:
                        Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case global::Firebase.RemoteConfig.LastFetchStatus.Pending:
                Debug.Log("Latest Fetch call still pending.");
                break;
        }
    }

}
