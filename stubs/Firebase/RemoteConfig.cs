// Stand-in for the Firebase app start-up check and Firebase Remote Config (Firebase.RemoteConfig).
// There is no Firebase backend: the dependency check reports Available (analytics goes to the log),
// and a fetch fails, so the active values stay the defaults the game sets.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableDisabled,
        UnavailableInvalid,
        UnavilableMissing,
        UnavailablePermission,
        UnavailableUpdaterequired,
        UnavailableUpdating,
        UnavailableOther
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Invalid,
        Throttled,
        Error
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; }
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        private static readonly ConfigInfo info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

        public static ConfigInfo Info
        {
            get { return info; }
        }

        /// <summary>
        /// The fetch cannot reach a backend: it completes and the last fetch is a failure.
        /// </summary>
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            info.LastFetchStatus = LastFetchStatus.Failure;
            info.LastFetchFailureReason = FetchFailureReason.Error;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Nothing was fetched, so nothing is activated.
        /// </summary>
        public static bool ActivateFetched()
        {
            return false;
        }
    }
}
