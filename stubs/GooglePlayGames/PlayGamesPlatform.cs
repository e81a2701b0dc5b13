// Stand-in for the Play Games plug-in: signed in once Social.localUser has signed in.
namespace GooglePlayGames {

	public class PlayGamesPlatform {
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public static void Activate () {
		}

		public bool IsAuthenticated () {
			return UnityEngine.Social.localUser.authenticated;
		}
	}
}

namespace GooglePlayGames.BasicApi {
}
