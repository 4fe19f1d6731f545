// Stand-in for the game centre plug-in: logs and records the achievements and scores reported.
using System.Collections.Generic;
using UnityEngine;

public class CGMGameCenter
{
	static CGMGameCenter instance;
	public List<string> achievements = new List<string>();
	public List<string> leaderboards = new List<string>();

	public static CGMGameCenter Instance()
	{
		if (instance == null) instance = new CGMGameCenter();
		return instance;
	}

	public virtual void setAchievement(ACHIEVEMENTS id, int percent)
	{
		Debug.Log("[gamecenter] achievement " + id + " " + percent);
		achievements.Add(id + " " + percent);
	}

	public virtual void setLeaderBoard(LEADERBOARDS id, int score)
	{
		Debug.Log("[gamecenter] leaderboard " + id + " " + score);
		leaderboards.Add(id + " " + score);
	}

	// Every report above is taken at once, so nothing is left to resend.
	public virtual void retrySendingDataToGameCenter()
	{
		Debug.Log("[gamecenter] retry sending");
	}
}

public class GameCenterManager
{
	public static GameCenterManager instance = new GameCenterManager();
	public int achievementsShown;

	public virtual void ShowAchievement()
	{
		Debug.Log("[gamecenter] show achievements: " + string.Join(", ", CGMGameCenter.Instance().achievements));
		achievementsShown++;
	}
}
