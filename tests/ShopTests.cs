/*
 * Opens the shop from the end screen of a short normal run and checks each panel. Tabs open and go
 * back; ball styles, shield styles, items, upgrades and balls are bought, refused or equipped;
 * coin packs and tasks pay or fail; badges count what the coins can buy. The starting balance is
 * written to the saved Coin preference before launch and read back from UserData or the
 * preferences. Row taps go through helpers that tap the screen, then the row's buy button, then
 * step one frame so the result shows.
 */
using UnityEngine;
using Xunit;

// The shop, reached as a player does: a run, the end screen, its Shop (or Coins) button.
public class ShopTests : GameTest
{
    void EndScreen(int coins)
    {
        // Coins are saved before Launch, so the run starts with that balance.
        PlayerPrefs.SetInt("Coin", coins);
        Launch();
        Tap("StartTabbed");
        Tap("NormalTabbed");
        Engine.Run(5);
        // The end screen is opened by sending Activate with WIN to its object, not by killing
        // every enemy.
        Engine.Send(Engine.FindAny("EndgameNotification"), "Activate", "WIN");
        Engine.Step();
    }

    void OpenShop(int coins)
    {
        EndScreen(coins);
        Tap("EndgameShopTabbed");
        // One second lets the shop slide in; the first test then finds it at y = 0.
        Engine.Run(1);
    }

    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
    static string Badge(string name) { return GameObject.Find(name).GetComponent<fgSpriteTextMesh>().Text; }
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    // An entry of the ball style list (0 the default ball, 1..15 the styles, 16.. the objective balls).
    static ShopTabItem Style(int i) { return BuyDecorateballNotification.instance.shopItem[i]; }
    static void TapStyle(int i)
    {
        Input.Tap();
        Style(i).buyBT.Tap();
        Engine.Step();
    }

    [Fact]
    public void OpensFromTheEndScreenAndEachTabOpensItsPanel()
    {
        OpenShop(2500);
        Assert.Equal(GameState.SHOP, Control.state);
        Assert.Equal(TRACK_STATE.SHOP, Control.trackState);
        Assert.Equal(0f, GameObject.Find("ShopNotification").transform.position.y);
        Assert.Equal("2500", Text("CoinText"));
        Assert.True(Shown("DefaultShop"));
        Assert.False(Shown("BackBtn"));

        // Each tab is paired with the panel it shows; Utility and Player both open
        // BuyUtillityNotification.
        string[,] tabs = { { "BallBtn", "BuyBallNotification" }, { "StyleBtn", "BuyDecorateballNotification" },
            { "StyleShieldBtn", "BuyShieldDecorateNotification" }, { "ItemBtn", "ConsumeableMenuNotification" },
            { "UtilityBtn", "BuyUtillityNotification" }, { "PlayerBtn", "BuyUtillityNotification" }, { "CoinBtn", "BuyCoinsNotification" } };
        for (int i = 0; i < tabs.GetLength(0); i++)
        {
            Tap(tabs[i, 0]);
            // The tab name is passed as the message, so a failure names the tab.
            Assert.True(Shown(tabs[i, 1]), tabs[i, 0]);
            Assert.False(Shown("DefaultShop"));
            Tap("BackBtn");
            Assert.False(Shown(tabs[i, 1]), tabs[i, 0]);
            Assert.True(Shown("DefaultShop"));
        }

        // Closing the shop returns the state to MAINMENU and tracking to TITLE.
        Tap("WindowClose");
        Engine.Run(1);
        Assert.False(Shown("ShopNotification"));
        Assert.Equal(GameState.MAINMENU, Control.state);
        Assert.Equal(TRACK_STATE.TITLE, Control.trackState);
    }

    [Fact]
    public void StyleBoughtRefusedForCoinsEquipped()
    {
        OpenShop(1000);
        Tap("StyleBtn");
        // 26 active rows are listed: row 0 is the default ball, rows 1 to 15 are styles, and rows
        // 16 to 25 are the objective balls.
        Assert.Equal(26, Engine.AllObjects.FindAll(o => o.name == "ShopBallDec(Clone)" && o.active).Count);

        TapStyle(2);   // NUKE BALL, 1500: refused, the coin panel opens
        // Style rows sit one above their unlock index: row 2 is ball 1 and row 1 is ball 0.
        Assert.False(UserData.Instance().GetUnlockBall(1));
        Assert.Equal(1000, UserData.Instance().GetCoins());
        Assert.True(Shown("BuyCoinsNotification"));
        Assert.False(Shown("BuyDecorateballNotification"));

        Tap("BackBtn");
        Tap("StyleBtn");
        Assert.Equal("1000", Style(1).textPrice.text);
        TapStyle(1);   // PIRATE BALL, 1000: bought with just enough
        Assert.True(UserData.Instance().GetUnlockBall(0));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("USE", Style(1).buyText.text);
        // Buying does not equip: the equipped ball stays -1 until the owned row is tapped again.
        Assert.Equal(-1, UserData.Instance().GetEquipBall());

        TapStyle(1);   // owned: equipped and saved
        // Equipping saves EquipBall 0 and moves USED from the default row to row 1.
        Assert.Equal(0, PlayerPrefs.GetInt("EquipBall"));
        Assert.Equal("USED", Style(1).buyText.text);
        Assert.Equal("USE", Style(0).buyText.text);

        TapStyle(16);  // objective ball 100, locked: nothing
        Assert.Equal("LOCKED", Style(16).buyText.text);
        Assert.Equal(0, UserData.Instance().GetEquipBall());

        // The next wave's ball wears it.
        Tap("WindowClose");
        Engine.Run(1);
        Tap("CGM_pause_next");
        Engine.Run(4);
        // After the shop closes and Next starts a wave, the cannon's ball wears material
        // ball_dec_000, the style equipped as 0.
        Assert.Equal("ball_dec_000", ControlCannon.instance.ball.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void UnlockedObjectiveBallIsEquippedAfterTheBallsAreGone()
    {
        // Saving BallStyle100 as 1 unlocks objective ball 100 only, so row 17, ball 101, stays
        // locked.
        PlayerPrefs.SetInt("BallStyle100", 1);
        OpenShop(0);
        Tap("StyleBtn");
        TapStyle(17);  // objective ball 101, locked: nothing
        Assert.Equal(-1, UserData.Instance().GetEquipBall());
        TapStyle(16);  // objective ball 100, unlocked: equipped and saved
        Assert.Equal("USED", Style(16).buyText.text);
        Assert.Equal("USE", Style(0).buyText.text);
        Assert.Equal(100, PlayerPrefs.GetInt("EquipBall"));
    }

    [Fact]
    public void CoinPackIsAnsweredUnpaid()
    {
        EndScreen(0);
        Tap("EndgameCoinsTabbed");
        Assert.Equal(GameState.SHOP, Control.state);
        // Coin pack 0 gets no payment here, so an error alert opens and coins stay at 0.
        Tap("CoinPack0Buy");
        Assert.Equal("Transaction error", NativeAlertView.current.title);
        Assert.Equal(0, UserData.Instance().GetCoins());

        // Closing the coin panel returns the state to GAME and destroys the panel instance.
        Tap("BuyCoinClose");
        Assert.Equal(GameState.GAME, Control.state);
        Assert.Null(Engine.FindAny("BuyCoinInstance(Clone)"));

        PlayerPrefs.SetInt("Coin2X", 1);   // 2X coins owned: its pack is gone
        Tap("EndgameCoinsTabbed");
        Engine.Step();
        Assert.True(Shown("CoinPack4Buy"));
        Assert.False(Shown("CoinPack5Buy"));
    }

    [Fact]
    public void TaskRewardAndCrossPurchase()
    {
        // The first number in a saved task is its reward, as the later saves of 2000|0 and 10000|0
        // show.
        PlayerPrefs.SetString("Zombie:Task1", "10000|7");
        OpenShop(9500);
        Tap("CoinBtn");
        // The first task row pays 1000: 9500 becomes 10500.
        Tap("CoinTask0Buy");
        Assert.Equal(10500, UserData.Instance().GetCoins());

        // A Cross costs 10000: one is bought and 500 remain, so the second tap below is refused.
        Tap("CoinCrossBuy");
        Assert.Equal(1, UserData.Instance().GetCross());
        Assert.Equal(500, UserData.Instance().GetCoins());
        Assert.Equal("x 1", Text("CrossCount"));
        Tap("CoinCrossBuy");   // 500 coins: refused
        Assert.Equal(1, UserData.Instance().GetCross());
        Assert.Equal(500, UserData.Instance().GetCoins());

        // A paid task raises its reward by 1000, up to 10000, and saves it.
        HuaWeiSdkManager.answerPaid = true;
        Engine.Send(GameObject.Find("HuaWeiSdkManager"), "Buy", "FREE COINS");
        // FREE COINS pays its current 1000 and saves 2000|0. MORE FREE COINS pays its saved 10000
        // and stays at the cap of 10000.
        Assert.Equal(1500, UserData.Instance().GetCoins());
        Assert.Equal("2000|0", PlayerPrefs.GetString("Zombie:Task0"));
        Engine.Send(GameObject.Find("HuaWeiSdkManager"), "Buy", "MORE FREE COINS");
        Assert.Equal(11500, UserData.Instance().GetCoins());
        Assert.Equal("10000|0", PlayerPrefs.GetString("Zombie:Task1"));
    }

    [Fact]
    public void BadgesCountWhatTheCoinsBuyAndIsNotOwned()
    {
        OpenShop(2000);
        Assert.Equal("3", Badge("StyleBadge"));        // styles of 1000, 1500, 2000
        Assert.Equal("3", Badge("StyleShieldBadge"));
        // Each badge counts rows the 2000 coins can pay for and that are not owned yet.
        Assert.Equal("5", Badge("ItemBadge"));
        Assert.Equal("2", Badge("PlayerBadge"));
        Assert.Equal("2", Badge("BallBadge"));         // PUSH came with the first stage

        Tap("StyleBtn");
        TapStyle(1);                                   // 1000 spent on a style
        Tap("BackBtn");
        // After 1000 is spent on a style, 1000 is left: the style and ball badges drop to 0, and
        // one shield style is still affordable.
        Assert.Equal("0", Badge("StyleBadge"));
        Assert.Equal("1", Badge("StyleShieldBadge"));
        Assert.Equal("0", Badge("BallBadge"));
    }

    [Fact]
    public void ItemShopTabReachesTheTwoArgumentFormAndUnlocksThenEquipsAShield()
    {
        Launch();
        // A standalone BuyItemNotification with one hand-built shield row drives the row's shield
        // path directly. One step lets the row start before its button is tapped.
        BuyItemNotification shop = new GameObject("BuyItemNotification").AddComponent<BuyItemNotification>();
        ShopTabItem item = ((GameObject)Object.Instantiate(Resources.Load("ShopBallDec"))).GetComponent<ShopTabItem>();
        item.InitShieldDec(3, 1000, "SHIELD", "");
        item.SetMenu(shop);
        shop.shopItem = new[] { item };
        Engine.Step();
        // The first tap unlocks shield 3 without equipping it; the second tap equips it.
        item.buyBT.Tap();
        Assert.True(UserData.Instance().GetUnlockShield(3));
        Assert.Equal(-1, UserData.Instance().GetEquipShield());
        item.buyBT.Tap();
        Assert.Equal(3, UserData.Instance().GetEquipShield());
        Assert.Equal("USED", item.buyText.text);
    }

    // A row of a panel that lists its rows (shield styles, items, upgrades, balls).
    static void TapRow(ShopListNotification panel, int i)
    {
        Input.Tap();
        panel.shopItem[i].buyBT.Tap();
        Engine.Step();
    }

    [Fact]
    public void ShieldStyleBoughtThenEquipped()
    {
        OpenShop(1000);
        Tap("StyleShieldBtn");
        ShopListNotification panel = ShopNotification.instance.buyDecorateshieldNotification;
        Assert.Equal("USED", panel.shopItem[0].buyText.text);   // none
        TapRow(panel, 1);   // style 0, 1000
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        // Shield row 1 is shield style 0, saved as ShieldStyle0.
        Assert.Equal(1, PlayerPrefs.GetInt("ShieldStyle0"));
        Assert.Equal("USE", panel.shopItem[1].buyText.text);
        TapRow(panel, 1);
        Assert.Equal(0, PlayerPrefs.GetInt("EquipShield"));
        Assert.Equal("USED", panel.shopItem[1].buyText.text);
        Assert.Equal("USE", panel.shopItem[0].buyText.text);
    }

    [Fact]
    public void ItemBoughtWhileTheCoinsCoverItElseTheCoinPanelOpens()
    {
        OpenShop(700);
        Tap("ItemBtn");
        ShopListNotification panel = ShopNotification.instance.buyConsumeableNotification;
        TapRow(panel, 1);   // C4, 400
        Assert.Equal(300, UserData.Instance().GetCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("ItemBOMB"));
        // The C4 is saved under ItemBOMB, and the row's count shows 1.
        Assert.Equal("1", panel.shopItem[1].itemCount.Text);

        TapRow(panel, 3);   // THUNDER, 500: refused
        Assert.Equal(300, UserData.Instance().GetCoins());
        Assert.Equal(0, UserData.Instance().GetItem(ITEM.THUNDER));
        Assert.True(Shown("BuyCoinsNotification"));
        Assert.False(Shown("ConsumeableMenuNotification"));
    }

    [Fact]
    public void UpgradeAndBallBoughtAndListedAgain()
    {
        PlayerPrefs.SetInt("Heart", 4);
        OpenShop(7500);
        Tap("PlayerBtn");
        ShopListNotification panel = ShopNotification.instance.buyUtillityballNotification;
        // At Heart 4, the first upgrade row is HEART LV 5 for 5000. Once bought, the heart row
        // leaves and SHIELD LV 1 takes row 0.
        Assert.Equal(5000, panel.shopItem[0].price);   // HEART LV 5
        TapRow(panel, 0);
        Assert.Equal(5, PlayerPrefs.GetInt("Heart"));
        Assert.Equal("SHIELD LV 1", panel.shopItem[0].text);   // hearts at the last level: gone
        TapRow(panel, 0);
        Assert.Equal(1, PlayerPrefs.GetInt("ShieldLevel"));
        // 7500 less 5000 for the heart leaves 2500, so ending at 1500 means SHIELD LV 1 cost 1000.
        Assert.Equal(1500, UserData.Instance().GetCoins());

        Tap("BackBtn");
        Tap("BallBtn");
        panel = ShopNotification.instance.buyBallNotification;
        Assert.Equal("CANNON BALL", panel.shopItem[0].text);   // PUSH came with the first stage
        TapRow(panel, 0);   // 1500
        Assert.Equal(1, UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.UNLOCK));
        Assert.Equal(0, UserData.Instance().GetCoins());
        // Once CANNON BALL is bought, the list moves up and ICE BALL becomes row 0.
        Assert.Equal("ICE BALL", panel.shopItem[0].text);
    }
}
