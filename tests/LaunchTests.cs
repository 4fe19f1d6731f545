/*
 * Drives the game from its first scene on the engine's clock and checks what a start shows. The
 * splash is up alone for the first three seconds; after that the control object and the title GUI
 * take its place. The rate prompt opens at launch only when the saved counters meet their
 * threshold.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void FirstSceneShowsTheSplashThenTheMainMenu()
    {
        Application.LoadLevel("Main");
        Engine.Run(3);
        Assert.NotNull(GameObject.Find("Splash_InGame(Clone)"));
        Assert.Null(GameObject.Find("GUIScene(Clone)"));
        Engine.Run(4);
        Assert.Null(GameObject.Find("Splash_InGame(Clone)"));
        Assert.NotNull(GameObject.Find("GameControl(Clone)"));
        Assert.NotNull(GameObject.Find("GUIScene(Clone)"));
        Assert.True(Control.runSplash);
        Assert.True(MainMenuNotification.instance.isAppear);
        Assert.Null(NativeAlertView.current);
    }

    [Fact]
    public void RatePromptShowsPastTheThresholdAndLaterRaisesIt()
    {
        // With RATEGAME equal to COUNTRATE at 5, the prompt opens at launch and RATEGAME is reset
        // to 0. Answering with button 1 then moves the threshold from 5 to 7, both in Control and
        // in the saved COUNTRATE.
        PlayerPrefs.SetInt("RATEGAME", 5);
        PlayerPrefs.SetInt("COUNTRATE", 5);
        Control.rateGameCheck = 5;
        Control.countCheckRate = 5;
        Launch();
        Assert.NotNull(NativeAlertView.current);
        Assert.Equal(0, PlayerPrefs.GetInt("RATEGAME"));
        NativeAlertView.Answer(1);
        Assert.Equal(7, Control.countCheckRate);
        Assert.Equal(7, PlayerPrefs.GetInt("COUNTRATE"));

        // A second start comes back to the title without the splash and without asking again.
        Application.LoadLevel("Main");
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("GUIScene(Clone)"));
        Assert.Null(NativeAlertView.current);
    }
}
