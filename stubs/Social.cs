// Stand-in for the Google Play leaderboard server behind UnityEngine.Social, kept in memory:
// sign-in always succeeds, and each board keeps the signed-in user's best score.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		string userID { get; }
		string formattedValue { get; }
		DateTime date { get; }
	}

	public class LocalUser
	{
		public string id = "player";
		public bool authenticated;

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class Score : IScore
		{
			public string userID { get; set; }
			public long value;
			public DateTime date { get; set; }
			public string formattedValue { get { return value.ToString (); } }
		}

		static Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>> ();

		public static readonly LocalUser localUser = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			if (!localUser.authenticated) {
				callback (false);
				return;
			}
			if (!boards.TryGetValue (board, out var scores))
				boards [board] = scores = new List<Score> ();
			var best = scores.Find (s => s.userID == localUser.id);
			if (best == null)
				scores.Add (new Score { userID = localUser.id, value = score, date = DateTime.Now });
			else if (best.value < score) {
				best.value = score;
				best.date = DateTime.Now;
			}
			callback (true);
		}

		public static void LoadScores (string board, Action<IScore[]> callback)
		{
			callback (boards.TryGetValue (board, out var scores) ? scores.OrderByDescending (s => s.value).ToArray () : new IScore [0]);
		}

		/// <summary>
		/// Prints every board's scores to the console, highest first, where Unity would open its
		/// leaderboard view.
		/// </summary>
		public static void ShowLeaderboardUI ()
		{
			foreach (var board in boards)
				foreach (var score in board.Value.OrderByDescending (s => s.value))
					Console.WriteLine (board.Key + ": " + score.userID + " " + score.formattedValue);
		}
	}
}
