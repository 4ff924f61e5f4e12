// Stand-in for the Unity engine (a plain stand-in, not a rebuild): MonoBehaviour and coroutines.
// Coroutines run as in Unity: StartCoroutine runs to the first yield at once; null, WaitForSeconds,
// WaitUntil, a Coroutine or an AsyncOperation resume after Update of a later frame;
// WaitForEndOfFrame at the end of the frame; a yielded IEnumerator runs nested. An exception ends
// the coroutine and is logged; deactivating or destroying the owner ends its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		protected AsyncOperation() { }
		internal static AsyncOperation Done() { return new AsyncOperation { done = true }; }
		public virtual bool isDone { get { return done; } }
		/// <summary>
		/// Here progress is only 0 before the operation is done and 1 after, unlike Unity, where
		/// loading operations report fractions in between.
		/// </summary>
		public virtual float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal object waiting;
		internal float resumeTime;
		internal int yieldFrame;
		internal int yieldStamp;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, startQueued, enabledCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			return Coroutines.Start(this, routine, null);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Coroutines.Start(this, (IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) Coroutines.Stop(routine); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.StopWhere(c => c.owner == this && c.routine == routine); }
		public void StopCoroutine(string methodName) { Coroutines.StopWhere(c => c.owner == this && c.methodName == methodName); }
		public void StopAllCoroutines() { Coroutines.StopWhere(c => c.owner == this); }
	}

	static class Coroutines
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		static int stamp;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + (owner ? owner.name : "") + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			c.stack.Push(routine);
			running.Add(c);
			Resume(c);
			return c;
		}

		internal static void Stop(Coroutine c) { c.done = true; }
		internal static void StopWhere(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in running.ToArray()) if (match(c)) c.done = true;
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine w in c.waiters.ToArray()) if (!w.done && w.waiting == c) Resume(w);
		}

		static void Resume(Coroutine c)
		{
			while (!c.done)
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
				c.waiting = y;
				c.yieldFrame = Time.frameCount;
				c.yieldStamp = ++stamp;
				if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
				if (y is Coroutine other && !other.done) other.waiters.Add(c);
				return;
			}
		}

		/// <summary>Resumes what waits for this phase: the frame's yields, or the end of the frame.</summary>
		internal static void Run(bool endOfFrame)
		{
			int phase = ++stamp;
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || c.yieldStamp >= phase) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (Ready(c, endOfFrame)) Resume(c);
			}
			running.RemoveAll(c => c.done);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waiting;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is Coroutine other) return other.done;
			if (c.yieldFrame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeTime;
			if (w is CustomYieldInstruction custom) return !custom.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}
	}

	/// <summary>Unity's messages, found by name on the script whatever their access.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (cache.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
				if (found != null) break;
			}
			return cache[(type, name, parameters)] = found;
		}

		internal static bool Has(MonoBehaviour b, string name) { return Find(b.GetType(), name, 0) != null; }

		/// <summary>Calls a message; an exception is logged as Unity logs it, and play goes on.</summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return;
			try
			{
				object result = m.Invoke(b, args.Length == 0 ? null : args);
				if (result is IEnumerator routine && b && b.gameObject.activeInHierarchy) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
		}
	}
}
