/*
 * Runs a delayed load check for a banner page and handles its return to the top scene. One frame
 * after start, if networking is in use, a two-second timer calls OnLoaded. OnMessage also calls
 * OnLoaded when it receives the ready or load event string, and it ignores web and store links.
 * OnLoaded stops every coroutine on the component, so whichever comes first ends the wait.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Spoke.Native.Standalone;

namespace Spoke.Contents
{
    public class Banner : SupportBase
    {
        [SerializeField]
        CanvasGroup canvasGroup;

        #region Protocol定義
        // プロトコル
        private const string HTTP = "http://";
        private const string HTTPS = "https://";
        private const string ITMS_APPS = "itms-apps://";
        private const string AMZN = "amzn://";
        private const string MARKET = "market://";
        private const string READY = "event://ready";
        private const string LOAD = "event://load";
        #endregion

        #region Unity
        private IEnumerator Start()
        {
            // Waits one frame before checking the network setting.
            yield return null;
            StartCheck();
        }
        #endregion

        /// <summary>
        /// ネットワークチェック＆遅延スタート
        /// </summary>
        void StartCheck()
        {
            // コンテンツ表示
            if (Spoke.Native.Standalone.Application.UseNetworking)
            {
                StartCoroutine(StartProc());
            }
        }

        /// <summary>
        /// ネットワークチェック
        /// </summary>
        IEnumerator StartCheckProc()
        {
            // Runs the network check again after a tenth of a second.
            yield return new WaitForSeconds(0.1f);
            StartCheck();
        }

        /// <summary>
        /// 非同期スタート
        /// </summary>
        IEnumerator StartProc()
        {
            // If no ready or load message arrives within two seconds, the page is treated as
            // loaded anyway.
            yield return new WaitForSeconds(2f);
            OnLoaded();
        }

        #region 通知ハンドラ
        /// <summary>
        /// Links are matched by prefix and the two event strings by exact text; any other message
        /// falls through with no effect.
        /// </summary>
        void OnMessage(string msg)
        {
            // URLであれば処理
            if (msg.StartsWith(HTTP) || msg.StartsWith(HTTPS))
            {
                return;
            }

            // URLであれば処理
            if (msg.StartsWith(ITMS_APPS) || msg.StartsWith(AMZN) || msg.StartsWith(MARKET))
            {
                return;
            }

            // プロトコルであれば処理
            if (msg.Equals(READY))
            {
                OnLoaded();
                return;
            }

            // プロトコルであれば処理
            if (msg.Equals(LOAD))
            {
                OnLoaded();
                return;
            }
        }
        #endregion

        void OnLoaded()
        {
            // Cancels the pending timer, and also any OnHomeProc that has not finished, because
            // both run on this component.
            StopAllCoroutines();
        }

        public override void OnHome()
        {
            StartCoroutine(OnHomeProc());
        }
        /// <summary>
        /// 遅延してトップへ戻る
        /// </summary>
        IEnumerator OnHomeProc()
        {
            // Zeroes the canvas group alpha to hide the page, then waits for the frame to finish
            // drawing before base.OnHome starts the change to the Top scene.
            yield return null;
            canvasGroup.alpha = 0;
            yield return new WaitForEndOfFrame();
            base.OnHome();
        }
    }
}
