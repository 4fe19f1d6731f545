using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    static TutorialManager Tutorial => TutorialManager.instance;

    // A gameplay event sent to the tutorial view, as the host's `send` does.
    static void Event(string method, object value = null)
    {
        Engine.Send(Engine.FindAny("Tutorial(Clone)"), method, value);
        Engine.Step();
    }

    static void At(int state) => Assert.Equal(state, Tutorial.GetState());

    [Fact]
    public void TutorialButtonRunsEveryStateThenStartsTheFirstWave()
    {
        Launch();
        Tap("AboutHit");
        Assert.True(Control.tutorialMode);
        Assert.True(Control.isInvulnerable);
        Assert.Equal("PLAY", Control.gameState);
        Engine.Run(3.1f); At(0);
        // A timed state advances by itself; an event state waits for its event.
        Engine.Run(2.2f); At(1);
        Engine.Run(2.2f); At(2);
        Engine.Run(5); At(2);
        Event("OnKickBall"); At(3);
        Engine.Run(2.2f); At(4);
        Event("OnKickBall"); At(5);
        Engine.Run(2.2f); At(6);
        // A tilt passes only within 2 degrees of the camera's limit.
        Event("OnTiltDevice", "-20"); At(6);
        Event("OnTiltDevice", "-29"); At(7);
        Engine.Run(2.2f); At(8);
        Event("OnTiltDevice", "29"); At(9);
        Engine.Run(2.2f); At(10);
        Assert.Equal(1, CannonSpawn.enemyInScene);
        Event("OnKillZombies"); At(11);
        // "AWESOME!" ends, a second zombie comes, and "ONE MORE." waits for its kill.
        Engine.Run(3.3f); At(12);
        Assert.Equal(2, CannonSpawn.enemyInScene);
        Engine.Run(3); At(12);
        Event("OnKillZombies"); At(13);
        Engine.Run(2.2f); At(14);
        Event("OnGetPowerup"); At(15);
        Event("OnActivatePower"); At(16);
        Event("OnKickBall"); Engine.Run(0.6f); At(17);
        Engine.Run(3.2f); At(18);
        Assert.NotNull(TutorialShopNotification.instance);
        Assert.Equal(7, CannonSpawn.enemyInScene);
        Engine.Run(2.2f); At(19);
        Tap("OnTapShop"); At(20);
        Assert.Equal(400, UserData.Instance().GetCoins());
        Tap("OnBuyC4"); At(21);
        Assert.Equal(0, UserData.Instance().GetCoins());   // one C4 bought
        Engine.Run(4.4f); At(23);
        Assert.True(TutorialShopNotification.instance == null);
        Event("OnConsumableOpen"); At(24);
        Assert.Equal("1", ItemSlotNotification.instance.itemCount[(int)ITEM.BOMB].text);
        for (int i = 0; i < 5; i++) Event("OnKillZombies");
        Engine.Run(1.1f); At(25);
        Engine.Run(2.2f); At(26);
        Assert.Equal(8, CannonSpawn.enemyInScene);
        Event("CantDefSpit"); At(26);
        Assert.NotNull(Engine.FindAny("NormalCaption_down(Clone)"));
        Event("OnDefSpit"); At(27);
        ControlCannon.instance.SetPowerup(BallType.THUNDER);
        Event("OnKillZombies");
        Engine.Run(1.6f);

        // The end: normal play, first play marked, the manager gone, the first wave's spawning on.
        Assert.True(Tutorial == null);
        Assert.Null(Engine.FindAny("Tutorial(Clone)"));
        Assert.False(Control.tutorialMode);
        Assert.False(Control.isInvulnerable);
        int wave = CannonSpawn.monsterCount;
        Assert.True(wave > 0);
        Engine.Run(10);
        Assert.True(CannonSpawn.monsterCount < wave && CannonSpawn.enemyInScene > 0);
        // The spawner's start runs to its end: the cannon is back to the normal ball.
        Assert.Equal(BallType.NORMAL, ControlCannon.instance.powerup);
        // The last caption ("SWEET!...") slides out even though its manager is gone, and the kill step's caption goes with it.
        Assert.DoesNotContain(Engine.AllObjects, o => o.GetComponent<NormalCaption>() != null);
        Assert.Null(Engine.FindAny("NormalCaption(Clone)"));
    }

    [Fact]
    public void ATouchCaptionEndsItsTutorialStepOnce()
    {
        Launch();
        Tap("AboutHit");
        Engine.Run(7.6f); At(2);
        NormalCaption touch = Caption("NormalCaption", ActionMode.TOUCH, "GO");
        touch.Init("GO", true);
        Engine.Run(0.5f);
        Input.Tap(); Engine.Step();
        // A second touch while it slides out.
        Input.Tap(); Engine.Step();
        Engine.Run(0.5f); At(3);
    }

    [Fact]
    public void CaptionTypesItsTextAndOnlyATouchCaptionClosesOnATouchOnceTyped()
    {
        NormalCaption touch = Caption("NormalCaption", ActionMode.TOUCH, "TAP ME");
        NormalCaption timed = Caption("NormalCaption_down", ActionMode.TIME, "WAIT");
        Engine.Step(4);
        string shown = touch.fgText.Text;
        Assert.True(shown.Length > 0 && shown.Length < 6 && "TAP ME".StartsWith(shown));

        // A touch while typing is ignored.
        Input.Tap(); Engine.Step();
        Engine.Run(2.1f);
        Assert.False(touch == null);
        Assert.Equal("TAP ME", touch.fgText.Text);
        Assert.Equal("FINISHTEXT", touch.state);
        Assert.Equal("FINISHTEXT", timed.state);

        // Once typed, a touch slides the TOUCH caption out; the timed one stays.
        Input.Tap(); Engine.Step();
        Engine.Run(2.1f);
        Assert.True(touch == null);
        Assert.False(timed == null);

        // A caption that neither types nor uses the sprite font shows its whole text on its text mesh.
        NormalCaption plain = Caption("NormalCaption", ActionMode.TIME, "PLAIN");
        plain.useFg = false;
        plain.runText = false;
        Engine.Step(2);
        Assert.Equal("PLAIN", plain.textMesh.text);
    }

    static NormalCaption Caption(string path, ActionMode action, string text)
    {
        NormalCaption caption = ((GameObject)Object.Instantiate(Resources.Load(path))).GetComponent<NormalCaption>();
        caption.action = action;
        caption.Init(text);
        return caption;
    }
}
