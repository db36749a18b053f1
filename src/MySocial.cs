using UnityEngine;

/// <summary>
/// Hands achievements and scores to the game center.
/// </summary>
public static class MySocial {
	
	public static void ReportProgress(string id, double progress){
		Social.ReportProgress(id, progress, Reported);
	}
	
	public static void ReportScore(long score, string board){
		Social.ReportScore(score, board, Reported);
	}
	
	private static void Reported(bool success){
		if(!success) Debug.Log("MySocial: report failed");
	}
}
