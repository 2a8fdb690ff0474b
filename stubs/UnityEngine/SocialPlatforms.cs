// Stand-in for Unity's Social API (Google Play Games sign-in and leaderboards): one local user, who signs in at once; reported scores are kept in leaderboards.txt under Application.persistentDataPath (the user's best per board) and ranked from there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		long value { get; }
		int rank { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		IScore localUserScore { get; }
		void LoadScores(Action<bool> callback);
	}

	class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("[social] signed in as Player");
			if (callback != null)
				callback(true);
		}
	}

	class Score : IScore
	{
		public long value { get; set; }
		public int rank { get; set; }
	}

	class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public IScore localUserScore { get; private set; } = new Score();

		/// <summary>Ranks the kept scores of this board and fills localUserScore.</summary>
		public void LoadScores(Action<bool> callback)
		{
			if (!Social.localUser.authenticated)
			{
				if (callback != null)
					callback(false);
				return;
			}
			List<Score> ranked = Social.Ranked(id);
			localUserScore = ranked.Count > 0 ? ranked[0] : new Score();
			if (callback != null)
				callback(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser s_user = new LocalUser();

		public static ILocalUser localUser { get { return s_user; } }

		static string File_ { get { return Path.Combine(Application.persistentDataPath, "leaderboards.txt"); } }

		/// <summary>Keeps score as the local user's score on board when it beats the one kept. Fails when not signed in.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!s_user.authenticated || string.IsNullOrEmpty(board))
			{
				Console.WriteLine("[social] report " + score + " to " + board + ": not signed in");
				if (callback != null)
					callback(false);
				return;
			}

			Dictionary<string, long> kept = Read();
			if (!kept.ContainsKey(board) || score > kept[board])
				kept[board] = score;
			var lines = new List<string>();
			foreach (var pair in kept)
				lines.Add(pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(File_, lines);

			if (callback != null)
				callback(true);
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}

		/// <summary>Prints every board with its ranking, as the platform's leaderboard screen would show it.</summary>
		public static void ShowLeaderboardUI()
		{
			if (!s_user.authenticated)
			{
				Console.WriteLine("[social] leaderboards: not signed in");
				return;
			}
			Dictionary<string, long> kept = Read();
			if (kept.Count == 0)
				Console.WriteLine("[social] leaderboards: no scores");
			foreach (string board in kept.Keys)
			{
				Console.WriteLine("[social] leaderboard " + board);
				foreach (Score s in Ranked(board))
					Console.WriteLine("[social]   " + s.rank + ". local " + s.value);
			}
		}

		// The board's scores, best first; the local user is the only player.
		internal static List<Score> Ranked(string board)
		{
			var list = new List<Score>();
			long value;
			if (board != null && Read().TryGetValue(board, out value))
				list.Add(new Score { value = value, rank = 1 });
			return list;
		}

		// one line a board: board, the local user's best (tab separated)
		static Dictionary<string, long> Read()
		{
			var kept = new Dictionary<string, long>();
			if (!File.Exists(File_))
				return kept;
			foreach (string line in File.ReadAllLines(File_))
			{
				string[] c = line.Split('\t');
				long value;
				if (c.Length == 2 && long.TryParse(c[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
					kept[c[0]] = value;
			}
			return kept;
		}
	}
}
