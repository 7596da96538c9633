// Stand-in for the Play Games plugin (GooglePlayGames): Social's calls go to the in-memory board.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		public static void Activate ()
		{
			if (DebugLogEnabled)
				UnityEngine.Debug.Log ("Play Games activated");
		}
	}
}
