/// <summary>
/// Holds app keys for the ad networks as public static fields, one per network and platform
/// (Android or iOS), with separate rewarded keys for AdMob.
/// </summary>
public static class AdServicesConstants
{
	public static string APPODEAL_KEY_ANDROID = "YOUR_APPODEAL_ANDROID_APP_KEY";
	public static string APPODEAL_KEY_IOS = "YOUR_APPODEAL_IOS_APP_KEY";
	public static string ADMOB_KEY_ANDROID = string.Empty;
	public static string ADMOB_REWARDED_KEY_ANDROID = string.Empty;
	public static string ADMOB_KEY_IOS = string.Empty;
	public static string ADMOB_REWARDED_KEY_IOS = string.Empty;
	public static string UNITY_KEY_ANDROID = string.Empty;
	public static string UNITY_KEY_IOS = string.Empty;
}
