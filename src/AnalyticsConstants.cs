/// <summary>
/// Groups string constants into three nested static classes, one each for event names, parameter
/// names and user property names, so callers share one spelling of each key instead of repeating
/// literals. Every member is a const, so its value is copied into referencing assemblies at compile
/// time, and a changed value only reaches assemblies rebuilt against it. Code that uses a member
/// sees only its string value, never the member's name, so the value is what carries the meaning.
/// Nothing enforces uniqueness, so two members given the same string could not be told apart by
/// whatever receives them.
/// </summary>
public static class AnalyticsConstants
{
    public static class Event
    {
        public const string APP_START = "appStart";
        public const string GAMEPLAY_STARTED = "gameplayStarted";
        public const string GAMEPLAY_FINISHED = "gameplayFinished";

        public const string ITEM_BUY_CLICKED = "itemBuyClicked";
        public const string ITEM_BOUGHT = "itemBought";

        public const string SHARE_CLICKED = "shareClicked";

        public const string CROSS_SELL_SHOWN = "crossSellShown";
        public const string CROSS_SELL_CLICKED = "crossSellClicked";

        public const string TRY_SHOW_AD = "tryShowAD";

        public const string TRY_SHOW_INTERSTITIAL_DEDICATED = "tryShowInterstitialDedicated";
        public const string TRY_SHOW_INTERSTITIAL_DEDICATED_READY = "tryShowInterstitialDedicatedReady";
        public const string INTERSTITIAL_SHOWN = "interstitialShown";

        public const string IAP_WINDOW_SHOWN = "iapWindowShown";
        public const string IAP_WINDOW_CLOSED = "iapWindowClosed";
        public const string IAP_WINDOW_NEVER_CLICKED = "iapWindowNeverClicked";

        public const string RATE_MESSAGE_SHOWN = "rateMessageShown";
        public const string RATE_MESSAGE_GIVE5_CLICKED = "rateMessageGive5Clicked";
        public const string RATE_MESSAGE_NOTNOW_CLICKED = "rateMessageNowNowClicked";
        public const string RATE_MESSAGE_NEVER_CLICKED = "rateMessageNeverClicked";

        public const string NOTIFICATION_CLICKED = "notificationClicked";

        public const string REWARDED_LEVEL_BANNER_SHOWN = "rewardedLevelBannerShown";
        public const string REWARDED_LEVEL_PLAYED = "rewardedLevelPlayed";
        public const string REWARDED_VIDEO_SHOWN = "rewardedVideoShown";
        public const string REWARDED_VIDEO_COMPLETED = "rewardedVideoCompleted";

        public const string FACEBOOK_ICON_CLICKED = "facebookIconClicked";

        public const string DEEP_LINK_SOURCE_OPEN = "deepLinkSourceOpen";

        public const string UA_SOURCE_SET = "uaSourceSet";

        public const string LEVEL_STATISTICS_MEASUREMENT = "levelStatisticsMeasurement";

        public const string MULTIPLE_DEVICES_DETECTED = "multipleDevicesDetected";

        public const string LEADERBOARDS_BUTTON_CLICKED = "leaderboardsAnalyticsClicked";
    }

    public static class Parameter
    {
        public const string CURRENT_LEVEL_ID = "currentLevelID";
        public const string ITEM_TYPE = "itemType";
        public const string CROSS_SELL_IMG = "crossSellIMG";
        public const string CROSS_SELL_BUNDLE_ID = "crossSellBundleID";
        public const string CROSS_SELL_SOURCE = "crossSellSource";
        public const string NOTIFICATION_LEVEL_ID = "notificationID";
        public const string NOTIFICATION_TIME = "notificationTime";
        public const string IAP_WINDOW_ORIGIN = "iapWindowOrigin";
        public const string REWARDED_LEVEL_ID = "rewardedLevelID";
        public const string FACEBOOK_OPEN_MODE = "facebookOpenMode";
        public const string DEEP_LINK_ORIGIN = "deepLinkOrigin";
        public const string LEVEL_PLAYTIME = "levelPlaytime";
        public const string DEVICE_COUNT = "deviceCount";
        public const string IS_ONLINE = "isOnline";
        public const string SOUND_MODE = "soundMode";
        public const string SHOW_AD_SOURCE = "showAdSource";
    }

    public static class UserProperty
    {
        public const string GROUP_AB = "GroupAB";
        public const string UA_SOURCE = "UASource";
    }
}
