// The Unity player's loop, as the stand-in runs it: the host (player/ or a test) registers scene
// setups, loads scenes and steps frames; Engine calls the message methods, runs coroutines and
// Invoke, destroys objects and switches scenes at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> s_awake = new HashSet<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> s_started = new HashSet<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> s_invokes = new List<InvokeCall>();
		static readonly List<KeyValuePair<Object, float>> s_destroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<int, Action> s_scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static int s_pendingLevel = -1;
		static bool s_inFrame;

		class InvokeCall { public MonoBehaviour owner; public string method; public float time; }

		/// <summary>Registers what scene n holds: run after the old scene's objects are gone.</summary>
		public static void RegisterScene(int level, Action setup) { s_scenes[level] = setup; }

		/// <summary>Forgets every object, timer and setting: a fresh player (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
				go.m_destroyed = true;
			}
			s_objects.Clear(); s_awake.Clear(); s_started.Clear(); s_coroutines.Clear();
			s_invokes.Clear(); s_destroy.Clear(); s_scenes.Clear(); s_methods.Clear();
			s_pendingLevel = -1;
			exceptionCount = 0;
			Application.loadedLevel = -1;
			Application.quitRequested = false;
			Time.Reset();
			Input.Clear();
			PlayerPrefs.Reload();
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static void Unregister(GameObject go) { s_objects.Remove(go); }
		internal static IEnumerable<GameObject> AllObjects() { return s_objects.Where(o => !o.m_destroyed).ToArray(); }
		/// <summary>Host side: the scene's root objects.</summary>
		public static GameObject[] Roots() { return s_objects.Where(o => !o.m_destroyed && o.transform.parent == null).ToArray(); }

		internal static bool IsAwake(MonoBehaviour mb) { return s_awake.Contains(mb); }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t))
					return t;
			}
			return null;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			s_methods[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a message method by name if the behaviour has one (with or without its argument).</summary>
		public static object CallMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null)
				return null;
			if (m.GetParameters().Length == 1 && value == null && m.GetParameters()[0].ParameterType.IsValueType)
				value = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		/// <summary>How many exceptions the game's scripts have thrown since the last Reset.</summary>
		public static int exceptionCount { get; private set; }

		// As in the Unity player, a script's exception is logged and the frame goes on.
		static void Report(Exception e)
		{
			exceptionCount++;
			Console.Error.WriteLine("[exception] " + e);
		}

		static void Message(MonoBehaviour mb, string name)
		{
			object r = CallMessage(mb, name, null);
			if (r is IEnumerator e)
				StartCoroutine(mb, e);
		}

		// Awake (and OnEnable) of one component on an active object.
		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.m_destroyed)
				return;
			if (s_awake.Add(mb))
				Message(mb, "Awake");
			if (mb.m_enabled && mb.gameObject.activeInHierarchy && !mb.m_destroyed)
				Message(mb, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (go.activeInHierarchy)
					Awaken(c);
			foreach (Transform ch in go.transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf && !ch.gameObject.m_destroyed)
					Activate(ch.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && s_awake.Contains(mb))
				{
					StopCoroutines(mb);
					if (mb.m_enabled)
						Message(mb, "OnDisable");
				}
			foreach (Transform ch in go.transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf)
					Deactivate(ch.gameObject);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			// At the frame's end, as in Unity, even when a host event between frames asks.
			s_destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform ch in go.transform.m_children.ToArray())
					DestroyNow(ch.gameObject);
				foreach (Component c in go.m_components.ToArray())
					DestroyNow(c);
				go.transform.SetParentRaw(null);
				go.m_destroyed = true;
				s_objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (s_awake.Contains(mb))
					{
						if (mb.m_enabled && mb.gameObject.activeInHierarchy)
							Message(mb, "OnDisable");
						Message(mb, "OnDestroy");
					}
					StopCoroutines(mb);
					CancelInvoke(mb);
					s_awake.Remove(mb);
					s_started.Remove(mb);
				}
				c.m_destroyed = true;
				// A Transform that reaches here on its own is only marked destroyed and stays in
				// its object's list; Unity refuses to destroy a Transform by itself and logs an
				// error.
				if (!(c is Transform))
					c.gameObject.m_components.Remove(c);
			}
			else
				obj.m_destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { m_routine = routine, m_owner = owner };
			s_coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
				if (co.m_owner == (object)owner)
				{
					co.m_done = true;
					s_coroutines.Remove(co);
				}
		}

		// Runs the coroutine up to its next yield.
		static void Advance(Coroutine co)
		{
			if (co.m_done)
				return;
			bool more;
			try
			{
				more = co.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				co.m_done = true;
				s_coroutines.Remove(co);
				Report(e);
				return;
			}
			if (!more)
			{
				co.m_done = true;
				s_coroutines.Remove(co);
				return;
			}
			object y = co.m_routine.Current;
			if (y is WaitForSeconds w)
				co.m_wait = Time.time + w.m_seconds;
			else if (y is IEnumerator nested)
				co.m_wait = StartCoroutine(co.m_owner, nested);
			else
				co.m_wait = y;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.m_wait)
			{
				case float until: return Time.time >= until;
				case Coroutine other: return other.m_done;
				case WWW www: return www.isDone;
				default: return true;
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			s_invokes.Add(new InvokeCall { owner = mb, method = method, time = Time.time + time });
		}
		internal static void CancelInvoke(MonoBehaviour mb)
		{
			s_invokes.RemoveAll(i => i.owner == (object)mb);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.m_enabled && s_awake.Contains(mb))
							list.Add(mb);
			return list;
		}

		/// <summary>One frame of dt seconds: Start, Update, coroutines, Invoke, LateUpdate, destroys, scene loads.</summary>
		public static void Step(float dt)
		{
			s_inFrame = true;
			try
			{
				Time.Advance(dt);
				foreach (MonoBehaviour mb in Live())
					if (!mb.m_destroyed && s_started.Add(mb))
						Message(mb, "Start");
				foreach (MonoBehaviour mb in Live())
					if (!mb.m_destroyed && s_started.Contains(mb))
						CallMessage(mb, "Update", null);
				// The list is taken after Update, so a coroutine started in this frame's Start or
				// Update that yields null, or a wait that is already over, is resumed again in
				// this same frame; in Unity such a coroutine resumes no sooner than the next
				// frame.
				foreach (Coroutine co in s_coroutines.ToArray())
					if (!co.m_done && !co.m_owner.m_destroyed && Ready(co))
						Advance(co);
				foreach (InvokeCall call in s_invokes.ToArray())
				{
					if (call.time > Time.time || !s_invokes.Contains(call))
						continue;
					s_invokes.Remove(call);
					if (!call.owner.m_destroyed)
						CallMessage(call.owner, call.method, null);
				}
				foreach (MonoBehaviour mb in Live())
					if (!mb.m_destroyed && s_started.Contains(mb))
						CallMessage(mb, "LateUpdate", null);
			}
			finally
			{
				s_inFrame = false;
				Input.EndFrame();
			}
			foreach (var d in s_destroy.ToArray())
				if (d.Value <= Time.time)
				{
					s_destroy.Remove(d);
					DestroyNow(d.Key);
				}
			if (s_pendingLevel >= 0)
			{
				int level = s_pendingLevel;
				s_pendingLevel = -1;
				LoadNow(level);
			}
		}

		/// <summary>Runs frames of dt seconds for this long.</summary>
		public static void Run(float seconds, float dt = 0.05f)
		{
			for (float t = 0; t < seconds - 0.0001f; t += dt)
				Step(dt);
		}

		internal static void LoadLevel(int level)
		{
			if (s_inFrame)
				s_pendingLevel = level;
			else
				LoadNow(level);
		}

		static void LoadNow(int level)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.transform.parent == null && !go.m_keep && !go.m_destroyed)
					DestroyNow(go);
			s_destroy.RemoveAll(d => d.Key.m_destroyed);
			Application.loadedLevel = level;
			if (s_scenes.TryGetValue(level, out Action setup))
				setup();
			// Only behaviours under objects kept across loads get OnLevelWasLoaded here, with the
			// level number; in Unity the behaviours of the newly loaded scene receive it as well.
			foreach (GameObject go in s_objects.ToArray())
				if (go.m_keep && !go.m_destroyed && go.transform.parent == null)
					foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
						CallMessage(mb, "OnLevelWasLoaded", level);
		}

		/// <summary>The host tells every behaviour that the app was paused or resumed.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Live())
				CallMessage(mb, "OnApplicationPause", paused);
		}

		/// <summary>
		/// This stub only sends OnApplicationQuit and keeps every object; when the Unity player
		/// quits, OnDisable and OnDestroy follow as its objects are torn down.
		/// </summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live())
				CallMessage(mb, "OnApplicationQuit", null);
		}
	}
}
