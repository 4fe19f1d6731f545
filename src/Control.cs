/*
 * Static game state shared by all scenes: lives, score, coins, mode, the cross price and flags.
 * The rate-prompt count is kept in PlayerPrefs, and ad requests go to AdService.
 */
using UnityEngine;

public class Control
{
	public static int sceneId;
	public static int life;
	public static int startLife = 3;
	public static string gameState = "NONE";
	public static bool pause;
	public static bool isLoseLife;
	public static int coinGet;
	public static int score;
	public static int difficulty;
	public static bool bossExists;
	public static bool handgunMode;
	public static GameMode gameMode = GameMode.NORMAL;
	public static bool runSplash;
	/// <summary>
	/// Both values are read from PlayerPrefs when the class first initialises, so later calls use
	/// the in-memory copy.
	/// </summary>
	public static int rateGameCheck = PlayerPrefs.GetInt("RATEGAME", 0);
	/// <summary>
	/// Defaults to 5 when the key is missing. Nothing here writes it.
	/// </summary>
	public static int countCheckRate = PlayerPrefs.GetInt("COUNTRATE", 5);
	public const int baseCrossPrice = 1;
	/// <summary>
	/// Starts at 1, and each AddCrossPrice adds one, so two calls give 3. ResetCrossPrice returns
	/// it to 1.
	/// </summary>
	public static int crossPrice = baseCrossPrice;
	public static float invulnerableTime;
	public static GameState state = GameState.MAINMENU;
	public static int moneyReward;
	public static bool isInvulnerable;
	public static bool collectibleCheck;
	public static int sceneCount;
	public static bool isMopubLoad;
	public static int restartCount;
	public static bool hintShow;
	public static TRACK_STATE trackState = TRACK_STATE.TITLE;
	public static bool tutorialMode;
	public static bool mute;
	public static bool useShield;
	public static float scoreMultiplier = 0.1f;

	// A new round: score, coins got, lost-life and boss flags.
	public static void Reset() {
		score = 0;
		coinGet = 0;
		isLoseLife = false;
		bossExists = false;
	}

	public static void ChangeState(GameState s) {
		state = s;
	}

	// Play count behind the rate prompt; -1 = never ask again.
	public static void AddTimePlay() {
		rateGameCheck++;
		// Written at once, so the count survives a restart.
		PlayerPrefs.SetInt("RATEGAME", rateGameCheck);
	}

	public static void ClearTimePlay() {
		rateGameCheck = 0;
		PlayerPrefs.SetInt("RATEGAME", rateGameCheck);
	}

	public static void NoMoreRateGame() {
		rateGameCheck = -1;
		PlayerPrefs.SetInt("RATEGAME", rateGameCheck);
	}

	public static void UnlockDifficulty(int i) {
		// i must be a valid index into the array. The unlock is saved at once.
		UserData.Instance().difficultyUnLocked[i] = true;
		UserData.Instance().Save();
	}

	public static void AddCrossPrice() {
		crossPrice++;
	}

	public static void ResetCrossPrice() {
		crossPrice = baseCrossPrice;
	}

	public static void TryShowChartBoost() {
		AdService.Show("ChartBoost interstitial");
	}

	public static void InitMoPub() {
		isMopubLoad = true;
		AdService.Show("MoPub init");
	}

	public static void setShowMopub(bool show) {
		if (show) AdService.Show("MoPub banner");
	}

	public static void ShowOfferWall() {
		AdService.Show("offer wall");
	}
}
