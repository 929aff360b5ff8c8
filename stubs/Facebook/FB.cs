// Stand-in for the Facebook SDK (Facebook.Unity): its sign-in, Graph API and share calls (a sign-in
// service, not rebuilt): nobody is ever logged in, a login is cancelled, a Graph API call fails and a
// share is cancelled. FB.Init succeeds. As in the SDK, each answer comes back on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public static class FB
    {
        private static readonly Queue<Action> callbacks = new Queue<Action>();
        private static FacebookCallbacks runner;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Later(() => onInitComplete?.Invoke());
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            Later(() => callback?.Invoke(new Result(null, string.Empty, true)));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            const string error = "An active access token must be used to query information about the current user.";
            Later(() => callback?.Invoke(new Result(error, "{\"error\":{\"message\":\"" + error + "\",\"type\":\"OAuthException\",\"code\":2500}}", false)));
        }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Later(() => callback?.Invoke(new Result(null, string.Empty, true)));
        }

        private static void Later(Action callback)
        {
            if (runner == null)
            {
                var go = new GameObject("Facebook Callbacks");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<FacebookCallbacks>();
            }
            callbacks.Enqueue(callback);
        }

        internal static void RunCallbacks()
        {
            while (callbacks.Count > 0)
            {
                callbacks.Dequeue()();
            }
        }

        private class Result : IGraphResult, ILoginResult, IShareResult
        {
            public Result(string error, string rawResult, bool cancelled)
            {
                Error = error;
                RawResult = rawResult;
                Cancelled = cancelled;
            }

            public string Error { get; private set; }
            public string RawResult { get; private set; }
            public bool Cancelled { get; private set; }
        }
    }

    /// <summary>
    /// The hidden object whose Update gives the SDK's answers, as the SDK's own game object does.
    /// </summary>
    public class FacebookCallbacks : MonoBehaviour
    {
        private void Update()
        {
            FB.RunCallbacks();
        }
    }
}
