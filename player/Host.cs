using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the Unity player: runs frames and turns the typed commands into input.
/// Objects are named by their path from a root object, e.g. ui/panel_1/wait/btn_auto.
/// </summary>
public static class Host
{
	public const float Frame = 0.05f;

	/// <summary>Starts the game: scene setups registered, scene 0 loaded.</summary>
	public static void Boot()
	{
		Scenes.Register();
		Application.LoadLevel(0);
	}

	/// <summary>The object at this path, or null: unlike the game's lookups, the host makes nothing.</summary>
	public static GameObject Find(string path)
	{
		string[] parts = path.Trim('/').Split('/');
		foreach (GameObject go in Engine.Roots())
		{
			if (go.name != parts[0])
				continue;
			Transform t = go.transform;
			for (int i = 1; i < parts.Length && t != null; i++)
				t = Child(t, parts[i]);
			if (t != null)
				return t.gameObject;
		}
		return null;
	}

	// name[n]: the n-th active child of that name (a grid's clones all share one name).
	static Transform Child(Transform t, string name)
	{
		int n = 0, at = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
		if (at > 0)
		{
			n = int.Parse(name.Substring(at + 1, name.Length - at - 2));
			name = name.Substring(0, at);
		}
		foreach (Transform c in t)
			if (c.name == name && c.gameObject.activeSelf && n-- == 0)
				return c;
		foreach (Transform c in t)
			if (c.name == name)
				return c;
		return null;
	}

	public static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

	/// <summary>Runs one command line; what it shows goes to output. False when the player quits.</summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] args = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (args.Length == 0 || args[0].StartsWith("#"))
			return true;
		GameObject go;
		switch (args[0])
		{
			case "wait":
				Engine.Run(args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : Frame, Frame);
				break;
			case "key":
				Input.PressKey(args.Length > 1 ? Enum.Parse<KeyCode>(args[1], true) : KeyCode.None);
				Engine.Step(Frame);
				break;
			case "click":
			case "press":
			case "release":
				// A path may hold a space (btn_power up): the rest of the line is the path.
				if ((go = Need(new[] { args[0], string.Join(" ", args, 1, args.Length - 1) }, 1, output)) == null)
					break;
				if (args[0] == "click")
				{
					UICamera.Notify(go, "OnPress", true);
					UICamera.Notify(go, "OnPress", false);
					if (!UICamera.Notify(go, "OnClick", null))
						output.WriteLine("(not clickable now: " + args[1] + ")");
				}
				else
					UICamera.Notify(go, "OnPress", args[0] == "press");
				Engine.Step(Frame);
				break;
			case "type":
				// Text typed into an NGUI input field: its label holds what was typed.
				if ((go = Need(args, 1, output)) != null)
					go.GetComponent<UILabel>().text = args.Length > 2 ? args[2] : "";
				break;
			case "touch":
				if ((go = Need(args, 1, output)) == null)
					break;
				Touch(go, go, args.Length > 2 ? float.Parse(args[2], CultureInfo.InvariantCulture) : Frame);
				break;
			case "drag":
				GameObject from = Need(args, 1, output), to = Need(args, 2, output);
				if (from != null && to != null)
					Touch(from, to, 0.5f);
				break;
			case "drop":
				GameObject what = Need(args, 1, output), onto = Need(args, 2, output);
				if (what != null && onto != null)
				{
					UICamera.Notify(what, "OnPress", true);
					UICamera.Notify(onto, "OnDrop", what);
					UICamera.Notify(what, "OnPress", false);
					Engine.Step(Frame);
				}
				break;
			case "show":
				Show(args.Length > 1 ? Find(args[1]) : null, output);
				break;
			case "level":
				output.WriteLine("level " + Application.loadedLevel);
				break;
			case "pause":
			case "resume":
				Engine.Pause(args[0] == "pause");
				break;
			case "quit":
				Engine.Quit();
				return false;
			default:
				output.WriteLine("unknown command: " + args[0]);
				break;
		}
		return !Application.quitRequested;
	}

	static GameObject Need(string[] args, int i, TextWriter output)
	{
		GameObject go = args.Length > i ? Find(args[i]) : null;
		if (go == null)
			output.WriteLine("no object: " + (args.Length > i ? args[i] : "(none)"));
		return go;
	}

	// The finger goes down on one scene object, moves (or holds) for a while, and comes up on another.
	static void Touch(GameObject down, GameObject up, float seconds)
	{
		Physics.SetUnderFinger(down, down.transform.position);
		Input.Mouse(Vector3.zero, true, true, false);
		Engine.Step(Frame);
		int frames = Math.Max(1, (int)Math.Round(seconds / Frame));
		for (int i = 1; i <= frames; i++)
		{
			GameObject under = i * 2 >= frames ? up : down;
			Physics.SetUnderFinger(under, Vector3.Lerp(down.transform.position, up.transform.position, (float)i / frames));
			Input.Mouse(new Vector3(0, -i * 10, 0), false, true, false);
			Engine.Step(Frame);
		}
		Input.Mouse(new Vector3(0, -frames * 10, 0), false, false, true);
		Engine.Step(Frame);
		Physics.SetUnderFinger(null, Vector3.zero);
	}

	// The active labels (with their paths) and the system popup's text.
	static void Show(GameObject under, TextWriter output)
	{
		var sb = new StringBuilder();
		foreach (GameObject root in under != null ? new[] { under } : Engine.Roots())
		{
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
				if (!string.IsNullOrEmpty(label.text))
					sb.AppendLine(Path(label.transform) + ": " + label.text.Replace("\n", " / "));
			foreach (TextMesh mesh in root.GetComponentsInChildren<TextMesh>())
				if (!string.IsNullOrEmpty(mesh.text))
					sb.AppendLine("[system] " + mesh.text.Replace("\n", " / "));
		}
		output.Write(sb.ToString());
	}
}
