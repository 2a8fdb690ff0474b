using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player on a fresh device: the game booted through the host, driven by its commands.</summary>
public class GameRun : IDisposable
{
	public readonly string sDataPath = Path.Combine(Path.GetTempPath(), "neko-test-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter kOutput = new StringWriter();

	public GameRun()
	{
		Directory.CreateDirectory(sDataPath);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", sDataPath);
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		Host.Boot();
	}

	public CGameManager CGame { get { return CGameManager.Instance; } }
	public CGameDef kDef { get { return CGameManager.Instance.kDef; } }
	public _SceneMain kMain { get { return _SceneMain.Instance; } }

	/// <summary>The object at this path is there and shown.</summary>
	public static bool Active(string path) { return Host.Find(path).activeInHierarchy; }

	/// <summary>Runs host commands, one a line; returns what they showed.</summary>
	public string Do(string commands)
	{
		kOutput.GetStringBuilder().Clear();
		foreach (string line in commands.Split('\n'))
			Host.Run(line, kOutput);
		return kOutput.ToString();
	}

	/// <summary>From the boot through the title to the main scene's lobby.</summary>
	public GameRun ToLobby()
	{
		Do("wait 2.1\nkey\nwait 3.1");
		Assert.Equal(2, Application.loadedLevel);
		return this;
	}

	/// <summary>Boots again on the same device: the save is what remains.</summary>
	public void Restart()
	{
		Assert.Equal(0, Engine.exceptionCount);
		Engine.Reset();
		Host.Boot();
	}

	public void Dispose()
	{
		int iExceptions = Engine.exceptionCount;
		Engine.Reset();
		try { Directory.Delete(sDataPath, true); } catch (IOException) { }
		Assert.Equal(0, iExceptions);
	}
}
