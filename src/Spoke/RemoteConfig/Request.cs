/*
 * Fetches a URL with GET on a coroutine and passes the body to a callback only if it parses as a
 * JSON object. A network or HTTP error, a parse exception, and JSON whose top level is not an
 * object all give the callback an empty string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using MiniJSON;

namespace Spoke.RemoteConfig
{
    /// <summary>
    /// Json通信補助
    /// GETで取ってきてMiniJSONで自動的に解析する
    /// </summary>
    public class Request : MonoBehaviour
    {
        public void Send(string url, Action<string> callback)
        {
            StartCoroutine(SendRoutine(url, callback));
        }

        /// <summary>
        /// ウェブリクエストプロセス
        /// </summary>
        private IEnumerator SendRoutine(string url, Action<string> callback)
        {
            var request = UnityWebRequest.Get(url);
            request.SetRequestHeader("Content-Type", "application/json");
            yield return request.SendWebRequest();

            if (request.isNetworkError || request.isHttpError)
            {
                if (callback != null)
                    callback(string.Empty);
            }
            else
            {
                var txt = request.downloadHandler.text;
                Dictionary<string, object> dic = null;
                try
                {
                    // A top-level array such as [1,2] deserializes to a list, so the cast yields
                    // null and the callback gets an empty string.
                    dic = Json.Deserialize(txt) as Dictionary<string, object>;
                }
                catch
                {
                }
                // The callback receives the raw text rather than the parsed dictionary, so the
                // caller parses it again.
                if (callback != null)
                    callback(dic == null ? string.Empty : txt);
            }
        }
    }
}
