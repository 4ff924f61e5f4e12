/*
 * Drives the support page whose buttons open URLs taken from remote config. Start enables the
 * Support scene and wires the left and right arrows to a paging slider. It enables each link
 * button only when its URL is non-empty. Each link handler first passes the child lock through
 * OnSubmit. OpenURL then either opens the URL or, with networking off, schedules the same handler
 * again a tenth of a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spoke.Native.Standalone;

using Spoke.Project;

namespace Spoke.Contents
{
    public class Parent : SupportBase
    {
        [SerializeField]
        Transform container;
        [SerializeField]
        Button npo, rolypoly, princess, dinosaur, train;
        [SerializeField]
        jp.co.spoke.tbt.button.ui.UIScrollSlide slide;
        [SerializeField]
        Button pageL, pageR;

        #region Unity
        private IEnumerator Start()
        {
            yield return null;

            Support.instance.Enabled = true;

            // The left arrow starts hidden; onEndMoveEvent sets the visibility of both arrows
            // after each move.
            pageL.gameObject.SetActive(false);
            // Both arrows are made non-interactable while a page move runs and are re-enabled in
            // onEndMoveEvent, so taps during a move are not acted on.
            pageL.onClick.AddListener(() =>
            {
                pageL.interactable = false;
                pageR.interactable = false;
                slide.SetPage(-1);
            });

            pageR.onClick.AddListener(() =>
            {
                pageL.interactable = false;
                pageR.interactable = false;
                slide.SetPage(1);
            });

            slide.onEndMoveEvent = (currentPage) =>
            {
                // The left arrow hides on the first page and the right arrow on the last. With
                // maxPage 3, page 0 shows only the right arrow and page 2 only the left.
                pageL.gameObject.SetActive(currentPage != 0);
                pageR.gameObject.SetActive(!(slide.maxPage - 1 == currentPage));

                pageL.interactable = true;
                pageR.interactable = true;
            };

            // Any exception here is swallowed, for instance when remote config is not yet
            // available and AppConfig is read through a null manager. Buttons not yet reached keep
            // their scene state.
            try
            {
                npo.interactable = !string.IsNullOrEmpty(Stem.Core.RemoteConfig.AppConfig.NpoHomePageUrl);
                rolypoly.interactable = !string.IsNullOrEmpty(Stem.Core.RemoteConfig.AppConfig.RolypolyStoreUrl);
                princess.interactable = !string.IsNullOrEmpty(Stem.Core.RemoteConfig.AppConfig.PrincessStoreUrl);
                dinosaur.interactable = !string.IsNullOrEmpty(Stem.Core.RemoteConfig.AppConfig.DinosaurStoreUrl);
                train.interactable = !string.IsNullOrEmpty(Stem.Core.RemoteConfig.AppConfig.TrainStoreUrl);
            }
            catch { }
        }

        /// <summary>
        /// Drops references to the serialized UI objects when the page is destroyed.
        /// </summary>
        void OnDestroy()
        {
            container = null;

            npo = null;
            rolypoly = null;
            princess = null;
            dinosaur = null;
            train = null;

            pageL = null;
            pageR = null;
        }
        #endregion

        #region Delegate
        public void OnNpoApps()
        {
            // After the child lock has been passed once, isUnlock skips the dialog, so a retry
            // from OpenURL goes straight back to OpenURL.
            OnSubmit((f) => 
            {
                if (f)OpenURL(Stem.Core.RemoteConfig.AppConfig.NpoHomePageUrl, OnNpoApps);
            });
        }

        public void OnDango()
        {
            OnSubmit((f) => 
            {
                if (f)OpenURL(Stem.Core.RemoteConfig.AppConfig.RolypolyStoreUrl, OnDango);
            });
        }

        public void OnPrincess()
        {
            OnSubmit((f) => 
            {
                if (f)OpenURL(Stem.Core.RemoteConfig.AppConfig.PrincessStoreUrl, OnPrincess);
            });
        }

        public void OnDino()
        {
            OnSubmit((f) =>
            {
                if (f)OpenURL(Stem.Core.RemoteConfig.AppConfig.DinosaurStoreUrl, OnDino);
            });
        }

        public void OnTrain()
        {
            OnSubmit((f) => 
            {
                if (f)OpenURL(Stem.Core.RemoteConfig.AppConfig.TrainStoreUrl, OnTrain);
            });
        }
        #endregion

        /// <summary>
        /// With networking off, this calls retry again every 0.1 seconds until networking is on, as
        /// long as the component keeps running coroutines.
        /// </summary>
        void OpenURL(string url, System.Action retry)
        {
            if (Spoke.Native.Standalone.Application.UseNetworking)
            {
                UnityEngine.Application.OpenURL(url);
            }
            else
            {
                Retry(retry);
            }
        }
    }
}
