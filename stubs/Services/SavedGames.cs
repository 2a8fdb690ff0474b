// Stand-in for the Google Play Games saved-games (cloud save) service: each named save is a file in the folder cloud_saves under Application.persistentDataPath.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class SavedGames
{
	public static string folder
	{
		get { return Path.Combine(Application.persistentDataPath, "cloud_saves"); }
	}

	static string PathOf(string name)
	{
		foreach (char c in Path.GetInvalidFileNameChars())
			name = name.Replace(c, '_');
		return Path.Combine(folder, name + ".sav");
	}

	/// <summary>Writes (or replaces) the save called name. False if it could not be written.</summary>
	public static bool Save(string name, byte[] data)
	{
		try
		{
			Directory.CreateDirectory(folder);
			string path = PathOf(name);
			string tmp = path + ".tmp";
			File.WriteAllBytes(tmp, data ?? new byte[0]);
			File.Move(tmp, path, true);
			Console.WriteLine("[cloud] saved " + name + " (" + (data == null ? 0 : data.Length) + " bytes)");
			return true;
		}
		catch (IOException e)
		{
			Console.WriteLine("[cloud] save " + name + " failed: " + e.Message);
			return false;
		}
		catch (UnauthorizedAccessException e)
		{
			Console.WriteLine("[cloud] save " + name + " failed: " + e.Message);
			return false;
		}
	}

	public static bool Save(string name, string data)
	{
		return Save(name, Encoding.UTF8.GetBytes(data ?? string.Empty));
	}

	/// <summary>The save called name, or null when there is none.</summary>
	public static byte[] Load(string name)
	{
		string path = PathOf(name);
		if (!File.Exists(path))
			return null;
		return File.ReadAllBytes(path);
	}

	public static string LoadString(string name)
	{
		byte[] data = Load(name);
		return data == null ? null : Encoding.UTF8.GetString(data);
	}
}
