// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with
// Unity's null test (a destroyed object equals null), Instantiate, Destroy at the end of the frame
// and the scene searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		string m_name = "";
		static readonly List<Object> s_pending = new List<Object>();

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : m_name; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else m_name = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.m_name = original.name + "(Clone)";
				return copy;
			}
			GameObject clone = go.Clone(null);
			clone.name = go.name + "(Clone)";
			clone.transform.localPosition = go.transform.position;
			clone.transform.localRotation = go.transform.rotation;
			clone.Enter();
			GameObject.Refresh(clone);
			return comp == null ? (Object)clone : clone.m_components[go.m_components.IndexOf(comp)];
		}

		// Marks the object; it goes at the end of the frame (PlayerLoop.Step).
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !s_pending.Contains(obj)) s_pending.Add(obj);
		}

		/// <summary>
		/// Does nothing in this stub; in Unity the object is kept when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// Active scene objects of the type; the array's element type is the type asked, as in Unity.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.s_scene) {
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		internal static void DestroyPending()
		{
			while (s_pending.Count > 0) {
				Object o = s_pending[0];
				s_pending.RemoveAt(0);
				DestroyNow(o);
			}
			GameObject.s_scene.RemoveAll(go => go.m_destroyed);
		}

		static void DestroyNow(Object o)
		{
			if (IsNull(o)) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null) {
				List<GameObject> all = new List<GameObject>();
				go.Collect(all);
				foreach (GameObject g in all) foreach (Component c in g.m_components.ToArray()) Component.Disable(c);
				foreach (GameObject g in all) {
					foreach (Component c in g.m_components.ToArray()) DestroyComponent(c);
					g.m_destroyed = true;
				}
				Transform parent = go.transform.m_parent;
				if (parent != null) parent.m_children.Remove(go.transform);
			} else if (comp != null) {
				// Destroying a Transform is silently ignored in this stub; Unity refuses it too
				// but logs an error telling to destroy the game object instead.
				if (comp is Transform) return;
				Component.Disable(comp);
				DestroyComponent(comp);
				comp.gameObject.m_components.Remove(comp);
			} else o.m_destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_awoken) Component.Call(c, "OnDestroy");
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) mb.StopAllCoroutines();
			c.m_destroyed = true;
		}

		internal void Forget()
		{
			m_destroyed = true;
			GameObject go = this as GameObject;
			if ((object)go != null) foreach (Component c in go.m_components) c.m_destroyed = true;
		}

		// PlayerLoop.Reset: every object is forgotten at once, without calling scripts.
		internal static void ForgetAll()
		{
			foreach (GameObject go in GameObject.s_scene) go.Forget();
			GameObject.s_scene.Clear();
			s_pending.Clear();
		}
	}
}
