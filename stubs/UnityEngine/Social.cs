// Stand-in for Unity's Social API in front of the Play Games sign-in service, which is not rebuilt:
// it signs in unless a test has set LocalUser.signInFails, and prints what it reports.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Social {
		public static ILocalUser localUser = new LocalUser ();

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			Console.WriteLine ("achievement: " + achievementID);
			callback (true);
		}

		public static void ReportScore (long score, string board, Action<bool> callback) {
			Console.WriteLine ("leaderboard: " + board + " " + score);
			callback (true);
		}
	}

	public class LocalUser : ILocalUser {
		public static bool signInFails;

		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback) {
			authenticated = !signInFails;
			Console.WriteLine (authenticated ? "sign-in: ok" : "sign-in: failed");
			callback (authenticated);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}
}
