// Stand-in for Unity's GameObject. Objects that the unwritten scenes would hold are blank placeholders:
// Find makes one where nothing is found, and GetComponent on a placeholder adds the asked component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_placeholder;
		internal bool m_keep;
		Transform m_transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.Attach(this);
			Engine.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return m_activeSelf && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (!was && activeInHierarchy)
				Engine.Activate(this);
			else if (was && !activeInHierarchy)
				Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			if (activeInHierarchy)
				Engine.Awaken(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			// Where Unity's GetComponent gives null, a placeholder gets a new component of the
			// asked concrete type, added and returned.
			if (m_placeholder && !type.IsAbstract && type != typeof(Component) && !type.IsInterface)
				return AddComponent(type);
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (c.GetType().Name == type && !c.m_destroyed)
					return c;
			if (m_placeholder)
			{
				Type t = Engine.FindType(type);
				if (t != null)
					return AddComponent(t);
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components)
				if (c is T t && !c.m_destroyed)
					list.Add(t);
			foreach (Transform ch in go.transform.m_children)
				Collect(ch.gameObject, list, includeInactive);
		}

		/// <summary>
		/// Here each MonoBehaviour gets the call even on an inactive object, and a message that no
		/// component handles is dropped silently; Unity skips inactive objects and by default logs
		/// an error for a message with no receiver.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb)
					Engine.CallMessage(mb, method, value);
		}

		/// <summary>The active object with this name or path, or else a blank placeholder made there.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy)
					continue;
				if (parts.Length == 1)
					return go;
				Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null)
					return t.gameObject;
			}
			foreach (GameObject go in Engine.AllObjects())
				if (go.name == parts[parts.Length - 1] && go.activeInHierarchy && parts.Length == 1)
					return go;
			// Unity's Find gives null when nothing matches.
			var made = new GameObject(parts[0]) { m_placeholder = true };
			return parts.Length == 1 ? made : made.transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		// A loaded prefab is an asset, not a scene object: kept out of Find and of scene loads.
		internal GameObject AsPrefab()
		{
			Engine.Unregister(this);
			return this;
		}

		/// <summary>Host side: a blank object standing for one of the unwritten scene's objects.</summary>
		public static GameObject Placeholder(string name)
		{
			return new GameObject(name) { m_placeholder = true };
		}
	}
}
