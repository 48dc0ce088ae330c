// Stand-in for the Unity engine (UnityEngine): GameObject with its components, Unity 3 `active`
// (own flag; an object runs only when it and all its parents are active), tags, Find and
// SendMessage; and the enum SendMessageOptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		// Scene objects in creation order; assets (Resources.Load placeholders) are not here.
		internal static readonly List<GameObject> s_scene = new List<GameObject>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_inScene;
		bool m_active = true;
		Transform m_transform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, true) {}
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = Attach(new Transform());
			if (inScene) Enter();
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool active
		{
			get { return m_active; }
			set { m_active = value; Refresh(this); }
		}

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent) if (!t.gameObject.m_active) return false;
				return m_inScene && !m_destroyed;
			}
		}

		public void SetActiveRecursively(bool state)
		{
			List<GameObject> all = new List<GameObject>();
			Collect(all);
			foreach (GameObject go in all) go.m_active = state;
			Refresh(this);
		}

		public void SampleAnimation(AnimationClip clip, float time) {}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// The class is found by name among the loaded assemblies' Component classes.
		public Component AddComponent(string className)
		{
			Type type;
			if (!s_types.TryGetValue(className, out type)) {
				type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(TypesOf)
					.FirstOrDefault(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
				s_types[className] = type;
			}
			if (type == null) { Debug.LogError("AddComponent: no component class named " + className); return null; }
			return AddComponent(type);
		}

		static IEnumerable<Type> TypesOf(Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
		}

		Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Component.Refresh(c);
			return c;
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.m_gameObject = this;
			m_components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() where T : Component { return m_components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		// Without includeInactive, an object whose own `active` is off is skipped with its children.
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<GameObject> all = new List<GameObject>();
			Collect(all, !includeInactive);
			return all.SelectMany(go => go.m_components.OfType<T>()).ToArray();
		}

		internal void Collect(List<GameObject> list, bool activeOnly = false)
		{
			if (activeOnly && !m_active) return;
			list.Add(this);
			foreach (Transform t in m_transform.m_children.ToArray()) t.gameObject.Collect(list, activeOnly);
		}

		public static GameObject Find(string name)
		{
			return s_scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return s_scene.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Calls the method on every component (any access, 0 or 1 parameter); an IEnumerator result
		// runs as a coroutine of that component. Inactive objects receive nothing.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy) {
				foreach (Component c in m_components.ToArray()) {
					MethodInfo m = Component.FindMethod(c.GetType(), methodName, value != null ? 1 : -1);
					if (m == null) continue;
					received = true;
					IEnumerator routine = Component.Invoke(c, m, value) as IEnumerator;
					MonoBehaviour mb = c as MonoBehaviour;
					if (routine != null && mb != null) mb.StartCoroutine(routine);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// A copy of this object, its components (fields copied) and children, not yet in the scene.
		internal GameObject Clone(Transform parent)
		{
			GameObject g = new GameObject(name, false);
			g.m_active = m_active;
			g.tag = tag;
			Transform t = g.m_transform;
			t.localPosition = m_transform.localPosition;
			t.localRotation = m_transform.localRotation;
			t.localScale = m_transform.localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (Component c in m_components) if (!(c is Transform)) g.Attach(c.Copy());
			foreach (Transform child in m_transform.m_children) child.gameObject.Clone(t);
			return g;
		}

		// Puts this object and its children in the scene.
		internal void Enter()
		{
			List<GameObject> all = new List<GameObject>();
			Collect(all);
			foreach (GameObject go in all) if (!go.m_inScene) { go.m_inScene = true; s_scene.Add(go); }
		}

		// Brings every component below `root` in line with its active/enabled state.
		internal static void Refresh(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			root.Collect(all);
			foreach (GameObject go in all) foreach (Component c in go.m_components.ToArray()) Component.Refresh(c);
		}
	}
}
