/*
 * Handles the main menu buttons; every handler does nothing unless allowTouch is true. Buttons
 * that open a sub-menu clear allowTouch, so other buttons ignore taps until that sub-menu's close
 * sets it back. The three external-link buttons grant 200 coins only once, recorded in UserData,
 * and hide their coin badge. ShowExtraCoin re-hides claimed badges each time the menu appears.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MainMenuNotification : CGMMenu
{
    public CGMMenu statisticNotification;
    public CGMMenu objectiveNotification;
    public CGMMenu socialNotification;

    public GameObject multiply;
    public BGMultiply bgMultiply;
    public CGMMenuItem soundCGMMenu;

    public GameObject facebookCoins;
    public GameObject twitterCoins;
    public GameObject rateGameCoins;

    public static MainMenuNotification instance;

    /// <summary>
    /// Parent x positions: 0.05 on screen, -1.66 off screen; GetPosOut returns the off-screen
    /// value.
    /// </summary>
    protected float mainMenuPosIn = 0.05f;
    protected float mainMenuPosOut = -1.66f;

    /// <summary>
    /// Added as the product query parameter to every external link.
    /// </summary>
    protected string productCode = "undeadsoccer";

    /* ------ Methods ------ */
    public override void Awake()
    {
        instance = this;
    }

    public override void Start()
    {
        base.Start();
        objectiveNotification.OnDisappear();
    }

    public override void OnAppear()
    {
        multiply.SetActive(true);
        bgMultiply.Init();

        // Moves the parent, so everything grouped under it slides in together.
        iTween.MoveTo(gameObject.transform.parent.gameObject, new Hashtable { { "x", mainMenuPosIn }, { "time", 1 } });
        isAppear = true;

        ShowExtraCoin();
    }

    public override void OnDisappear()
    {
        bgMultiply.FadeOut();

        iTween.MoveTo(gameObject.transform.parent.gameObject, new Hashtable { { "x", mainMenuPosOut }, { "time", 1 } });
        isAppear = false;
    }
    public override float GetPosOut()
    {
        return mainMenuPosOut;
    }

    public override void ObjectiveHit()
    {
        if (allowTouch)
        {
            Debug.Log("OBJECTIVES");
            PlaySound();
            objectiveNotification.OnAppear();
            allowTouch = false;
        }
    }

    public override void CreditBtn()
    {
        if (allowTouch)
        {
            allowTouch = false;
            PlaySound();
            CreditMenuNotification.instance.OnAppear();
            Debug.Log("Credit");
        }
    }

    public override void SoundHit()
    {
        if (allowTouch)
        {
            PlaySound();
            Debug.Log("Sound");
            // Flips global mute, swaps both button sprites to match, then passes the state to the
            // sound bank and the main audio source.
            Control.mute = !Control.mute;
            Debug.Log("mute = " + Control.mute);

            if (Control.mute)
            {
                soundCGMMenu.normalSprite.displayFrame("menu_sound_off.png");
                soundCGMMenu.selectedSprite.displayFrame("menu_sound_off.png");
            }
            else
            {
                soundCGMMenu.normalSprite.displayFrame("menu_sound_on.png");
                soundCGMMenu.selectedSprite.displayFrame("menu_sound_on.png");
            }

            SoundBank.soundBank.Mute();
            MainAudioSource.mainAudioSource.mute = Control.mute;
        }
    }

    public override void TwitterHit()
    {
        if (allowTouch)
        {
            // The flag is saved together with the coin grant, so later taps only open the link.
            if (UserData.Instance().GetTwitterClicked() == false)
            {
                UserData.Instance().SetTwitterClicked(true);
                UserData.Instance().BuyCoins(200);
                twitterCoins.SetActiveRecursively(false);
            }

            PlaySound();

            Application.OpenURL("http://www.caltetec.com/redirect.php?product=" + productCode + "&to=twitter");
        }
    }

    public override void YoutubeHit()
    {
        if (allowTouch)
        {
            PlaySound();

            Application.OpenURL("http://www.caltetec.com/redirect.php?product=" + productCode + "&to=youtube");
        }
    }

    public override void FacebookHit()
    {
        if (allowTouch)
        {
            if (UserData.Instance().GetFacebookClicked() == false)
            {
                UserData.Instance().SetFacebookClicked(true);
                UserData.Instance().BuyCoins(200);
                facebookCoins.SetActiveRecursively(false);
            }

            PlaySound();

            Application.OpenURL("http://www.caltetec.com/redirect.php?product=" + productCode + "&to=facebook");
        }
    }

    public override void SocialHit()
    {
        if (allowTouch)
        {
            PlaySound();
            socialNotification.OnAppear();
            allowTouch = false;
        }
    }

    public override void MoregameHit()
    {
        if (allowTouch)
        {
            Debug.Log("HitMoreGame");
            PlaySound();
        }
    }

    public override void AboutHit()
    {
        if (allowTouch)
        {
            PlaySound();

            // Starts the tutorial: normal mode, reset camera, menu slid out and title UI hidden by
            // a coroutine.
            Control.tutorialMode = true;
            SelectModeNotification.instance.SetStartGame(GameMode.NORMAL);
            MoveCam.instance.InitCamPos();
            OnDisappear();
            StartCoroutine(TitleMenuNotification.instance.HideUI());
            isAppear = false;
        }
    }

    public override void HighscoreHit()
    {
        if (allowTouch)
        {
            Debug.Log("high score");
            PlaySound();
            // Its OnDisappear sets allowTouch back to true.
            GameObject.Instantiate(Resources.Load("HighscoreInstance"));
            allowTouch = false;
        }
    }

    public override void RategameHit()
    {
        if (allowTouch)
        {
            if (UserData.Instance().GetRateGameClicked() == false)
            {
                UserData.Instance().SetRateGameClicked(true);
                UserData.Instance().BuyCoins(200);
                rateGameCoins.SetActiveRecursively(false);
            }

            PlaySound();
            Debug.Log("Rategame");
            Application.OpenURL("http://www.caltetec.com/redirect.php?product=" + productCode + "&to=rategame");
        }
    }

    public override void StatisticHit()
    {
        if (allowTouch)
        {
            // Unlike the sub-menu buttons, this leaves allowTouch set.
            GameCenterManager.instance.ShowAchievement();
            Debug.Log("statistics");
            PlaySound();
        }
    }

    public override void PlaySound()
    {
        // Plays clip 38 on the shared main audio source, replacing whatever clip it held.
        MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
        MainAudioSource.mainAudioSource.Play();
    }

    public override void ShowExtraCoin()
    {
        if (UserData.Instance().GetFacebookClicked() == true) facebookCoins.SetActiveRecursively(false);
        if (UserData.Instance().GetTwitterClicked() == true) twitterCoins.SetActiveRecursively(false);
        if (UserData.Instance().GetRateGameClicked() == true) rateGameCoins.SetActiveRecursively(false);
    }

}
