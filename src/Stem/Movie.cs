/*
 * Plays the animation clip named movie once Core is ready, loading Core for id if it is absent.
 * Skipping stops the clip and goes straight to the next scene through the same completion method.
 */
using System.Collections;
using UnityEngine;

namespace Stem
{
    public class Movie : MonoBehaviour
    {
        [SerializeField] SceneStatus.ID id;
        [SerializeField] SceneStatus.ID next;
        [SerializeField] Animation anime;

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

            StartAnime();
        }

        void OnDestroy()
        {
            anime = null;
        }

        void StartAnime()
        {
            anime.Play("movie");
        }

        void OnCompleteAnime()
        {
            Core.instance.SetScene(next);
        }

        public void OnClickedSkip()
        {
            anime.Stop();

            // Shares OnCompleteAnime, so skipping and finishing end in the same scene change.
            OnCompleteAnime();
        }
    }
}
