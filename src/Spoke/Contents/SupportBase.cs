/*
 * Shared base for support pages. OnHome switches Core to the Top scene, and OnSubmit gates an
 * action behind the child-lock dialog on Support.instance. OnSelectDialog forwards a message to
 * the select dialog, and Retry calls an action again after 0.1 seconds. A passed child lock sets
 * isUnlock, which then stays set for the life of the component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spoke.Native;
using Spoke.Project;
using jp.co.spoke.tbt.button.ui;


namespace Spoke.Contents
{
    public class SupportBase : MonoBehaviour
    {
        [HideInInspector]
        protected bool isUnlock;

        #region Base
        /// <summary>
        /// トップへ戻る処理
        /// </summary>
        public virtual void OnHome()
        {
            Stem.Core.instance.SetScene(SceneStatus.ID.Top);
        }

        /// <summary>
        /// 決定ボタンが押されたときの決定判定（基本子門で使う）
        /// </summary>
        protected void OnSubmit(Action<bool> cbk = null)
        {
            // After one successful unlock, every later call reports true at once without showing
            // the dialog; cbk may be null.
            if (isUnlock)
            {
                if (cbk != null) cbk(true);
                return;
            }

            // A false result is passed on and leaves isUnlock unchanged, so the next call shows
            // the dialog again.
            Support.instance.childlock.Show((f) => {
                if (f)isUnlock = true;
                if (cbk != null) cbk(f);
            });
        }
        #endregion

        #region Dialog
        /// <summary>
        /// 選択肢のダイアログを送って処理を返す
        /// </summary>
        protected void OnSelectDialog(SelectDialogMessage msg, Action<bool> cbk)
        {
            Dialog.ShowSelectDialog(msg.title, msg.body, msg.yes, msg.no, (f) =>
                {
                    if (cbk != null) cbk(f);
                });
        }
        #endregion

        #region Retry
        /// <summary>
        /// 処理を渡して再生する
        /// </summary>
        protected void Retry(Action cbk)
        {
            StartCoroutine(RetryProc(cbk));
        }
        protected IEnumerator RetryProc(Action cbk)
        {
            // The retried action runs from a coroutine on this component, so it never runs if the
            // component is disabled or destroyed first.
            yield return new WaitForSeconds(0.1f);
            if (cbk != null) cbk();
        }
        #endregion
    }
}
