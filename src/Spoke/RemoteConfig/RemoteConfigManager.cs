using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace Spoke.RemoteConfig
{
    /// <summary>
    /// Fetches the app config once Firebase is ready. On Core's GameObject in the "core" scene.
    /// Scene field: url (the address of the config JSON; a setting, empty fetches nothing).
    /// </summary>
    public class RemoteConfigManager : MonoBehaviour
    {
        [SerializeField]
        string url;

        public AppConfig AppConfig { get; private set; } = new AppConfig();

        IEnumerator Start()
        {
            while (!FirebaseManager.isReady)
            {
                yield return null;
            }

            if (string.IsNullOrEmpty(url)) yield break;

            var request = GetComponent<Request>();
            if (request == null) request = gameObject.AddComponent<Request>();
            request.Send(url, OnReceived);
        }

        /// <summary>
        /// Request hands on an empty string on failure, which keeps the empty config.
        /// </summary>
        void OnReceived(string json)
        {
            if (string.IsNullOrEmpty(json)) return;

            var dic = Json.Deserialize(json) as Dictionary<string, object>;
            if (dic == null) return;

            var config = new AppConfig();
            config.NpoHomePageUrl = Read(dic, "NpoHomePageUrl");
            config.RolypolyStoreUrl = Read(dic, "RolypolyStoreUrl");
            config.PrincessStoreUrl = Read(dic, "PrincessStoreUrl");
            config.DinosaurStoreUrl = Read(dic, "DinosaurStoreUrl");
            config.TrainStoreUrl = Read(dic, "TrainStoreUrl");
            AppConfig = config;
        }

        static string Read(Dictionary<string, object> dic, string key)
        {
            object value;
            if (dic.TryGetValue(key, out value) && value is string)
            {
                return (string)value;
            }
            return string.Empty;
        }
    }
}
