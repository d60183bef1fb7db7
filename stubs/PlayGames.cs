// Stands in for the Google Play Games plug-in (PlayGamesPlatform): activation only; sign-in and scores go through
// UnityEngine.Social (the engine stand-in).
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static bool Activated;

		public static PlayGamesPlatform Activate()
		{
			Activated = true;
			return new PlayGamesPlatform();
		}
	}
}
