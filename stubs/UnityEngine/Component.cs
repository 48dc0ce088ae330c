// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour, with the
// script lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy found by reflection on the
// script's class, any access) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		// m_live: OnEnable called and OnDisable not since, i.e. enabled on an active object.
		internal bool m_awoken, m_live, m_started;
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }

		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.m_awoken = c.m_live = c.m_started = false;
			return c;
		}

		// Awake on first activity, then OnEnable / OnDisable as the enabled and active states change.
		internal static void Refresh(Component c)
		{
			if (c.m_destroyed) return;
			if (!c.m_awoken && c.m_gameObject.activeInHierarchy) { c.m_awoken = true; Call(c, "Awake"); }
			Behaviour b = c as Behaviour;
			bool live = c.m_gameObject.activeInHierarchy && (b == null || b.enabled) && !c.m_destroyed;
			if (live && !c.m_live) { c.m_live = true; Call(c, "OnEnable"); }
			else if (!live) Disable(c);
		}

		internal static void Disable(Component c)
		{
			if (c.m_live) { c.m_live = false; Call(c, "OnDisable"); }
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !c.m_gameObject.activeInHierarchy) mb.StopAllCoroutines();
		}

		// Calls a lifecycle method without parameters, if the class has one.
		internal static object Call(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			return m == null ? null : Invoke(c, m, null);
		}

		// The most derived instance method `name` with `args` parameters (args 1 also takes one
		// without parameters; args -1 takes either, preferring none).
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, args);
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(flags)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == Math.Max(args, 0)) { found = m; break; }
					if (n <= 1 && args != 0 && found == null) found = m;
				}
			}
			s_methods[key] = found;
			return found;
		}

		// An exception is logged and ends only this call, as in Unity.
		internal static object Invoke(Component c, MethodInfo m, object arg)
		{
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			} catch (ArgumentException e) {
				Debug.LogError(e);
			}
			return null;
		}
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; if (m_gameObject != null) Refresh(this); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine at once up to its first yield.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}

		public void StopAllCoroutines() { Coroutine.StopAll(this); }
	}
}
