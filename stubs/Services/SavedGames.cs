// Stand-in for the Google Play Games saved-games (cloud save) service: each named save is a file in the folder cloud_saves under Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class SavedGames
{
	static string PathOf(string name)
	{
		string folder = Path.Combine(Application.persistentDataPath, "cloud_saves");
		Directory.CreateDirectory(folder);
		return Path.Combine(folder, name + ".sav");
	}

	/// <summary>Writes (or replaces) the save called name.</summary>
	public static bool Save(string name, string data)
	{
		File.WriteAllText(PathOf(name), data ?? string.Empty);
		Console.WriteLine("[cloud] saved " + name);
		return true;
	}

	/// <summary>The save called name, or null when there is none.</summary>
	public static string LoadString(string name)
	{
		string path = PathOf(name);
		return File.Exists(path) ? File.ReadAllText(path) : null;
	}
}
