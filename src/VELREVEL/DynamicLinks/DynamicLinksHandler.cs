/*
 * Records where the app was opened from, for user-acquisition analytics. Initialize subscribes to
 * Firebase dynamic links and starts a coroutine that sets the UA source user property ten seconds
 * later. A link received during that wait updates origin and reports an open event. The coroutine
 * then saves origin as the UA source if none was saved before, and otherwise reports the saved
 * value.
 */
using System;
using System.Collections;
using Firebase.DynamicLinks;
using VELREVEL.Analytics;
using BI.Analytics;
using UnityEngine;

namespace VELREVEL.DynamicLinks
{
    public class DynamicLinksHandler : MonoBehaviour
    {
        /// <summary>
        /// Stays "default" unless a link arrives; that is the value saved when no link came in
        /// before the wait ended.
        /// </summary>
        private string origin = "default";

        [Inject]
        public IAnalyticsService analyticsService { get; set; }

        [Inject]
        public IPlayerSave playerSave { get; set; }

        [PostConstruct]
        public void Initialize()
        {
            try
            {
                Firebase.DynamicLinks.DynamicLinks.DynamicLinkReceived += OnDynamicLink;
            }
            catch (Exception e)
            {
                Debug.LogError($"[VELREVEL.DynamicLinks] An exception has ocurred: {e.Message}");
            }
            finally
            {
                // Placed in finally so the UA source is still set when subscribing throws.
                StartCoroutine(WaitAndSetUASourceProperty());
            }
        }

        void OnDynamicLink(object sender, EventArgs args)
        {
            var receivedDynamicLinkEventArgs = args as ReceivedDynamicLinkEventArgs;
            // Reads the origin query parameter from the link URL.
            origin = URLUtils.GetQueryValue(receivedDynamicLinkEventArgs.ReceivedDynamicLink.Url.Query, "origin");

            Debug.Log("[VELREVEL.DynamicLinks] Application run from following origin: " + origin);
            analyticsService.ReportEvent(AnalyticsConstants.Event.DEEP_LINK_SOURCE_OPEN, AnalyticsConstants.Parameter.DEEP_LINK_ORIGIN, origin);
        }

        private IEnumerator WaitAndSetUASourceProperty() {
            // The wait gives a dynamic link, or the Facebook deferred link that also writes
            // playerSave.uaSource, time to arrive before the value is chosen.
            yield return new WaitForSeconds(10);
            
            // Only an empty string counts as unset, so the first value ever saved is kept on later
            // runs.
            if (playerSave.uaSource == string.Empty)
            {
                analyticsService.SetUserProperty(AnalyticsConstants.UserProperty.UA_SOURCE, origin);
                analyticsService.ReportEvent(AnalyticsConstants.Event.UA_SOURCE_SET, AnalyticsConstants.Parameter.DEEP_LINK_ORIGIN, origin);
                playerSave.uaSource = origin;
                Debug.Log("[VELREVEL.DynamicLinks] UA origin set to: " + origin);
            } else
            {
                analyticsService.SetUserProperty(AnalyticsConstants.UserProperty.UA_SOURCE, playerSave.uaSource);
                analyticsService.ReportEvent(AnalyticsConstants.Event.UA_SOURCE_SET, AnalyticsConstants.Parameter.DEEP_LINK_ORIGIN, playerSave.uaSource);
                Debug.Log("[VELREVEL.DynamicLinks] UA Origin set from save to: " + playerSave.uaSource);
            }
        }

        private void OnDisable()
        {
            try
            {
                Firebase.DynamicLinks.DynamicLinks.DynamicLinkReceived -= OnDynamicLink;
            }
            catch (Exception e)
            {
                Debug.LogError($"[VELREVEL.DynamicLinks] An exception has ocurred: {e.Message}");
            }
        }
    }
}
