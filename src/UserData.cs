/*
 * A lazily created singleton that loads every value from PlayerPrefs on first access. Most setters
 * write their pref at once, while the objective level and flags, the difficulty unlocks and the
 * equipped styles reach prefs only through Save. Coins are re-read from their pref on every
 * GetCoins, which overwrites the copy in data before returning it. Objective flags are stored
 * under keys that depend on the level, so raising the level and then saving writes a fresh set of
 * keys. Save, BuyCoins and SaveStyleData call PlayerPrefs.Save; the other setters only set the
 * pref.
 */
using UnityEngine;
using System.Collections;

// Saved player data. `data` keeps the coins and the objective state; the rest are plain fields and prefs.
public class UserData
{
	protected static UserData instance;
	/// <summary>
	/// Index 0 is the wave flag, 1 the score flag and 2 the coins flag, matching the indexes
	/// ObjectiveControl passes to SetFlag.
	/// </summary>
	public static string[] OBJECTIVEKEY = { "OBJECTIVE1", "OBJECTIVE2", "OBJECTIVE3" };

	public Hashtable data = new Hashtable();
	public ArrayList patternData = new ArrayList();
	/// <summary>
	/// Indexed by (int)GameMode in SelectModeNotification; Load always sets index 0 to true.
	/// </summary>
	public bool[] difficultyUnLocked = new bool[3];
	public int shieldLevel;
	protected int cross;
	protected int heart;
	protected int equipBall;
	protected int equipShield;
	/// <summary>
	/// One count per ITEM value 0 to 4, each stored under "Item" followed by the enum name.
	/// </summary>
	protected int[] items = new int[5];
	protected bool twitterClicked, facebookClicked, rateGameClicked, bulkTwitterClicked, bulkFacebookClicked;

	// Spawn pattern ids of each stage (scene % 8; stages 3 and 7 hold the bosses).
	protected static int[][] missionTable = {
		new int[] { 0, 1, 2, 25 },
		new int[] { 0, 1, 2, 3, 14 },
		new int[] { 1, 3, 4, 5, 25 },
		new int[] { 1, 2, 4, 25 },
		new int[] { 4, 5, 6, 8, 9, 11 },
		new int[] { 7, 10, 11, 12, 13, 16, 19 },
		new int[] { 14, 15, 17, 18, 20, 21, 22 },
		new int[] { 11, 16, 21, 23, 24 }
	};

	public static UserData Instance() {
		if (instance == null) {
			instance = new UserData();
			// Load runs before the first return, so every caller sees loaded values.
			instance.Load();
		}
		return instance;
	}

	protected virtual void Load() {
		// Level 1 is the default when nothing was saved; the level chooses which flag keys are
		// read below.
		int level = PlayerPrefs.GetInt("ObjectiveLevel", 1);
		data[USERDATAKEY.COIN.ToString()] = PlayerPrefs.GetInt("Coin", 0);
		data[USERDATAKEY.OBJECTIVELEVEL.ToString()] = level;
		Hashtable objective = new Hashtable();
		for (int i = 0; i < 3; i++)
			objective[OBJECTIVEKEY[i]] = PlayerPrefs.GetInt(ObjectivePref(level, i), 0) != 0;
		data[USERDATAKEY.OBJECTIVE.ToString()] = objective;
		difficultyUnLocked[0] = true;
		for (int i = 1; i < 3; i++)
			difficultyUnLocked[i] = PlayerPrefs.GetInt("Difficulty" + i, 0) != 0;
		shieldLevel = PlayerPrefs.GetInt("ShieldLevel", 0);
		heart = PlayerPrefs.GetInt("Heart", 0);
		cross = PlayerPrefs.GetInt("Cross", 0);
		// -1 when nothing was saved, which is the default ball and no shield style.
		equipBall = PlayerPrefs.GetInt("EquipBall", -1);
		equipShield = PlayerPrefs.GetInt("EquipShield", -1);
		LoadItemData();
		LoadClickedData();
	}

	// Level 1 keeps its flags in Objective01..03, level 2 in Objective04..06, as ObjectiveCheck reads them.
	protected static string ObjectivePref(int level, int index) {
		// Level 4, index 1 gives 3 * 3 + 1 + 1 = 11, so "Objective11"; the format pads to at least
		// two digits.
		return string.Format("Objective{0:00}", (level - 1) * 3 + index + 1);
	}

	public virtual void Save() {
		// Flags are written under the current level's keys; after CheckClearObjective raises the
		// level, the cleared false flags go to the new level's keys, and the previous level's keys
		// keep what was written before.
		int level = (int)data[USERDATAKEY.OBJECTIVELEVEL.ToString()];
		Hashtable objective = (Hashtable)data[USERDATAKEY.OBJECTIVE.ToString()];
		SaveCoins();
		PlayerPrefs.SetInt("ObjectiveLevel", level);
		for (int i = 0; i < 3; i++)
			PlayerPrefs.SetInt(ObjectivePref(level, i), (bool)objective[OBJECTIVEKEY[i]] ? 1 : 0);
		for (int i = 1; i < 3; i++)
			PlayerPrefs.SetInt("Difficulty" + i, difficultyUnLocked[i] ? 1 : 0);
		PlayerPrefs.SetInt("ShieldLevel", shieldLevel);
		SaveStyleData();
	}

	public virtual void LoadMissionData(int scene) {
		patternData.Clear();
		// Scene 10 picks row 10 % 8 = 2, giving patterns 1, 3, 4, 5 and 25; a negative scene gives
		// a negative index and throws.
		foreach (int id in missionTable[scene % missionTable.Length])
			patternData.Add(id);
	}

	// Coins: the "Coin" pref is the saved value and data[COIN] its copy.
	public virtual int GetCoins() {
		// Any value set in data but not yet written to the pref is replaced here.
		data[USERDATAKEY.COIN.ToString()] = PlayerPrefs.GetInt("Coin", 0);
		return (int)data[USERDATAKEY.COIN.ToString()];
	}

	public virtual void AddCoins(int coins) {
		// A negative amount spends, for example 500 coins plus -300 saves 200; this method does
		// not check the balance, while BuyCross does.
		data[USERDATAKEY.COIN.ToString()] = GetCoins() + coins;
		SaveCoins();
	}

	public virtual void BuyCoins(int coins) {
		AddCoins(coins);
		// PlayerPrefs.Save writes every pending pref to disk, not only the coins.
		PlayerPrefs.Save();
	}

	public virtual void SaveCoins() {
		PlayerPrefs.SetInt("Coin", (int)data[USERDATAKEY.COIN.ToString()]);
	}

	public virtual int GetCross() {
		return cross;
	}

	public virtual void UseCross(int count) {
		cross -= count;
		PlayerPrefs.SetInt("Cross", cross);
	}

	public virtual void BuyCross(int coinPrice) {
		// With too few coins, both coins and crosses stay unchanged.
		if (GetCoins() < coinPrice)
			return;
		AddCoins(-coinPrice);
		cross++;
		PlayerPrefs.SetInt("Cross", cross);
	}

	public virtual int GetHeart() {
		return heart;
	}

	public virtual int GetShield() {
		return shieldLevel;
	}

	public virtual void UpgradeHeart() {
		heart++;
		PlayerPrefs.SetInt("Heart", heart);
	}

	public virtual void UpgradeShield() {
		shieldLevel++;
		PlayerPrefs.SetInt("ShieldLevel", shieldLevel);
	}

	public virtual int GetItem(ITEM item) {
		return items[(int)item];
	}

	public virtual void AddItem(ITEM item) {
		items[(int)item]++;
		// The key joins "Item" and the enum name, for example "ItemBOMB" for ITEM.BOMB.
		PlayerPrefs.SetInt("Item" + item, items[(int)item]);
	}

	public virtual void LoadItemData() {
		for (int i = 0; i < items.Length; i++)
			items[i] = PlayerPrefs.GetInt("Item" + (ITEM)i, 0);
	}

	public virtual bool GetIsPlayerPurchaseIAP() {
		return PlayerPrefs.GetInt("PurchaseIAP", 0) != 0;
	}

	public virtual void SetIsPlayerPurchaseIAP(bool purchased) {
		PlayerPrefs.SetInt("PurchaseIAP", purchased ? 1 : 0);
	}

	public virtual bool IsCoin2X() {
		return PlayerPrefs.GetInt("Coin2X", 0) != 0;
	}

	public virtual void BuyCoin2X() {
		PlayerPrefs.SetInt("Coin2X", 1);
	}

	// Ball power-ups: the NORMAL ball is always unlocked.
	public virtual int GetBallData(BallType ball, BALLUPGRADETYPEKEY key) {
		// The key joins both enum names, such as "Ball" + NORMAL + UNLOCK; a missing key gives 1
		// for NORMAL and 0 for every other ball.
		return PlayerPrefs.GetInt("Ball" + ball + key, ball == BallType.NORMAL ? 1 : 0);
	}

	public virtual void UnlockBall(BallType ball) {
		PlayerPrefs.SetInt("Ball" + ball + BALLUPGRADETYPEKEY.UNLOCK, 1);
	}

	// Ball styles: -1 is the default ball (always owned), 100 and up the objective balls.
	public virtual int GetBallDecCost(int index) {
		// Index 4 costs 1000 + 500 * 4 = 3000; PriceCountManager lists these prices for styles 0
		// to 14.
		return 1000 + 500 * index;
	}

	public virtual bool GetUnlockBall(int index) {
		// -1 counts as owned without reading any pref.
		return index == -1 || PlayerPrefs.GetInt("BallStyle" + index, 0) != 0;
	}

	public virtual void UnlockBallStyle(int index) {
		PlayerPrefs.SetInt("BallStyle" + index, 1);
	}

	public virtual void EquipBall(int index) {
		// The value stays in memory only; SaveStyleData, which Save also calls, writes it.
		equipBall = index;
	}

	public virtual int GetEquipBall() {
		return equipBall;
	}

	// Shield styles: -1 is no shield style.
	public virtual bool GetUnlockShield(int index) {
		return index == -1 || PlayerPrefs.GetInt("ShieldStyle" + index, 0) != 0;
	}

	public virtual void UnlockShieldStyle(int index) {
		PlayerPrefs.SetInt("ShieldStyle" + index, 1);
	}

	public virtual void EquipShield(int index) {
		equipShield = index;
	}

	public virtual int GetEquipShield() {
		return equipShield;
	}

	public virtual void SaveStyleData() {
		PlayerPrefs.SetInt("EquipBall", equipBall);
		PlayerPrefs.SetInt("EquipShield", equipShield);
		PlayerPrefs.Save();
	}

	// Link rewards, each given once.
	public virtual void LoadClickedData() {
		// Each flag is true when its pref is nonzero and false when it is missing.
		twitterClicked = PlayerPrefs.GetInt("TwitterClicked", 0) != 0;
		facebookClicked = PlayerPrefs.GetInt("FacebookClicked", 0) != 0;
		rateGameClicked = PlayerPrefs.GetInt("RateGameClicked", 0) != 0;
		bulkTwitterClicked = PlayerPrefs.GetInt("BulkTwitterClicked", 0) != 0;
		bulkFacebookClicked = PlayerPrefs.GetInt("BulkFacebookClicked", 0) != 0;
	}

	public virtual bool GetTwitterClicked() { return twitterClicked; }
	public virtual bool GetFacebookClicked() { return facebookClicked; }
	public virtual bool GetRateGameClicked() { return rateGameClicked; }
	public virtual bool GetBulkTwitterClicked() { return bulkTwitterClicked; }
	public virtual bool GetBulkFacebookClicked() { return bulkFacebookClicked; }

	public virtual void SetTwitterClicked(bool clicked) {
		twitterClicked = clicked;
		PlayerPrefs.SetInt("TwitterClicked", clicked ? 1 : 0);
	}

	public virtual void SetFacebookClicked(bool clicked) {
		facebookClicked = clicked;
		PlayerPrefs.SetInt("FacebookClicked", clicked ? 1 : 0);
	}

	public virtual void SetRateGameClicked(bool clicked) {
		rateGameClicked = clicked;
		PlayerPrefs.SetInt("RateGameClicked", clicked ? 1 : 0);
	}

	public virtual void SetBulkTwitterClicked(bool clicked) {
		bulkTwitterClicked = clicked;
		PlayerPrefs.SetInt("BulkTwitterClicked", clicked ? 1 : 0);
	}

	public virtual void SetBulkFacebookClicked(bool clicked) {
		bulkFacebookClicked = clicked;
		PlayerPrefs.SetInt("BulkFacebookClicked", clicked ? 1 : 0);
	}

	public virtual void SetPlayFirstTime() {
		PlayerPrefs.SetInt("PlayFirstTime", 1);
	}
}
