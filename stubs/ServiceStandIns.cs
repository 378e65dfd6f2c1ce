// Stand-in support: clears the static state of the service stand-ins (Firebase, Facebook,
// UTNotifications, PreciseLocale, Play Games, ad network, store, device); UnityEngine.Player.Reset calls it.
internal static class ServiceStandIns
{
    internal static void Reset()
    {
        Firebase.RemoteConfig.FirebaseRemoteConfig.Reset();
        Firebase.DynamicLinks.DynamicLinks.Reset();
        Facebook.Unity.FB.Reset();
        UTNotifications.Manager.Reset();
        PreciseLocale.Reset();
        PlayGames.PlayGamesPlatform.Reset();
        Advertising.AdNetwork.Reset();
        Billing.Store.Reset();
        Android.Device.Reset();
    }
}
