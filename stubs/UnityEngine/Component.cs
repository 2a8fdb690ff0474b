// Stand-in for Unity's Component, Behaviour and MonoBehaviour: coroutines, Invoke and the message
// methods (Awake, OnEnable, Start, Update, OnDisable, OnDestroy...) that Engine calls.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject m_gameObject;

		internal virtual void Attach(GameObject go)
		{
			m_gameObject = go;
			go.m_components.Add(this);
		}

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy && Engine.IsAwake(mb))
					Engine.CallMessage(mb, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal object m_wait;
		internal bool m_done;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Every overload here starts the routine on any behaviour, even one whose object is
		/// inactive; Unity refuses to start a coroutine on an inactive object and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Engine.CallMessage(this, methodName, value);
			return r is IEnumerator e ? Engine.StartCoroutine(this, e) : null;
		}
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

}
