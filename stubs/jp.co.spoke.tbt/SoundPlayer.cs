// Stand-in for the studio's shared toolkit jp.co.spoke.tbt (not in this repository):
// the sound player that sits in the "core" scene. Clips are loaded by name from Resources and
// played on AudioSources of its own; a callback runs when the clip has played to its end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.spoke.tbt.sound
{
    public class SoundPlayer : MonoBehaviour
    {
        public static SoundPlayer instance;

        /// <summary>AudioSources of its own, one per sound playing at the same time.</summary>
        readonly List<AudioSource> sources = new List<AudioSource>();
        /// <summary>Sources that are playing a clip to its end, with the routine that waits for it.</summary>
        readonly Dictionary<AudioSource, Coroutine> waits = new Dictionary<AudioSource, Coroutine>();

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this) instance = null;
        }

        /// <summary>
        /// Plays the clip Resources/name once; done runs when it has ended (or at once if there is
        /// no such clip).
        /// </summary>
        public void PlaySound(string name, Action done = null)
        {
            AudioClip clip = string.IsNullOrEmpty(name) ? null : Resources.Load<AudioClip>(name);
            if (clip == null)
            {
                Debug.LogFormat("[SoundPlayer] no clip \"{0}\"", name);
                if (done != null) done();
                return;
            }
            AudioSource source = sources.Find(s => s != null && !waits.ContainsKey(s));
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
                sources.Add(source);
            }
            source.clip = clip;
            source.loop = false;
            PlaySound(source, done);
        }

        /// <summary>
        /// Plays the given source as it is set up (a looping BGM keeps playing); done runs at the
        /// end of a source that does not loop.
        /// </summary>
        public void PlaySound(AudioSource source, Action done = null)
        {
            if (source == null)
            {
                if (done != null) done();
                return;
            }
            CancelWait(source);
            source.Play();
            if (source.loop) return;
            if (source.clip == null)
            {
                if (done != null) done();
                return;
            }
            waits[source] = StartCoroutine(WaitEnd(source, source.clip.length, done));
        }

        /// <summary>Stops the source; a pending done callback of it is dropped.</summary>
        public void StopSound(AudioSource source)
        {
            if (source == null) return;
            CancelWait(source);
            source.Stop();
        }

        /// <summary>Plays the clip and ends when the clip has ended.</summary>
        public IEnumerator PlaySoundRoutine(string name)
        {
            bool end = false;
            PlaySound(name, () => end = true);
            while (!end) yield return null;
        }

        IEnumerator WaitEnd(AudioSource source, float length, Action done)
        {
            yield return new WaitForSeconds(length);
            waits.Remove(source);
            if (source != null) source.Stop();
            if (done != null) done();
        }

        void CancelWait(AudioSource source)
        {
            Coroutine wait;
            if (waits.TryGetValue(source, out wait))
            {
                if (wait != null) StopCoroutine(wait);
                waits.Remove(source);
            }
        }
    }
}
