// Stand-in for the Unity engine (a plain stand-in, not a rebuild): animation and sound.
// An AnimationClip has a length and may call a method of the animated object at a time, as a
// clip's AnimationEvent does; nothing is moved. An AudioClip is blank and only has a length; an
// AudioSource holds it and plays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
		public float length { get; set; } = 1f;
		public AnimationEvent[] events { get { return eventList.ToArray(); } }
		public void AddEvent(AnimationEvent e) { eventList.Add(e); }
	}

	public class Animation : Behaviour
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		AnimationClip playing;
		float playTime;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			clip.name = newName;
			m_Clips.Add(clip);
			if (m_Clip == null) m_Clip = clip;
		}
		public AnimationClip GetClip(string name) { return m_Clips.Find(c => c.name == name); }

		public bool Play() { return m_Clip != null && Play(m_Clip.name); }
		public bool Play(string animation)
		{
			AnimationClip found = GetClip(animation);
			if (found == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			playing = found;
			playTime = 0;
			return true;
		}
		public void Stop() { playing = null; }

		/// <summary>Advances the clip and calls the events whose time has come.</summary>
		internal override void EngineUpdate()
		{
			if (playing == null) return;
			AnimationClip current = playing;
			float from = playTime;
			playTime += Time.deltaTime;
			foreach (AnimationEvent e in current.events)
				if ((e.time > from || (from == 0 && e.time == 0)) && e.time <= playTime) gameObject.SendMessage(e.functionName);
			if (playing == current && playTime >= current.length) playing = null;
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int frequency { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] bool m_Loop;
		[SerializeField] float m_Volume = 1f;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = value; } }
		public void Play() { }
		public void Stop() { }
	}
}
