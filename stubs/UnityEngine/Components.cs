// Stand-in for Unity's built-in components. Nothing is drawn or heard: each keeps the state the
// game sets (the clip played, the text shown, the sound's volume) so that it can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	/// <summary>Legacy animation: plays clips by name; the last one played is kept.</summary>
	public class Animation : Behaviour
	{
		public string playing { get; private set; }

		public bool Play(string clip)
		{
			playing = clip;
			return true;
		}
		public void PlayQueued(string clip) { Play(clip); }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public Color startColor = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public void Play() { }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(p, Vector3.forward); }
	}

	/// <summary>Hits what the host says is under the finger (and its point), whatever the ray.</summary>
	public static class Physics
	{
		static GameObject s_under;
		static Vector3 s_point;

		public static void SetUnderFinger(GameObject go, Vector3 point)
		{
			s_under = go;
			s_point = point;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			if (s_under == null || !s_under.activeInHierarchy)
				return false;
			Collider c = s_under.GetComponent<Collider>() ?? s_under.AddComponent<BoxCollider>();
			hit.collider = c;
			hit.point = s_point;
			return true;
		}
	}

	public static class LayerMask
	{
		static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name)
		{
			int i = s_layers.IndexOf(name);
			if (i < 0)
			{
				s_layers.Add(name);
				i = s_layers.Count - 1;
			}
			return i;
		}
	}
}
