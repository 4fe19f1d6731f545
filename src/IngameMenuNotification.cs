/*
 * Runs the in-game HUD: it shows life and wave values from Control and handles the pause, skip and
 * shield buttons. Tapping the shield button shows the shield, sets Control.useShield and starts a
 * cooldown whose on-screen text doubles as the "cooling down" flag. FixedUpdate drains shieldTime
 * to pull the shield away. Update drains the cooldown and re-arms the button when it runs out. The
 * pause, endgame and buy-life overlays are hidden on Start and on every OnAppear, and pause and
 * skip switch Time.timeScale between 0 and 1.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public partial class IngameMenuNotification : CGMMenu
{
    public PauseNotification pauseNotification;
    public EndgameNotification endgameNotification;
    public BuyLifeNotification buylifeNotification;
    public GameObject menuGroup;
    public CGMMenuItem utilBT;
    public TextMesh utilCountdownText;
    /// <summary>
    /// Seconds of cooldown before the shield button works again; UtilTabbed subtracts twice the
    /// shield upgrade value, so an upgrade of 5 gives 30 - 10 = 20 seconds.
    /// </summary>
    public float utilCountdownBase = 30;
    /// <summary>
    /// Remaining cooldown seconds; Update only counts it down while utilCountdownText is active.
    /// </summary>
    public float utilCountdownTemp;
    public GameObject shield;

    /// <summary>
    /// Last shown values; ShowLife compares life against Control.life so the flash animation and
    /// text update run only when the value changes.
    /// </summary>
    int coin;
    int score;
    int life;

    public CGMMenuItem pauseBT;
    public CGMSprite coinCGM;
    public CGMSprite scoreCGM;
    public CGMSprite lifeCGM;
    public CGMSprite waveCGM;
    public CGMSprite shieldCGM;
    public Transform shieldBtnTran;
    public CGMSprite uiBar;
    public TextMesh coinTextMesh;
    public TextMesh scoreTextMesh;
    public TextMesh lifeTextMesh;
    public TextMesh waveTextMesh;
    /// <summary>
    /// Starts at -1 so the first ShowWave call writes the text, unless Control.sceneId is also -1.
    /// </summary>
    public int wave = -1;

    public AudioSource audioSource;
    /// <summary>
    /// Seconds the shield stays up, set in EnableShield and counted down in FixedUpdate.
    /// </summary>
    public float shieldTime;
    /// <summary>
    /// True from a successful UtilTabbed until UtilTabbedRelease.
    /// </summary>
    public bool shieldTabbed;

    public GameObject skipButton;

    public static IngameMenuNotification instance;

    protected bool onTween;

    protected float scoreSize = 0.015f;

    /* ------ Methods ------ */
    public override void Awake()
    {
        // Set in Awake so other components can reach this HUD from their own Start.
        instance = this;
    }

    public override void Start()
    {
        base.Start();
        // The countdown text's active state marks the cooldown; Update and UtilTabbed both read
        // it, so it must start hidden for the button to work.
        utilCountdownText.gameObject.SetActive(false);
        shieldCGM.gameObject.SetActive(false);

        coin = 0;

        coinTextMesh.text = "0";
        scoreTextMesh.text = "0";
        lifeTextMesh.text = "0";

        pauseNotification.OnDisappear();
        endgameNotification.OnDisappear();
        buylifeNotification.OnDisappear();

        // Restores normal time in case a pause left timeScale at 0.
        Time.timeScale = 1;
    }

    public override IEnumerator FadeMusic()
    {
        // Lowers the volume by 0.01 per frame, so a full volume of 1.0 takes about 100 frames
        // before the sound bank volume is set to 0.8.
        while (instance.audioSource.volume > 0)
        {
            instance.audioSource.volume -= 0.01f;
            yield return null;
        }

        SoundBank.soundBank.audioSource.volume = 0.8f;
    }

    public override void Update()
    {
        if (utilCountdownText.gameObject.activeSelf)
        {
            if (utilCountdownTemp > 0)
            {
                utilCountdownTemp -= Time.deltaTime;
                // Floor shows whole seconds, e.g. 12.7 remaining shows "12".
                utilCountdownText.text = "" + Mathf.Floor(utilCountdownTemp);
            }
            else
            {
                // Cooldown over: spawns the ready effect just behind the button (z + 0.1),
                // restores the button's colours and collider, refills the timer and hides the
                // text, which ends the cooldown.
                GameObject.Instantiate(Resources.Load("UtilityReady"), shieldBtnTran.position + new Vector3(0, 0, 0.1f), shieldBtnTran.rotation);
                utilBT.normalSprite.color = Color.white;
                utilBT.selectedSprite.color = Color.white;
                utilBT.collider.enabled = true;
                utilCountdownTemp = utilCountdownBase;
                utilCountdownText.gameObject.SetActive(false);
            }
        }

        ShowCoin();
        ShowScore();
        ShowLife();
        ShowWave();
    }

    public override void OnAppear()
    {
        base.OnAppear();
        pauseNotification.OnDisappear();
        endgameNotification.OnDisappear();
        buylifeNotification.OnDisappear();

        Time.timeScale = 1;
        ShowIngameUI();
    }

    public override void ShowWave()
    {
        if (Control.sceneId != wave)
        {
            wave = Control.sceneId;
            waveTextMesh.text = "" + (wave + 1);
        }
    }

    public override void ShowLife()
    {
        if (life != Control.life)
        {
            // Life pulse: scale up to 0.007, flash red and white three times, scale back to
            // 0.0055; eight 0.2 s steps, 1.6 s in total.
            lifeCGM.runAction(new CGMSequence(new CGMScaleTo(0.2f, 0.007f), new CGMTintTo(0.2f, Color.red), new CGMTintTo(0.2f, Color.white), new CGMTintTo(0.2f, Color.red), new CGMTintTo(0.2f, Color.white), new CGMTintTo(0.2f, Color.red), new CGMTintTo(0.2f, Color.white), new CGMScaleTo(0.2f, 0.0055f)));

            life = Control.life;
            // Clamped for display only, so a negative life shows "0" and anything above 999 shows
            // "999".
            lifeTextMesh.text = "" + Mathf.Clamp(life, 0, 999);
        }
    }

    public override void PauseTabbed()
    {
        // Ignored while already paused or in tutorial mode.
        if (!Control.pause && !Control.tutorialMode)
        {
            MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
            MainAudioSource.mainAudioSource.Play();

            Control.pause = true;
            // A timeScale of 0 stops Time.deltaTime, which also freezes the shield cooldown in
            // Update.
            Time.timeScale = 0;

            pauseNotification.OnAppear();
        }
    }

    public override void HideIngameUI()
    {
        // Slides the shield button down to y -3 over one second.
        iTween.MoveTo(utilBT.gameObject, new Hashtable { { "y", -3f }, { "time", 1 } });

        ItemSlotNotification.instance.OnDisappear();
    }

    public override void ShowIngameUI()
    {
        float camDiff = (3f - InterfaceCtrl.aspectRatio) / 2;
        // Orthographic size is half the view height, so with a size of 5 the menu group moves to y
        // 2, pinned near the top edge.
        float menuGroupY = UICam.instance.cam.orthographicSize - 3f;
        iTween.MoveTo(menuGroup, new Hashtable { { "y", menuGroupY }, { "time", 1 } });

        if (!Control.tutorialMode)
        {
            // Outside the tutorial the item slots show and the skip button hides; in the tutorial
            // it is the other way round.
            ShowUtil();

            ItemSlotNotification.instance.OnAppear();
            skipButton.SetActiveRecursively(false);
        }
        else
        {
            ItemSlotNotification.instance.OnDisappear();
            skipButton.SetActiveRecursively(true);
        }
    }

    public override void ShowUtil()
    {
        // Raises the button by half of how far the aspect ratio falls below 3; e.g. 1.5 gives 0.75
        // and a target y of -1.15.
        float camDiff = (3f - InterfaceCtrl.aspectRatio) / 2;
        iTween.MoveTo(utilBT.gameObject, new Hashtable { { "y", -1.9f + camDiff }, { "time", 1 } });

        float menuGroupY = UICam.instance.cam.orthographicSize - 3f;
        iTween.MoveTo(menuGroup, new Hashtable { { "y", menuGroupY }, { "time", 1 } });

        // Finds by name across the whole scene and destroys the object if one exists.
        GameObject uiBulletObj = GameObject.Find("UI_bullet");
        if (uiBulletObj)
            Destroy(uiBulletObj);
    }

    public override void FixedUpdate()
    {
        // Uses fixedDeltaTime, so the shield runs on physics steps, which Unity does not run while
        // timeScale is 0.
        if (Control.useShield)
        {
            shieldTime -= Time.fixedDeltaTime;
            if (shieldTime < 0)
                DisableShield();
        }
    }

    public override void UtilTabbed()
    {
        if (!Control.tutorialMode)
        {
            // Normal play needs: not paused, gameState "PLAY", no cooldown running and no handgun
            // mode.
            if (!Control.pause && Control.gameState == "PLAY" && !utilCountdownText.gameObject.active && !Control.handgunMode)
            {
                utilCountdownTemp = utilCountdownBase - UserData.Instance().GetShield() * 2;
                utilCountdownText.gameObject.SetActive(true);
                EnableShield();
                shieldTabbed = true;
            }
        }
        else
        {
            // Tutorial needs state 21 or later and uses a fixed 5-second cooldown.
            if (!Control.pause && TutorialManager.instance.GetState() >= 21)
            {
                utilCountdownTemp = 5;
                utilCountdownText.gameObject.SetActive(true);
                EnableShield();
                shieldTabbed = true;
            }
        }
    }

    public override IEnumerator SkipTabbed()
    {
        Debug.Log("skip tabbed");
        LoadScreen.instance.Show();

        MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
        MainAudioSource.mainAudioSource.Play();

        Control.ChangeState(GameState.MAINMENU);
        Control.sceneId = 0;

        // timeScale must be back at 1 before the WaitForSeconds below, which counts scaled time
        // and would never finish at 0.
        if (Control.pause)
        {
            Control.pause = false;
            Time.timeScale = 1;
        }

        // Marks first play as done and leaves tutorial mode, so skipping does not bring the tutorial back.
        UserData.Instance().SetPlayFirstTime();
        Control.tutorialMode = false;

        yield return new WaitForSeconds(1);
        // Reloads the current scene one second after the load screen appears.
        Application.LoadLevel(Application.loadedLevelName);
    }

    public override void UtilTabbedRelease()
    {
        shieldTabbed = false;
    }

    public override void EnableShield()
    {
        string strShield = null;
        // An equip id of -1 selects the default frame; otherwise the id is padded to three digits,
        // e.g. 7 gives "shield_dec_007.png".
        if (UserData.Instance().GetEquipShield() == -1) strShield = "shield_bin.png";
        else
        {
            int shieldId = UserData.Instance().GetEquipShield();

            strShield = string.Format("shield_dec_{0:000}.png", shieldId);
        }

        if (shieldCGM != null && strShield != null) shieldCGM.displayFrame(strShield);

        // Slides the shield into view in 0.5 s, with y shifted by the UI camera's offset.
        iTween.MoveTo(shield, new Hashtable { { "y", -0.7f - UICam.instance.GetCamdiff() }, { "x", -1 }, { "time", 0.5f }, { "easetype", "easeOutExpo" } });
        shieldCGM.gameObject.SetActive(true);
        Control.useShield = true;

        utilBT.normalSprite.color.a = 0.1f;
        utilBT.selectedSprite.color.a = 0.1f;

        // Lasts 2 s plus 0.1 s per shield level, e.g. level 5 gives 2.5 s.
        shieldTime = 2 + UserData.Instance().shieldLevel * 0.1f;
    }

    public override void DisableShield()
    {
        // Slides the shield off-screen over one second; shieldCGM stays active, and EnableShield
        // moves it back later.
        iTween.MoveTo(shield, new Hashtable { { "y", -4.5f }, { "x", -1.5f }, { "time", 1 } });
        Control.useShield = false;
    }

    public override void ShieldHit()
    {
        iTween.ShakePosition(shield, new Hashtable { { "amount", new Vector3(0.2f, 0.2f, 0.2f) }, { "time", 0.3f } });
    }

}
