// Stand-in for Unity's Transform: parent and children, positions (no rotation applied to children),
// scale, local rotation; Find/FindChild (and GetChild on a placeholder) make a blank placeholder child where the scene would have one.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_children = new List<Transform>();
		Transform m_parent;
		Vector3 m_localPosition;
		Vector3 m_localScale = Vector3.one;
		Quaternion m_localRotation = Quaternion.identity;

		internal void CopyPose(Transform t)
		{
			m_localPosition = t.m_localPosition;
			m_localScale = t.m_localScale;
			m_localRotation = t.m_localRotation;
		}

		internal void SetParentRaw(Transform p)
		{
			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null)
				p.m_children.Add(this);
		}

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			SetParentRaw(p);
			if (worldPositionStays)
				position = world;
			bool now = gameObject.activeInHierarchy;
			if (!was && now)
				Engine.Activate(gameObject);
			else if (was && !now)
				Engine.Deactivate(gameObject);
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index)
		{
			while (gameObject.m_placeholder && m_children.Count <= index)
			{
				var go = new GameObject(m_children.Count.ToString()) { m_placeholder = true };
				go.transform.SetParentRaw(this);
				if (go.activeInHierarchy)
					Engine.Activate(go);
			}
			return m_children[index];
		}
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		Vector3 WorldScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.WorldScale, m_localScale); } }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.position + Vector3.Scale(m_parent.WorldScale, m_localPosition); }
			set
			{
				if (m_parent == null) { m_localPosition = value; return; }
				Vector3 s = m_parent.WorldScale, d = value - m_parent.position;
				m_localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

		/// <summary>
		/// This adds straight to the local position, so the move is scaled by the parent and
		/// ignores rotation; Unity's Translate moves in world units along the object's own axes.
		/// </summary>
		public void Translate(Vector3 v) { m_localPosition += v; }

		/// <summary>The child at this path, or else a blank placeholder made there.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.name == part && !c.gameObject.m_destroyed) { next = c; break; }
				// A missing name makes a placeholder here, whereas Unity's Find returns null.
				if (next == null)
				{
					var go = new GameObject(part) { m_placeholder = true };
					go.transform.SetParentRaw(t);
					if (go.activeInHierarchy)
						Engine.Activate(go);
					next = go.transform;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}
}
