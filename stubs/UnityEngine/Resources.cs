// Stand-in for Unity's Resources and assets: a TextAsset from the game's Resources folder when the
// file exists; art, sound and prefabs are not shipped, so anything else is a blank placeholder.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string dir = Path.GetDirectoryName(Path.Combine(Root, path));
				if (Directory.Exists(dir))
					foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
						return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
				if (type == typeof(TextAsset))
					return null;
			}
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject))
				return new GameObject(name, true) { m_placeholder = true, m_keep = true, m_activeSelf = true }.AsPrefab();
			if (type == typeof(AudioClip))
				return new AudioClip { name = name };
			return new Texture2D(1, 1) { name = name };
		}
	}

	public class TextAsset : Object
	{
		readonly string m_text;
		public TextAsset(string text) { m_text = text; }
		public string text { get { return m_text; } }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}
}
