using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Sends the high score to the games service's leaderboard and shows it, both only while signed in.
/// </summary>
public class LeaderBoardsManager : MonoBehaviour
{
	static private LeaderBoardsManager leaderBoardsManagerInstance;

	private const string leaderboardId = "LEADERBOARD_ID_DISTANCE";

	//the singleton LeaderBoardsManager is instantiate on first use
	static public LeaderBoardsManager instance {
		get {
			if(leaderBoardsManagerInstance == null)
				leaderBoardsManagerInstance = FindObjectOfType<LeaderBoardsManager> ();
			return leaderBoardsManagerInstance;
		}
	}

	private LeaderBoardsManager() {}

	public void addScoreToLeaderboards(int score)
	{
		if(ServicesManager.instance.isAuthenticated) {
			Social.ReportScore(score, leaderboardId, (bool s) => {});
		}
	}

	/// <summary>
	/// Signed out, the sign-in popup is shown instead, as for the achievements.
	/// </summary>
	public void displayLeaderBoards()
	{
		if(ServicesManager.instance.isAuthenticated) {
			PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
		} else {
			ServicesManager.instance.logPopup.SetActive(true);
		}
	}
}
