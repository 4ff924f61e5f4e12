using UnityEngine;
using Firebase.Analytics;

namespace Spoke
{
    /// <summary>
    /// Sends analytics events. On Core's GameObject in the "core" scene; no serialized fields.
    /// </summary>
    public class AnalyticsManager : MonoBehaviour
    {
        static public AnalyticsManager instance;

        void Awake()
        {
            if (instance == null) instance = this;
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }

        /// <summary>
        /// 画面表示を送る. Nothing is sent before Firebase is ready.
        /// </summary>
        public void SetScreen(string name)
        {
            if (!FirebaseManager.isReady) return;

            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventScreenView, new Parameter[] {
                new Parameter(FirebaseAnalytics.ParameterScreenName, name)
            });
        }
    }
}
