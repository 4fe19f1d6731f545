/*
 * Tests of the in-game bar and the buy-life screen, driven only through the GameTest base: each
 * test launches a fresh game, taps named buttons and moves the engine clock with Run or Step, then
 * checks text meshes, Control statics, the time scale, saved PlayerPrefs and which clones exist.
 * StartRun goes from the title through Start and Normal and then runs one second, so a run is
 * under way before any value is set. PlayerPrefs values written before StartRun, such as
 * ShieldLevel, Cross or Coin, are in place when the run begins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The in-game bar (IngameMenuNotification) and the buy-life screen, during a run started from the title.
public class IngameTests : GameTest
{
    static IngameMenuNotification Bar { get { return IngameMenuNotification.instance; } }
    static BuyLifeNotification BuyLife { get { return BuyLifeNotification.instance; } }

    /// <summary>
    /// Counts every object named UtilityReady(Clone); the shield test takes the count before and
    /// after the cooldown to see that exactly one more appears when the button comes back.
    /// </summary>
    static int Ready() { return Engine.AllObjects.Count(o => o.name == "UtilityReady(Clone)"); }

    void StartRun()
    {
        Launch();
        Tap("StartTabbed");
        Tap("NormalTabbed");
        Engine.Run(1);
    }

    [Fact]
    public void BarShowsCoinsScoreLivesClampedAndWave()
    {
        StartRun();
        // Life 1500 is over the bar's limit and must show as 999; the wave text is one more than
        // sceneId, so 2 shows as "3".
        Control.coinGet = 12; Control.score = 345; Control.life = 1500; Control.sceneId = 2;
        // One step is enough for the bar to copy these values into its text meshes.
        Engine.Step();
        Assert.Equal(new[] { "12", "345", "999", "3" }, new[] { Bar.coinTextMesh.text, Bar.scoreTextMesh.text, Bar.lifeTextMesh.text, Bar.waveTextMesh.text });
        Engine.Run(0.3f);
        Assert.True(Bar.lifeCGM.color.g < 0.9f);   // the pulse tints the life icon red
        // A negative life must show as "0", so the shown life is clamped at both ends.
        Control.life = -2;
        Engine.Step();
        Assert.Equal("0", Bar.lifeTextMesh.text);
    }

    [Fact]
    public void PauseIsRefusedWhenPausedOrInTutorialAndResumeUndoesIt()
    {
        StartRun();
        GameObject pause = Engine.FindAny("PauseNotification");
        Tap("PauseTabbed");
        Assert.True(Control.pause && Time.timeScale == 0 && pause.activeSelf);
        Tap("ResumeTabbed");
        Assert.True(!Control.pause && Time.timeScale == 1 && !pause.activeSelf);

        BuyLife.OnAppear();   // the buy-life screen has paused the game
        // With the game already paused by the buy-life screen, the pause panel must stay shut.
        Tap("PauseTabbed");
        Assert.False(pause.activeSelf);

        // A fresh launch and AboutHit put the game in the tutorial, where Pause must change
        // neither Control.pause, the time scale nor the panel.
        Launch();
        Tap("AboutHit");
        Engine.Run(1);
        Tap("PauseTabbed");
        Assert.False(Control.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Engine.FindAny("PauseNotification").activeSelf);
    }

    [Fact]
    public void ShieldLastsByLevelAndCoolsDownUntilTheButtonIsBack()
    {
        // ShieldLevel 5 drives both the shield's length and the cooldown checked below;
        // EquipShield 2 picks the shield_dec_002 frame.
        PlayerPrefs.SetInt("ShieldLevel", 5);
        PlayerPrefs.SetInt("EquipShield", 2);
        StartRun();
        int ready = Ready();
        Tap("UtilTabbed");
        Assert.True(Control.useShield);
        Assert.Equal("shield_dec_002.png", Bar.shieldCGM.frame);
        Assert.Equal("19", Bar.utilCountdownText.text);   // 30 s - 2 s * level 5
        // The shield lasts 2 + 0.1 × 5 = 2.5 s, so it is still up at 2.4 s and gone after 0.3 s
        // more (2.7 s).
        Engine.Run(2.4f);
        Assert.True(Control.useShield);   // 2 s + 0.1 s * level 5
        Engine.Run(0.3f);
        Assert.False(Control.useShield);

        Tap("UtilTabbed");   // refused while the cooldown runs
        Assert.False(Control.useShield);
        // The 20 s cooldown started at the tap: 2.7 + 17 = 19.7 s still shows the countdown, and
        // 0.4 s more (20.1 s) ends it and spawns one UtilityReady.
        Engine.Run(17);
        Assert.True(Bar.utilCountdownText.gameObject.activeSelf);
        Assert.Equal(ready, Ready());
        Engine.Run(0.4f);
        Assert.False(Bar.utilCountdownText.gameObject.activeSelf);
        Assert.Equal(ready + 1, Ready());
        Assert.Equal(1, Bar.utilBT.normalSprite.color.a);
    }

    [Fact]
    public void ShieldIsRefusedPausedOutOfPlayInHandgunModeAndEarlyInTutorial()
    {
        StartRun();
        // Three refused uses in a row: while paused, with gameState NONE, and in handgun mode; any
        // one of them succeeding would set useShield or show the countdown checked below.
        Tap("PauseTabbed");
        Tap("UtilTabbed");
        Tap("ResumeTabbed");
        Control.gameState = "NONE";
        Tap("UtilTabbed");
        Control.gameState = "PLAY";
        Control.handgunMode = true;
        Tap("UtilTabbed");
        Assert.False(Control.useShield);
        Assert.False(Bar.utilCountdownText.gameObject.activeSelf);

        Control.handgunMode = false;
        Launch();
        Tap("AboutHit");
        Engine.Run(1);
        Tap("UtilTabbed");
        Assert.False(Control.useShield);
        // Early tutorial states refuse the shield; state 21 is far enough on for the tap to work.
        TutorialManager.instance.GoToState(21);
        Tap("UtilTabbed");
        Assert.True(Control.useShield);
        // In the tutorial the cooldown starts at about 5 s, compared to one decimal place.
        Assert.Equal(5, Bar.utilCountdownTemp, 1);
    }

    [Fact]
    public void SkipLeavesTheTutorialForTheMainMenu()
    {
        Launch();
        Tap("AboutHit");
        Engine.Run(1);
        Tap("SkipTabbed");
        // Eight seconds cover the way from Skip back to the main menu before the saved flag and
        // the menu are checked.
        Engine.Run(8);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayFirstTime", 0));
        Assert.Equal(GameState.MAINMENU, Control.state);
        Assert.Null(Engine.FindAny("Tutorial(Clone)"));
        Assert.True(GameObject.Find("MainMenuNotification") != null);
        Tap("StartTabbed");
        Tap("NormalTabbed");
        Assert.False(Control.tutorialMode);
        Assert.False(Bar.skipButton.activeSelf);
    }

    [Fact]
    public void BuyLifeWithEnoughCrossesRestoresLivesAndResumes()
    {
        // Three crosses, so the purchase below is seen as one cross spent (3 → 2).
        PlayerPrefs.SetInt("Cross", 3);
        PlayerPrefs.SetInt("Heart", 1);
        StartRun();
        Control.life = 0;
        BuyLife.OnAppear();
        Assert.True(Control.pause && Time.timeScale == 0);
        Engine.Run(1);
        // One second into the 3 s countdown the gauge has shrunk to 2/3, compared to one decimal
        // place.
        Assert.Equal(2f / 3, BuyLife.gauge.localScale.x, 1);
        Tap("BuyLifeTabbed");
        Assert.Equal(2, UserData.Instance().GetCross());
        Assert.Equal(4, Control.life);
        Assert.Equal(5, Control.invulnerableTime);
        Assert.True(!Control.pause && Time.timeScale == 1 && !BuyLife.gameObject.activeSelf);
        BuyLife.OnAppear();
        // The first purchase cost 1 cross; the next one shown costs 2.
        Assert.Equal("2", BuyLife.priceText.Text);   // the price rises with each use
    }

    [Fact]
    public void BuyLifeWithTooFewCrossesAsksForMoreOutsideTheShop()
    {
        PlayerPrefs.SetInt("Cross", 1);
        // With crossPrice 2 and only 1 cross the purchase cannot go through; in the SHOP state the
        // tap is ignored outright, while in GAME it opens the get-more-cross popup.
        Control.crossPrice = 2;
        StartRun();
        BuyLife.OnAppear();
        Control.ChangeState(GameState.SHOP);
        Tap("BuyLifeTabbed");
        Assert.Null(Engine.FindAny("GetMoreCrossPopup(Clone)"));
        Assert.True(BuyLife.menuActivate);
        Control.ChangeState(GameState.GAME);
        Tap("BuyLifeTabbed");
        Assert.NotNull(Engine.FindAny("GetMoreCrossPopup(Clone)"));
        Engine.Run(4);   // the countdown has stopped: no lose screen
        Assert.Equal(1, UserData.Instance().GetCross());
        Assert.True(Control.pause && BuyLife.gameObject.activeSelf);
        Assert.False(EndgameNotification.instance.gameObject.activeSelf);
        Tap("GetMoreCrossCloseTabbed");   // closed: the countdown runs again to the lose screen
        Assert.Null(Engine.FindAny("GetMoreCrossPopup(Clone)"));
        // After the popup closes the countdown runs again, and 3.1 s is past its 3 s end.
        Engine.Run(3.1f);
        Assert.True(EndgameNotification.instance.lose.active);
    }

    [Fact]
    public void BuyLifeWithACrossBoughtInTheShopTheCrossPopupOpened()
    {
        // Enough coins to buy a cross in the shop opened from the get-more-cross popup.
        PlayerPrefs.SetInt("Coin", 10000);
        StartRun();
        Control.life = 0;
        BuyLife.OnAppear();
        Tap("BuyLifeTabbed");
        Tap("GetMoreCrossShopTabbed");
        Engine.Run(1);
        Assert.Null(Engine.FindAny("GetMoreCrossPopup(Clone)"));
        Assert.True(BuyCoinsNotification.instance.gameObject.activeSelf);
        Tap("CoinCrossBuy");
        Tap("BuyLifeTabbed");   // refused under the shop
        Assert.Equal(0, Control.life);
        Tap("WindowClose");
        Engine.Run(1);
        Tap("BuyLifeTabbed");
        // With the bought cross, life goes from 0 to 3, the screen closes and the cross count
        // drops back to 0.
        Assert.Equal(3, Control.life);
        Assert.False(BuyLife.gameObject.activeSelf);
        Assert.Equal(0, UserData.Instance().GetCross());
    }

    [Fact]
    public void BuyLifeTimingOutEndsTheRunOnTheLoseScreen()
    {
        StartRun();
        BuyLife.OnAppear();
        // The countdown is 3 s: still up at 2.9 s, and 0.2 s more ends the run with gameState
        // NONE, the time scale restored to 1 and the lose screen up.
        Engine.Run(2.9f);
        Assert.True(BuyLife.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(BuyLife.gameObject.activeSelf);
        Assert.Equal("NONE", Control.gameState);
        Assert.Equal(1, Time.timeScale);
        Assert.True(EndgameNotification.instance.lose.active);
        Assert.False(EndgameNotification.instance.win.activeSelf);
    }
}
