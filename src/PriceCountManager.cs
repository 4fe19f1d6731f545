/*
 * Each Add...Price method empties its shop's list and refills it with the prices of what is still
 * unowned or unbought. GetAllBuyAble runs all five refills, then sums per shop how many prices are
 * at or below the current coins. The lists stay in the static dictionary between calls, so
 * GetBuyAble on its own counts against whatever was last filled; a shop never filled counts 0.
 */
using System.Collections.Generic;

// Counts, per shop, how many listed prices the player's coins cover (the shop's badges).
public class PriceCountManager
{
	public static bool checkPrice;
	public static int[] itemPrice = { 300, 400, 400, 500, 300 };
	public static int shieldDecCount = 10;
	public static int maxUpgradeLevel = 5;
	protected static Dictionary<PRICETYPE, List<int>> prices = new Dictionary<PRICETYPE, List<int>>();

	public static void Reset(PRICETYPE type) {
		prices[type] = new List<int>();
	}

	public static void AddPrice(int price, PRICETYPE type) {
		if (!prices.ContainsKey(type))
			Reset(type);
		prices[type].Add(price);
	}

	public static int GetBuyAble(PRICETYPE type) {
		if (!prices.ContainsKey(type))
			return 0;
		// Coins come fresh from prefs through GetCoins on every call.
		int coins = UserData.Instance().GetCoins();
		int count = 0;
		foreach (int price in prices[type])
			if (price <= coins)
				count++;
		return count;
	}

	public static int GetAllBuyAble() {
		AddBallDecPrice();
		AddShieldDecPrice();
		AddItemPrice();
		AddPlayerUpgradePrice();
		AddBallPrice();
		int count = 0;
		// Every type in the dictionary is counted, so prices added elsewhere through AddPrice also
		// raise the total.
		foreach (PRICETYPE type in prices.Keys)
			count += GetBuyAble(type);
		return count;
	}

	public static void AddBallDecPrice() {
		Reset(PRICETYPE.BALLDEC);
		// Ball styles 0 to 14; an unowned style 3 is listed at 1000 + 500 * 3 = 2500.
		for (int i = 0; i < 15; i++)
			if (!UserData.Instance().GetUnlockBall(i))
				AddPrice(UserData.Instance().GetBallDecCost(i), PRICETYPE.BALLDEC);
	}

	public static void AddShieldDecPrice() {
		Reset(PRICETYPE.SHIELDDEC);
		for (int i = 0; i < shieldDecCount; i++)
			if (!UserData.Instance().GetUnlockShield(i))
				AddPrice(GetShieldDecPrice(i), PRICETYPE.SHIELDDEC);
	}

	public static void AddItemPrice() {
		Reset(PRICETYPE.ITEM);
		foreach (int price in itemPrice)
			AddPrice(price, PRICETYPE.ITEM);
	}

	// Hearts and shield level, up to maxUpgradeLevel: the next level costs 1000 per level.
	public static void AddPlayerUpgradePrice() {
		Reset(PRICETYPE.PLAYERUPGRADE);
		// Heart level 2 lists GetUpgradePrice(2) = 3000; at level 5 nothing is added, so this shop
		// lists zero to two prices.
		if (UserData.Instance().GetHeart() < maxUpgradeLevel)
			AddPrice(GetUpgradePrice(UserData.Instance().GetHeart()), PRICETYPE.PLAYERUPGRADE);
		if (UserData.Instance().GetShield() < maxUpgradeLevel)
			AddPrice(GetUpgradePrice(UserData.Instance().GetShield()), PRICETYPE.PLAYERUPGRADE);
	}

	public static void AddBallPrice() {
		Reset(PRICETYPE.BALL);
		// Runs from BallType value 1 through ACID; a locked ball 2 is listed at 500 + 500 * 2 =
		// 1500.
		for (int i = 1; i <= (int)BallType.ACID; i++)
			if (UserData.Instance().GetBallData((BallType)i, BALLUPGRADETYPEKEY.UNLOCK) == 0)
				AddPrice(GetBallPrice(i), PRICETYPE.BALL);
	}

	public static int GetShieldDecPrice(int index) {
		return 1000 + 500 * index;
	}

	public static int GetUpgradePrice(int level) {
		return 1000 * (level + 1);
	}

	public static int GetBallPrice(int ball) {
		return 500 + 500 * ball;
	}
}
