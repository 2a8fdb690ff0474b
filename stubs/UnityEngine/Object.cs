// Stand-in for Unity's UnityEngine.Object: names, Instantiate (deep copy of a GameObject tree),
// Destroy at the end of the frame, DontDestroyOnLoad, FindObjectOfType; a destroyed object == null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId = 1;
		readonly int m_id = s_nextId++;
		string m_name = string.Empty;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public int GetInstanceID() { return m_id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && m_destroyed); }
		public override int GetHashCode() { return m_id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			// Unity ignores DontDestroyOnLoad on a child object and warns; this stub instead marks
			// the root of the object's hierarchy, so the whole tree is kept.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.m_keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
						return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Component comp)
			{
				GameObject copy = Clone(comp.gameObject);
				return copy.m_components[comp.gameObject.m_components.IndexOf(comp)];
			}
			if (original is GameObject go)
				return Clone(go);
			Object o = (Object)original.MemberwiseClone();
			o.m_name = original.name + "(Clone)";
			return o;
		}

		// Copies the tree, then its components' fields with references inside the tree pointed at the copies.
		static GameObject Clone(GameObject src)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			if (root.activeInHierarchy)
				Engine.Activate(root);
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.m_activeSelf = src.m_activeSelf;
			go.m_placeholder = src.m_placeholder;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyPose(src.transform);
			if (parent != null)
				go.transform.SetParentRaw(parent);
			foreach (Component c in src.m_components)
			{
				if (c is Transform)
					continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.Attach(go);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.m_children.ToArray())
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(Behaviour) || t == typeof(MonoBehaviour))
				{
					if (t == typeof(Behaviour))
						((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
					continue;
				}
				// This stub copies every instance field, private and non-serialized ones included,
				// and shares lists and other class instances between the original and the clone;
				// Unity's Instantiate copies only serialized fields and deep-copies serialized
				// lists and classes.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.FieldType.IsValueType)
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
				return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a && !a.GetType().GetElementType().IsValueType)
			{
				var copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (v is Array va)
				return va.Clone();
			return v;
		}
	}
}
