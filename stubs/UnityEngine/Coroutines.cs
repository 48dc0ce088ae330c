// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait on, with the
// stand-in's own scheduler that PlayerLoop drives.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	// Waits scaled game time (Time.time).
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// Scenes are not loaded and nothing is unloaded: an operation is done at once.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	// A running routine of a MonoBehaviour. Any yielded value other than WaitForSeconds,
	// WaitForEndOfFrame, a Coroutine or an IEnumerator (run as a nested coroutine) waits one frame.
	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> s_running = new List<Coroutine>();
		static int s_stamp;	// Time.frameCount * 10 + the phase of the frame (PlayerLoop)

		readonly MonoBehaviour m_owner;
		readonly IEnumerator m_routine;
		object m_wait;
		int m_stamp;		// s_stamp when it yielded
		float m_until;		// Time.time it waits for
		bool m_done;
		bool m_failed;		// ended by an exception

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			s_running.Add(c);
			c.Resume();
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_running) if (ReferenceEquals(c.m_owner, owner)) c.m_done = true;
			s_running.RemoveAll(c => c.m_done);
		}

		internal static void Phase(int phase) { s_stamp = Time.frameCount * 10 + phase; }

		// Resumes, once, every routine whose wait is over: the frame's own (endOfFrame false) or
		// WaitForEndOfFrame.
		internal static void ResumeAll(bool endOfFrame)
		{
			foreach (Coroutine c in s_running.ToArray())
				if (!c.m_done && c.m_stamp < s_stamp && c.Ready(endOfFrame)) c.Resume();
		}

		internal static void Reset()
		{
			foreach (Coroutine c in s_running) c.m_done = true;
			s_running.Clear();
			s_stamp = 0;
		}

		bool Ready(bool endOfFrame)
		{
			if (m_wait is WaitForEndOfFrame) return endOfFrame;
			Coroutine nested = m_wait as Coroutine;
			if (nested != null && nested.m_failed) {
				End(true);
				return false;
			}
			return !endOfFrame && m_stamp / 10 < Time.frameCount && (nested == null || nested.m_done) && Time.time >= m_until;
		}

		void Resume()
		{
			bool more, failed = false;
			m_wait = null;
			try {
				more = m_routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				more = false;
				failed = true;
			}
			if (m_done) return;
			if (!more) End(failed);
			else Wait();
		}

		// A routine that waited for this one goes on at once, as in Unity; after an exception it
		// is never resumed.
		void End(bool failed)
		{
			m_done = true;
			m_failed = failed;
			s_running.Remove(this);
			foreach (Coroutine c in s_running.ToArray()) {
				if (c.m_wait != this || c.m_done) continue;
				if (failed) c.End(true);
				else c.Resume();
			}
		}

		void Wait()
		{
			object y = m_routine.Current;
			IEnumerator nested = y as IEnumerator;
			if (nested != null) y = m_owner.StartCoroutine(nested);
			WaitForSeconds w = y as WaitForSeconds;
			m_until = w != null ? Time.time + w.m_seconds : 0f;
			m_stamp = s_stamp;
			m_wait = y;
		}
	}
}
