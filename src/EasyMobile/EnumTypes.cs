using UnityEngine;

namespace EasyMobile
{
    /// <summary>
    /// Describes a valid ad target audience.
    /// </summary>
    public enum AdChildDirectedTreatment
    {
        /// <summary>
        /// Unspecified is 0, so an unset value is Unspecified rather than Yes or No.
        /// </summary>
        Unspecified,
        Yes,
        No
    }

    /// <summary>
    /// Describes an ad network.
    /// </summary>
    public enum AdNetwork
    {
        /// <summary>
        /// Members take implicit values 0 to 9 in order. The banner, interstitial and rewarded
        /// enums copy these numbers, so adding members anywhere but the end shifts them.
        /// </summary>
        None,
        AdColony,
        AdMob,
        AudienceNetwork,
        Chartboost,
        Heyzap,
        IronSource,
        MoPub,
        TapJoy,
        UnityAds
    }

    public enum AdOrientation
    {
        /// <summary>
        /// The explicit values keep each member equal to the orientation noted beside it;
        /// renumbering breaks that match.
        /// </summary>
        AdOrientationPortrait = 0,    // same as MPInterstitialOrientation.MPInterstitialOrientationPortrait
        AdOrientationLandscape = 1,    // same as MPInterstitialOrientation.MPInterstitialOrientationLandscape
        AdOrientationAll = 2   // same as MPInterstitialOrientation.MPInterstitialOrientationAll
    };

    /// <summary>
    /// Describes the type of an ad unit.
    /// </summary>
    public enum AdType
    {
        Banner,
        Interstitial,
        Rewarded
    }

    /// <summary>
    /// Describes how to handle auto ad loading (EasyMobile will try to load as many ads as possible according to this setting).
    /// </summary>
    public enum AutoAdLoadingMode
    {
        None, // No auto ad loading.
        LoadDefaultAds, // Load only the default ad when it's ready.
        LoadAllDefinedPlacements // Load all defined placements once they're ready.
    }

    /// <summary>
    /// A particular banner ad network.
    /// </summary>
    public enum BannerAdNetwork
    {
        /// <summary>
        /// Each value equals its AdNetwork counterpart, so a cast keeps the network:
        /// (AdNetwork)BannerAdNetwork.MoPub is AdNetwork.MoPub, 7. AdColony, Chartboost, TapJoy and
        /// UnityAds have no banner member, so casting them to this enum gives unnamed values.
        /// </summary>
        None = AdNetwork.None,
        AdMob = AdNetwork.AdMob,
        AudienceNetwork = AdNetwork.AudienceNetwork,
        Heyzap = AdNetwork.Heyzap,
        IronSource = AdNetwork.IronSource,
        MoPub = AdNetwork.MoPub
    }

    /// <summary>
    /// Defines the anchor point of a banner, i.e. how its position is determined.
    /// This is also used for the initial banner position.
    /// </summary>
    public enum BannerAdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Defines how the native video player should resize itself.
    /// </summary>
    public enum ClipPlayerScaleMode
    {
        None,
        AutoHeight,
        AutoWidth
    }

    /// <summary>
    /// Data privacy consent status.
    /// </summary>
    public enum ConsentStatus
    {
        Unknown,
        Granted,
        Revoked
    }

    /// <summary>
    /// EEA country codes as defined in https://en.wikipedia.org/wiki/European_Economic_Area
    /// </summary>
    public enum EEACountries
    {
        None, // The user is not in the EEA region.

        // EU member countries
        AT, //Austria
        /// <summary>
        /// Countries take values from 1 in listed order, so inserting one renumbers every member
        /// after it.
        /// </summary>
        BE, //Belgium
        BG, //Bulgaria
        HR, //Croatia
        CY, //Cyprus
        CZ, //Czechia
        DK, //Denmark
        EE, //Estonia
        FI, //Finland
        FR, //France
        DE, //Germany
        GR, //Greece
        HU, //Hungary
        IE, //Ireland
        IT, //Italy
        LV, //Latvia
        LT, //Lithuania
        LU, //Luxembourg
        MT, //Malta
        NL, //Netherlands
        PL, //Poland
        PT, //Portugal
        RO, //Romania
        SK, //Slovakia
        SI, //Slovenia
        ES, //Spain
        SE, //Sweden
        GB, //United Kingdom // NOTE: in the list of EU nations, the United Kingdom is coded as "GB".
            //However, for the purpose of identifying the EEA region, the United Kingdom should be coded as "UK".
            //Reference: https://devsupport.admob.com/hc/articles/360006189552

        // EEA Countries
        GF, //France’s overseas department French Guiana 
        PF, //France´s overseas collectivity French Polynesia
        TF, //French Southern Territories
        /// <summary>
        /// Greece appears as both GR and EL, and the United Kingdom as both GB and UK, so one
        /// country can arrive under either code.
        /// </summary>
        EL, //Greece, using ELLADA regional Internet Top Level Domain (RITLD) // NOTE: in the list of EU nations, Greece is coded as "GR".
            //The "EL" country code is defined for EEA region identification, being the localized version of Greece.
            //Reference: https://devsupport.admob.com/hc/articles/360006189552
        UK, //United Kingdom // NOTE: the United Kingdom should be coded as "UK" in order to comply with AdMob's recommendation.
            //Reference: https://devsupport.admob.com/hc/articles/360006189552
        IS, //Iceland
        LI, //Liechtenstein
        NO, //Norway

        // Related Countries
        CH, //Switzerland
        AL, //Albania
        BA, //Bosnia and Herzegovina
        MK, //North Macedonia
        XK, //Kosovo
        ME, //Montenegro
        RS, //Serbia
        TR //Turkey
    }

    /// <summary>
    /// Unknown is 0 and kept apart from NotInEEA, so a default value does not read as outside the
    /// EEA.
    /// </summary>
    public enum EEARegionStatus
    {
        Unknown,
        InEEA,
        NotInEEA
    }

    /// <summary>
    /// Passed as a list to IPlatformEEARegionValidator.ValidateEEARegionStatus.
    /// </summary>
    public enum EEARegionValidationMethods
    {
        GoogleService,
        Telephony,
        Timezone,
        Locale
    }

    public enum GPGSSavedGameDataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    /// <summary>
    /// Describes how to handle remote saved game conflicts.
    /// </summary>
    public enum SavedGameConflictResolutionStrategy
    {
        /// <summary>
        /// Returned by SavedGameConflictResolver. UseBase keeps the base version and is the
        /// default; UseRemote keeps the remote one.
        /// </summary>
        UseBase,
        UseRemote
    }

    /// <summary>
    /// Android IAP store identifiers. This is mainly to keep backward compatibility.
    /// </summary>
    public enum IAPAndroidStore
    {
        /// <summary>
        /// NotSpecified is last, not 0, so an unset value means GooglePlay. The first five members
        /// match IAPStore in name and number; for example, XiaomiMiPay is 4 in both.
        /// </summary>
        GooglePlay,
        AmazonAppStore,
        CloudMoolah,
        SamsungApps,
        XiaomiMiPay,
        NotSpecified
    }

    /// <summary>
    /// IAP product types.
    /// </summary>
    public enum IAPProductType
    {
        Consumable,     // ie. gems
        NonConsumable,  // ie. remove ads
        Subscription    // ie. monthly premium
    }

    /// <summary>
    /// IAP stores.
    /// </summary>
    public enum IAPStore
    {
        GooglePlay,
        AmazonAppStore,
        CloudMoolah,
        SamsungApps,
        XiaomiMiPay,
        MacAppStore,
        AppleAppStore,
        WinRT,
        TizenStore,
        FacebookStore
    }

    /// <summary>
    /// A particular interstitial ad network.
    /// </summary>
    public enum InterstitialAdNetwork
    {
        /// <summary>
        /// Covers every AdNetwork member with the same value, so casts either way keep the network.
        /// </summary>
        None = AdNetwork.None,
        AdColony = AdNetwork.AdColony,
        AdMob = AdNetwork.AdMob,
        AudienceNetwork = AdNetwork.AudienceNetwork,
        Chartboost = AdNetwork.Chartboost,
        Heyzap = AdNetwork.Heyzap,
        IronSource = AdNetwork.IronSource,
        MoPub = AdNetwork.MoPub,
        TapJoy = AdNetwork.TapJoy,
        UnityAds = AdNetwork.UnityAds
    }

    /// <summary>
    /// A particular rewarded ad network.
    /// </summary>
    public enum RewardedAdNetwork
    {
        /// <summary>
        /// Uses the same one-to-one mapping to AdNetwork as the interstitial enum.
        /// </summary>
        None = AdNetwork.None,
        AdColony = AdNetwork.AdColony,
        AdMob = AdNetwork.AdMob,
        AudienceNetwork = AdNetwork.AudienceNetwork,
        Chartboost = AdNetwork.Chartboost,
        Heyzap = AdNetwork.Heyzap,
        IronSource = AdNetwork.IronSource,
        MoPub = AdNetwork.MoPub,
        TapJoy = AdNetwork.TapJoy,
        UnityAds = AdNetwork.UnityAds
    }

    /// <summary>
    /// Notification authorization options.
    /// </summary>
    [System.Flags]
    public enum NotificationAuthOptions
    {
        /// <summary>
        /// Bit flags to combine with |: Alert | Sound is 5. No member is 0, so an empty set has no
        /// name.
        /// </summary>
        Alert = 1,
        Badge = 2,
        Sound = 4
    }

    /// <summary>
    /// How often a local notification repeats.
    /// </summary>
    public enum NotificationRepeat
    {
        /// <summary>
        /// None is 0, so by default a notification does not repeat.
        /// </summary>
        None,
        EveryMinute,
        EveryHour,
        EveryDay,
        EveryWeek
    }

    /// <summary>
    /// Remote notification service providers.
    /// </summary>
    public enum PushNotificationProvider
    {
        None,
        OneSignal,
        Firebase
    }
}
