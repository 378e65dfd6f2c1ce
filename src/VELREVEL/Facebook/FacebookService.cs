/*
 * Initializes the Facebook SDK and activates the app. When this run performs the initialization,
 * it also fetches deferred app link data to find an origin for analytics. That origin is reported
 * as a deep-link open and is saved as the UA source only if none was saved, the same save field
 * that DynamicLinksHandler reads.
 */
using System;
using Facebook.Unity;
using VELREVEL.Analytics;
using BI.Analytics;
using UnityEngine;

namespace VELREVEL.Facebook
{
    public class FacebookService : MonoBehaviour
    {
        [Inject]
        public IAnalyticsService analyticsService { get; set; }

        [Inject]
        public IPlayerSave playerSave { get; set; }

        [PostConstruct]
        public void Initialize()
        {
            if (!FB.IsInitialized)
            {
                Debug.Log("[VELREVEL.FacebookService] Facebook not initialized - proceeding with initialization");
                // Deferred link data is fetched only through this callback; when the SDK is
                // already initialized, only ActivateApp runs.
                FB.Init(OnInitCompleted);
            }
            else
            {
                Debug.Log("[VELREVEL.FacebookService] Facebook service already initialized - proceeding with app activation");
                FB.ActivateApp();
            }
        }

        void OnInitCompleted()
        {
            if (FB.IsInitialized)
            {
                Debug.Log("[VELREVEL.FacebookService] Facebook service initialization completed - proceeding with app activation");                
                FB.ActivateApp();
                FB.Mobile.FetchDeferredAppLinkData(DeepLinkCallback);
            }
            else
            {
                Debug.LogWarning("[VELREVEL.FacebookService] Failed to initialize facebook service");
            }
        }

        void DeepLinkCallback(IAppLinkResult result)
        {
            // The URL only needs to contain "origin" somewhere, not necessarily as a query key,
            // before the value is extracted.
            if (result != null && result.TargetUrl != null && result.TargetUrl.Contains("origin"))
            {
                string origin = URLUtils.GetQueryValue(result.TargetUrl, "origin");

                Debug.Log("[VELREVEL.FacebookService] Application run from following origin: " + origin);
                analyticsService.ReportEvent(AnalyticsConstants.Event.DEEP_LINK_SOURCE_OPEN, AnalyticsConstants.Parameter.DEEP_LINK_ORIGIN, origin);

                // Only fills an empty save; unlike DynamicLinksHandler, no user property is set
                // here.
                if (playerSave.uaSource == string.Empty)
                {
                    playerSave.uaSource = origin;
                }
            }
        }
    }
}
