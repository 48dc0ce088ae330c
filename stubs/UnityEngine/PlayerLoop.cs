// Stand-in for the Unity engine (UnityEngine): PlayerLoop is the stand-in's own (Unity has no such
// class): it plays the engine's frames for the host (player/) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// One frame of 1/60 s: Start, Update, coroutines, LateUpdate; the objects marked by Destroy so
		// far go before the frame is drawn, as in Unity; OnGUI, WaitForEndOfFrame, then the objects
		// marked since go and the one-frame input is cleared.
		public static void Step()
		{
			Time.Advance();
			Coroutine.Phase(0);
			StartPending();
			Call("Update");
			Coroutine.Phase(1);
			Coroutine.ResumeAll(false);
			Coroutine.Phase(2);
			Call("LateUpdate");
			Object.DestroyPending();
			Call("OnGUI");
			Coroutine.Phase(3);
			Coroutine.ResumeAll(true);
			Coroutine.Phase(4);
			Object.DestroyPending();
			Input.EndFrame();
			Coroutine.Phase(9);
		}

		// ceil(seconds * 60) frames.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-3);
			for (int i = 0; i < frames; i++) Step();
		}

		// For tests: every object is forgotten (without calling scripts), the clock, input,
		// PlayerPrefs' loaded copy and the quit flag start over.
		public static void Reset()
		{
			Coroutine.Reset();
			Object.ForgetAll();
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
		}

		// Enabled components of active objects, in scene order.
		static List<Component> Live()
		{
			List<Component> live = new List<Component>();
			foreach (GameObject go in GameObject.s_scene)
				foreach (Component c in go.m_components) if (c.m_live && !c.m_destroyed) live.Add(c);
			return live;
		}

		// Start runs before a component's first Update; an IEnumerator Start runs as a coroutine.
		static void StartPending()
		{
			for (bool again = true; again; ) {
				again = false;
				foreach (Component c in Live()) {
					if (c.m_started || !c.m_live || c.m_destroyed) continue;
					c.m_started = again = true;
					IEnumerator routine = Component.Call(c, "Start") as IEnumerator;
					MonoBehaviour mb = c as MonoBehaviour;
					if (routine != null && mb != null) mb.StartCoroutine(routine);
				}
			}
		}

		static void Call(string method)
		{
			foreach (Component c in Live()) if (c.m_started && c.m_live && !c.m_destroyed) Component.Call(c, method);
		}
	}
}
