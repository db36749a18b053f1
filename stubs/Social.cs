// Stand-in for Unity's Social API, the game center: prints each report and answers through its
// callback that nobody is signed in.
using System;

namespace UnityEngine {
public static class Social {
	public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
		Debug.Log("Social: progress " + achievementID + " " + progress + " not sent, nobody is signed in");
		callback(false);
	}

	public static void ReportScore(long score, string board, Action<bool> callback) {
		Debug.Log("Social: score " + score + " on " + board + " not sent, nobody is signed in");
		callback(false);
	}
}
}
