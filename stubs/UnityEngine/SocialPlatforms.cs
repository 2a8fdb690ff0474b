// Stand-in for Unity's Social API (Google Play Games sign-in and leaderboards): one local user, who signs in at once; reported scores are kept in leaderboards.txt under Application.persistentDataPath (each user's best per board) and ranked from there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }
	public enum TimeScope { Today, Week, AllTime }

	public struct Range
	{
		public int from;
		public int count;
		public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		DateTime date { get; }
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
		void ReportScore(Action<bool> callback);
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		UserScope userScope { get; set; }
		Range range { get; set; }
		TimeScope timeScope { get; set; }
		bool loading { get; }
		IScore localUserScore { get; }
		IScore[] scores { get; }
		uint maxRange { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public string userName { get { return "Player"; } }
		public string id { get { return "local"; } }
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine("[social] signed in as " + userName);
			if (callback != null)
				callback(true);
		}

		/// <summary>Host side: signs the user out (a fresh run).</summary>
		public void SignOut() { authenticated = false; }
	}

	public class Score : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public DateTime date { get; internal set; }
		public string formattedValue { get { return value.ToString(CultureInfo.InvariantCulture); } }
		public string userID { get; internal set; }
		public int rank { get; internal set; }

		public void ReportScore(Action<bool> callback) { Social.ReportScore(value, leaderboardID, callback); }
	}

	public class Leaderboard : ILeaderboard
	{
		public string id { get; set; }
		public UserScope userScope { get; set; }
		public Range range { get; set; }
		public TimeScope timeScope { get; set; }
		public bool loading { get; private set; }
		public IScore localUserScore { get; private set; }
		public IScore[] scores { get; private set; }
		public uint maxRange { get; private set; }

		public Leaderboard()
		{
			id = "Invalid";
			range = new Range(1, 10);
			userScope = UserScope.Global;
			timeScope = TimeScope.AllTime;
			scores = new IScore[0];
			localUserScore = new Score { leaderboardID = id, userID = Social.localUser.id };
		}

		/// <summary>Ranks the board's kept scores in its time scope, then fills scores (its range) and localUserScore.</summary>
		public void LoadScores(Action<bool> callback)
		{
			if (!Social.localUser.authenticated)
			{
				if (callback != null)
					callback(false);
				return;
			}

			loading = true;
			List<Score> ranked = Social.Ranked(id, timeScope);
			maxRange = (uint)ranked.Count;

			var page = new List<IScore>();
			int from = Math.Max(range.from, 1);
			for (int i = from - 1; i < ranked.Count && page.Count < range.count; i++)
				page.Add(ranked[i]);
			scores = page.ToArray();

			Score mine = ranked.Find(s => s.userID == Social.localUser.id);
			localUserScore = mine ?? new Score { leaderboardID = id, userID = Social.localUser.id };
			loading = false;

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

			List<Score> all = Read();
			Score kept = all.Find(s => s.leaderboardID == board && s.userID == s_user.id);
			if (kept == null)
				all.Add(new Score { leaderboardID = board, userID = s_user.id, value = score, date = DateTime.Now });
			else if (score > kept.value)
			{
				kept.value = score;
				kept.date = DateTime.Now;
			}
			Write(all);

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
			var boards = new List<string>();
			foreach (Score s in Read())
				if (!boards.Contains(s.leaderboardID))
					boards.Add(s.leaderboardID);
			if (boards.Count == 0)
				Console.WriteLine("[social] leaderboards: no scores");
			foreach (string board in boards)
			{
				Console.WriteLine("[social] leaderboard " + board);
				foreach (Score s in Ranked(board, TimeScope.AllTime))
					Console.WriteLine("[social]   " + s.rank + ". " + s.userID + " " + s.formattedValue);
			}
		}

		internal static List<Score> Ranked(string board, TimeScope scope)
		{
			DateTime since = DateTime.MinValue;
			if (scope == TimeScope.Today)
				since = DateTime.Now.Date;
			else if (scope == TimeScope.Week)
				since = DateTime.Now.AddDays(-7);

			List<Score> list = Read().FindAll(s => s.leaderboardID == board && s.date >= since);
			list.Sort((a, b) => b.value != a.value ? b.value.CompareTo(a.value) : a.date.CompareTo(b.date));
			for (int i = 0; i < list.Count; i++)
				list[i].rank = i + 1;
			return list;
		}

		// one line a score: board, user, value, date ticks (tab separated)
		static List<Score> Read()
		{
			var list = new List<Score>();
			if (!File.Exists(File_))
				return list;
			foreach (string line in File.ReadAllLines(File_))
			{
				string[] c = line.Split('\t');
				long value, ticks;
				if (c.Length < 4 || !long.TryParse(c[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
					|| !long.TryParse(c[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
					continue;
				list.Add(new Score { leaderboardID = c[0], userID = c[1], value = value, date = new DateTime(ticks) });
			}
			return list;
		}

		static void Write(List<Score> list)
		{
			var lines = new List<string>();
			foreach (Score s in list)
				lines.Add(s.leaderboardID + "\t" + s.userID + "\t" + s.value.ToString(CultureInfo.InvariantCulture) + "\t" + s.date.Ticks.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(File_, lines);
		}
	}
}
