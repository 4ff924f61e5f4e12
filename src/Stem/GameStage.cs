/*
 * Base for scene stages. Awake waits one frame, loads Core for this stage's id if none exists,
 * then calls InitStage, which waits for SoundPlayer and starts the bgm. Delay, ChangeStage and
 * subclasses share one coroutine handle, which TermStage stops together with the bgm. ClearRecipe
 * records order progress and sets the GameManager flags that OrderStage.InitStage reads.
 */
using System;
using System.Collections;
using UnityEngine;
using jp.co.spoke.tbt.sound;

namespace Stem
{
    public abstract class GameStage : MonoBehaviour
    {
        [SerializeField] SceneStatus.ID id;
        [SerializeField] protected AudioSource bgm;
        /// <summary>
        /// Holds only the most recently started tracked coroutine, and each new Delay or
        /// ChangeStage replaces it. TermStage can therefore stop only that last one.
        /// </summary>
        protected Coroutine coroutine;

        protected void Delay(Action cbk, float delay)
        {
            coroutine = StartCoroutine(DelayRoutine(cbk, delay));
        }

        IEnumerator DelayRoutine(Action cbk, float delay)
        {
            yield return new WaitForSeconds(delay);

            if (cbk != null)
            {
                cbk();
            }
        }

        //StageのonOff
        public virtual bool Enabled { get; protected set; }

        protected virtual void Awake()
        {
            StartCoroutine(AwakeRoutine());
        }

        IEnumerator AwakeRoutine()
        {
            yield return null;

            if (Core.instance == null)
            {
                yield return Core.LoadCore(id);
            }

            if (SoundPlayer.instance == null)
            {
                yield return null;
            }

            InitStage();
        }

        protected virtual void OnDestroy()
        {
            bgm = null;
        }

        public virtual void InitStage()
        {
            // Started by name, so renaming InitStageRoutine breaks this call at run time rather
            // than at compile time.
            StartCoroutine("InitStageRoutine");
        }

        IEnumerator InitStageRoutine()
        {
            while (SoundPlayer.instance == null)
            {
                yield return null;
            }

            PlayBGM();
        }

        public virtual void TermStage()
        {
            if (coroutine != null) StopCoroutine(coroutine);
            coroutine = null;

            StopBGM();
        }

        public virtual void PlayBGM()
        {
            SoundPlayer.instance.PlaySound(bgm, null);
        }

        public virtual void StopBGM()
        {
            SoundPlayer.instance.StopSound(bgm);
        }

        protected void ChangeStage(SceneStatus.ID id, bool fade = true, Action func = null)
        {
            coroutine = StartCoroutine(ChangeStageCoroutine(id, fade, func));
        }

        protected void ChangeStage(SceneStatus.ID id, Action func)
        {
            coroutine = StartCoroutine(ChangeStageCoroutine(id, true, func));
        }

        IEnumerator ChangeStageCoroutine(SceneStatus.ID id, bool fade, Action func)
        {
            // WaitForEndOfFrame resumes after the current frame has rendered, so the scene switch
            // comes after every handler of this frame has run.
            yield return new WaitForEndOfFrame();

            Core.instance.SetScene(id, fade, func);
        }

        public void OnClickedTop()
        {
            Enabled = false;

            SoundPlayer.instance.PlaySound("SE_CLICK");

            // One-shot handler: when the quit dialog closes, the stage is re-enabled and the
            // handler clears itself, so later closes do not touch this stage.
            UI.instance.OnClose = () => { Enabled = true; UI.instance.OnClose = null; };

            UI.instance.OpenQuitDialog();
        }

        public void ClearRecipe()
        {
            // Progress advances only when an uncleared order in Order mode gets a VeryGood result.
            // Repeats and other results change nothing.
            if (GameManager.playMode == PlayMode.Order && !ProgressManager.GetIsClear(OrderManager.currentOrder.id) && ResultManager.result == Result.VeryGood)
            {
                // This is read before saving: it is true when progress was below Chara8Open, and
                // OrderStage.InitStage uses it to show the new-character dialog.
                GameManager.isOpenChara = ProgressManager.LoadProgress() < ProgressStatus.ID.Chara8Open;

                ProgressManager.SaveProgress(OrderManager.currentOrder.id);

                GameManager.isComplete = ProgressManager.LoadProgress() == ProgressStatus.ID.Complete;

                Debug.LogFormat("{0} / {1}", GameManager.isOpenChara, GameManager.isComplete);
            }
        }
    }
}
