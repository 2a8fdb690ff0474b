using System;

/// <summary>The start: boots the game and reads the host's commands, one a line, from stdin.</summary>
public static class Program
{
	public static int Main()
	{
		Host.Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Run(line, Console.Out))
				break;
		return 0;
	}
}
