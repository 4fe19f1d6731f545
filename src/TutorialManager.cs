/*
 * Runs a scripted, linear tutorial as a numbered state machine. StartState sets up one step:
 * captions, finger or pointer hints, kick permission, timers and a coin grant. NextState clears
 * the current event caption and hint, then moves to the next number. Game code reports player
 * actions through the On* callbacks, and each advances only when the current state matches the
 * action it expects. OnCaptionEnd advances timed dialogs and spawns enemies between steps. Step
 * timings and attempt counts go to the debug log, and state 28 calls EndTutorial, which returns to
 * normal play and destroys this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TutorialManager : MonoBehaviour
{
    [NonSerialized]
    public static TutorialManager instance;

    /// <summary>
    /// Current step number, starting at 0; changed only by NextState and GoToState.
    /// </summary>
    private int state;

    /// <summary>
    /// Running sum of the tilt amounts received in states 6 and 8, truncated to int at each
    /// addition.
    /// </summary>
    private int tiltAmount;
    /// <summary>
    /// Kills counted while in state 24; that step advances once this reaches 5.
    /// </summary>
    private int slowKillCount;
    /// <summary>
    /// Read by game code through AllowKick to gate ball kicks; StartState sets it step by step.
    /// </summary>
    private bool allowKick;

    [HideInInspector]
    public NormalCaption currentCaption;

    [HideInInspector]
    public GameObject currentTip;

    /// <summary>
    /// While true, Update adds each frame's delta time to timePass.
    /// </summary>
    private bool countTime;
    private float timePass;
    /// <summary>
    /// Receives the rounded step time under the key "TIME"; StartCountTime replaces it with a new
    /// dictionary.
    /// </summary>
    private Dictionary<string, string> dict;

    /// <summary>
    /// Kicks counted since the last reset, logged when a kick or kill step passes.
    /// </summary>
    private int kickCount;
    /// <summary>
    /// Shield attempts in state 26, starting at 1 and raised by each failed block.
    /// </summary>
    private int missCount;

    public TutorialManager()
    {
        dict = new Dictionary<string, string>();
    }

    public virtual void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Runs as a coroutine: enables invulnerability, loads item data and refreshes the item count,
    /// forces the game state to "PLAY", then waits 3 seconds before starting state 0.
    /// </summary>
    public virtual IEnumerator Start()
    {
        Control.isInvulnerable = true;
        UserData.Instance().LoadItemData();
        ItemSlotNotification.instance.UpdateitemCount();
        if (Control.gameState != "PLAY")
            Control.gameState = "PLAY";

        yield return new WaitForSeconds(3f);

        StartState(state);
    }

    public virtual void Update()
    {
        if (countTime)
            TimeCount();
    }

    public virtual void TimeCount()
    {
        timePass += Time.deltaTime;
    }

    /// <summary>
    /// Steps that call CreateDialog end by themselves after the given seconds, while steps that
    /// call CreateEventDialog wait for a matching On* callback. A StartCountTime in one step pairs
    /// with a LogCountTime in the next, so the log shows how long the player took.
    /// </summary>
    public virtual void StartState(int _state)
    {
        switch (_state) {
            case 0:
                CreateDialog("WELCOME TO UNDEAD SOCCER!", 2f);
                break;
            case 1:
                CreateDialog("YOU CAN FLICK THE BALL TO KICK.", 2f);
                break;
            case 2:
                ShowTip(0);
                StartCountTime();
                CreateEventDialog("TRY TO FLICK THE BALL.");
                SetEnableKick(true);
                break;
            case 3:
                LogCountTime("ON_TUTORIAL_PASS_FLICK1");
                CreateDialog("NICE!", 2);
                break;
            case 4:
                ShowTip(1);
                StartCountTime();
                CreateEventDialog("YOU CAN FLICK THE BALL TO ANY DIRECTION. TRY TO FLICK AGAIN.");
                break;
            case 5:
                LogCountTime("ON_TUTORIAL_PASS_FLICK2");
                CreateDialog("Excellent!", 2);
                SetEnableKick(false);
                break;
            case 6:
                StartCountTime();
                ShowPointer(new Vector2(-1.6f, 1.5f), 90f);
                break;
            case 7:
                LogCountTime("ON_TUTORIAL_PASS_TILT_LEFT");
                CreateDialog("GOOD!", 2);
                break;
            case 8:
                ShowPointer(new Vector2(1.6f, 1.5f), 270f);
                StartCountTime();
                break;
            case 9:
                LogCountTime("ON_TUTORIAL_PASS_TILT_RIGHT");
                CreateDialog("GREAT!", 2);
                break;
            case 10:
                SetEnableKick(true);
                kickCount = 0;
                CreateEventDialog("UNDEADS WILL RISE UP AND COME TO GET YOU. FLICK THE BALL TO KILL IT.");
                break;
            case 11:
                // kickCount was reset to 0 in state 10 and counts every kick since, so this logs
                // how many kicks the first kill took.
                LogFlurry("ON_TUTORIAL_PASS_KILL_ZOMBIE1", kickCount.ToString());
                CreateDialog("AWESOME!", 2);
                break;
            case 12:
                kickCount = 0;
                CreateEventDialog("ONE MORE.");
                break;
            case 13:
                LogFlurry("ON_TUTORIAL_PASS_KILL_ZOMBIE2", kickCount.ToString());
                SetEnableKick(false);
                CreateDialog("WICKED!", 2f);
                break;
            case 14:
                kickCount = 0;
                SetEnableKick(true);
                CreateEventDialog("POWER UP MAY BE DROPPED. FLICK THE BALL TO HIT IT.");
                break;
            case 15:
                LogFlurry("ON_TUTORIAL_PASS_COLLECT_POWERUP", kickCount.ToString());
                SetEnableKick(false);
                ShowPointer(new Vector2(1.3f, -0.55f), 300f);
                StartCountTime();
                CreateEventDialog("NOW TAP POWER UP TO USE IT'S POWER.");
                break;
            case 16:
                LogCountTime("ON_TUTORIAL_PASS_TAP_LIGHTING");
                StartCountTime();
                ShowTip(1);
                SetEnableKick(true);
                CreateEventDialog("YOU NOW TEMPORARILY HAVE LIGHTING POWER! TRY TO FLICK THE BALL.");
                break;
            case 17:
                LogCountTime("ON_TUTORIAL_PASS_FLICK_LIGHTINGBALL");
                CreateDialog("NICE!", 3f);
                SetEnableKick(false);
                break;
            case 18:
                SetEnableKick(false);
                CreateDialog("SPECIAL ITEMS CAN HELP YOU SURVIVE LONGER.", 2f);
                break;
            case 19:
                ShowPointer(new Vector2(0.7f, 1.12f), 60f);
                CreateEventDialog("THIS IS A SHOP MENU. YOU CAN BUY ITEMS AND UPGRADE YOUR SKILLS HERE. TAP ITEMS BUTTON");
                break;
            case 20:
                ShowPointer(new Vector2(0.75f, 1.5f), 300f);
                // Grants 400 coins so the player can afford the purchase this step asks for.
                UserData.Instance().BuyCoins(400);
                CreateEventDialog("I WILL GIVE YOU SOME COINS. NOW SELECT BUY BUTTON TO PURCHASE C4.");
                break;
            case 21:
                CreateDialog("EXCELLENT!", 2f);
                break;
            case 22:
                CreateDialog("LET'S GET BACK TO THE GAME.", 2f);
                break;
            case 23:
                // Swaps the shop overlay for the item slot bar before pointing at its open button.
                TutorialShopNotification.instance.OnDisappear();
                ItemSlotNotification.instance.OnAppear();
                SetEnableKick(false);
                StartCountTime();
                ShowPointer(new Vector2(-1.5f, -0.25f), 60f, true);
                CreateEventDialog("TAP THE BUTTON TO OPEN ITEM BAR.");
                break;
            case 24:
                LogCountTime("ON_TUTORIAL_PASS_TAP_SIDE_BAR");
                StartCountTime();
                ShowPointer(new Vector2(-1.5f, 0.2f), 45f, true);
                CreateEventDialog("NOW TAP THE BOMB TO USE IT.");
                break;
            case 25:
                LogCountTime("ON_TUTORIAL_PASS_TAP_BOMB");
                CreateDialog("AWESOME!", 2f);
                break;
            case 26:
                IngameMenuNotification.instance.ShowUtil();
                ItemSlotNotification.instance.HideUI();
                // Starts at 1 so the logged value counts the successful block as an attempt;
                // CantDefSpit adds one per miss.
                missCount = 1;
                // Places the pointer relative to the interface size: with InterfaceSize()
                // returning 3, y is -1.6 + 1.5 = -0.1.
                float y = (-1.6f + (UICam.instance.InterfaceSize() / 2));
                ShowPointer(new Vector2(-1.15f, y), 125f);
                CreateEventDialog("SOME UNDEAD CAN ATTACK FROM AFAR. USE THE SHIELD TO BLOCK IT.");
                break;
            case 27:
                LogFlurry("ON_TUTORIAL_PASS_BLOCK", missCount.ToString());
                kickCount = 0;
                SetEnableKick(true);
                CreateEventDialog("NOW, KILL THE SNEEZER.");
                break;
            case 28:
                LogFlurry("ON_TUTORIAL_PASS_KILL_SNEEZER", kickCount.ToString());
                CreateDialog("SWEET!  LET THE FIGHT BEGINS.", 2f);
                // EndTutorial destroys this object in the same call, right after this final dialog
                // is created.
                EndTutorial();
                break;
        }
    }

    /// <summary>
    /// Cleanup runs before the increment. StartState for the next step may assign new
    /// currentCaption and currentTip values, and those would be moved out or destroyed if the order
    /// were reversed.
    /// </summary>
    public virtual void NextState()
    {
        if (currentCaption)
            currentCaption.MoveOut();

        if (currentTip != null)
            UnityEngine.Object.Destroy(currentTip);

        state++;
        StartState(state);
    }

    /// <summary>
    /// Jumps straight to a step without moving out the current caption or destroying the current
    /// hint, unlike NextState.
    /// </summary>
    public virtual void GoToState(int _state)
    {
        state = _state;
        StartState(state);
    }

    public virtual void FinishState(int _state)
    {
    }

    public virtual void CreateCaption(string text)
    {
        GameObject caption = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NormalCaption"));
        NormalCaption cap = (NormalCaption)caption.GetComponent(typeof(NormalCaption));
        cap.Init(text);
    }

    public virtual void CreateCaption(string text, bool autoNextState)
    {
        GameObject caption = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NormalCaption"));
        NormalCaption cap = (NormalCaption)caption.GetComponent(typeof(NormalCaption));
        cap.Init(text, autoNextState);
    }

    /// <summary>
    /// Uses the "NormalCaption_down" prefab with InitNoEvent and a fixed 2 seconds, so the message
    /// shows without touching the step number.
    /// </summary>
    public virtual void CreateCaptionNoState(string text, float time)
    {
        GameObject caption = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NormalCaption_down"));
        NormalCaption cap = (NormalCaption)caption.GetComponent(typeof(NormalCaption));
        cap.InitNoEvent(text, 2f);
    }

    /// <summary>
    /// InitTime runs as a coroutine on the caption itself, with true as its second argument; the
    /// caption is not kept in currentCaption.
    /// </summary>
    public virtual void CreateDialog(string text, float time)
    {
        GameObject caption = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NormalCaption"));
        NormalCaption cap = (NormalCaption)caption.GetComponent(typeof(NormalCaption));
        cap.StartCoroutine(cap.InitTime(text, true, time));
    }

    /// <summary>
    /// The event caption stays until the step changes, and storing it in currentCaption is what
    /// lets NextState move it out.
    /// </summary>
    public virtual void CreateEventDialog(string text)
    {
        GameObject caption = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NormalCaption"));
        currentCaption = (NormalCaption)caption.GetComponent(typeof(NormalCaption));
        currentCaption.InitEvent(text);
    }

    public virtual int GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Called when a caption finishes. Spawns the enemies each upcoming step needs, keyed on the
    /// state that just ended. State 11 advances itself after a delay instead of through autoNext,
    /// which advances every other timed dialog.
    /// </summary>
    public virtual IEnumerator OnCaptionEnd(bool autoNext)
    {
        if (state == 9)
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(0, -1.5f, 100));

        // State 11 spawns the second zombie after 1 second, advances itself, then exits so the
        // autoNext branch below cannot advance a second time.
        if (state == 11)
        {
            yield return new WaitForSeconds(1f);
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(0, -1.5f, 100));
            NextState();
            yield break;
        }

        if (state == 17)
        {
            // Five zombies in an arc from x -2 to 2, with the middle one furthest away at z 112.
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(-2, -1.5f, 108));
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(-1, -1.5f, 110));
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(0, -1.5f, 112));
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(1, -1.5f, 110));
            CannonSpawn.instance.SpawnName("EnemyZombie", new Vector3(2, -1.5f, 108));
        }

        if (state == 25)
            CannonSpawn.instance.SpawnName("EnemySpitter", new Vector3(0, -1.5f, 100));

        if (state == 17)
        {
            // Runs after the zombies above are spawned, opening the tutorial shop overlay for the
            // shop steps that follow.
            UnityEngine.Object.Instantiate(Resources.Load("TutorialShopNotification"));
            Debug.Log("SHOW SHOP");
        }

        if (autoNext)
        {
            yield return new WaitForSeconds(0.1f);
            NextState();
        }
    }

    public virtual IEnumerator OnKickBall()
    {
        // Advances from 2 to 3 or from 4 to 5; the check for 16 below then sees the new number,
        // which cannot be 16.
        if (state == 2 || state == 4)
            NextState();

        if (state == 16)
        {
            // After half a second, resets the count of the gauge on the object tagged "BallGauge"
            // and advances to 17.
            yield return new WaitForSeconds(0.5f);
            GameObject gaugeObject = GameObject.FindGameObjectWithTag("BallGauge");
            BallGauge ballG = (BallGauge)gaugeObject.GetComponent(typeof(BallGauge));
            ballG.ForceCountTemp(0);
            NextState();
        }

        // Runs on every call, after any advance and after the wait in state 16.
        kickCount++;
    }

    public virtual void OnTiltDevice(float _amount)
    {
        Debug.Log("tilt Recieved" + _amount);
        if (state == 6 || state == 8)
        {
            Debug.Log("tiltAmout = " + tiltAmount);
            tiltAmount = (int)(tiltAmount + _amount);

            // Each condition reads this call's _amount, not the running total. State 6 passes once
            // _amount is at most rotateMin + 2, and state 8 once it is at least rotateMax - 2. If
            // rotateMin were -20, an amount of -19 passes because it is not above -18, while -17
            // does not.
            if (!(_amount > MoveCam.instance.rotateMin + 2) && state == 6)
                NextState();
            else if (!(_amount < MoveCam.instance.rotateMax - 2) && state == 8)
                NextState();
        }
    }

    /// <summary>
    /// Checks run in order on the current number, so a kill in state 10 moves to 11 and the state
    /// 12 check that follows does not match.
    /// </summary>
    public virtual IEnumerator OnKillZombies()
    {
        if (state == 10)
            NextState();

        if (state == 12)
            NextState();

        if (state == 24)
        {
            slowKillCount++;

            if (slowKillCount >= 5)
            {
                // The fifth kill waits 1 second and then advances to 25.
                yield return new WaitForSeconds(1f);
                NextState();
            }
        }

        if (state == 27)
        {
            // A 1.5 second delay before state 28, which ends the tutorial.
            yield return new WaitForSeconds(1.5f);
            NextState();
        } 
    }

    public virtual void OnGetPowerup()
    {
        if (state == 14) {
            Debug.Log(state);
            NextState();
        }
    }

    public virtual void OnActivatePower()
    {
        if (state == 15)
            NextState();
    }

    /// <summary>
    /// OnTapShop, OnBuyC4 and OnShopExit advance from any state, without the state check the other
    /// callbacks use.
    /// </summary>
    public virtual void OnTapShop()
    {
        NextState();
    }

    public virtual void OnBuyC4()
    {
        NextState();
    }

    public virtual void OnShopExit()
    {
        NextState();
    }

    public virtual void OnConsumableOpen()
    {
        if (state == 23)
            NextState();
    }

    public virtual void OnShieldUse()
    {
    }

    public virtual void OnDefSpit()
    {
        if (state == 26)
            NextState();
    }

    /// <summary>
    /// A failed block in state 26 counts a miss and shows "Try again" without changing step.
    /// </summary>
    public virtual void CantDefSpit()
    {
        if (state == 26)
        {
            missCount++;
            CreateCaptionNoState("Try again", 2f);
        }
    }

    public virtual void OnConsumeableUse()
    {
    }

    public virtual void SetEnableKick(bool _enable)
    {
        allowKick = _enable;
    }

    public virtual bool AllowKick()
    {
        return allowKick;
    }

    public virtual void ShowTip(int _id)
    {
        // Only ids of 1 or below create a Finger hint; a larger id leaves currentTip unchanged.
        if (_id <= 1)
        {
            currentTip = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Finger"));
            Finger finger = (Finger)currentTip.GetComponent(typeof(Finger));
            finger.Init(_id);
        }
    }

    public virtual void ShowPointer(Vector2 pos, float rot)
    {
        currentTip = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("TutorialPointer"));
        TutorialPointer pt = (TutorialPointer)currentTip.GetComponent(typeof(TutorialPointer));
        pt.Init(pos, rot);
    }

    public virtual void ShowPointer(Vector2 pos, float rot, bool autoAlign)
    {
        currentTip = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("TutorialPointer"));
        TutorialPointer pt = (TutorialPointer)currentTip.GetComponent(typeof(TutorialPointer));

        if (autoAlign)
        {
            // With an aspectRatio of 2, y rises by (3 - 2) / 2 = 0.5, and with 3 it stays put.
            pos.y += (3f - InterfaceCtrl.aspectRatio) / 2;
        }

        pt.Init(pos, rot);
    }

    public virtual void EndTutorial()
    {
        // Ends invulnerability, records that the first play is done and leaves tutorial mode.
        Control.isInvulnerable = false;
        UserData.Instance().SetPlayFirstTime();
        Control.tutorialMode = false;
        // Starting the coroutine on the spawner makes that component own it, so it keeps running
        // after this object is destroyed below.
        CannonSpawn.instance.StartCoroutine(CannonSpawn.instance.Init());
        if (currentCaption)
            UnityEngine.Object.Destroy(currentCaption.gameObject);

        if (currentTip != null)
            UnityEngine.Object.Destroy(currentTip);

        ItemSlotNotification.instance.OnAppear();
        IngameMenuNotification.instance.ShowUtil();
        IngameMenuNotification.instance.skipButton.SetActive(false);
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void StartCountTime()
    {
        timePass = 0;
        countTime = true;
        // Each LogCountTime in StartState follows a StartCountTime in the step before, so "TIME"
        // goes into a new dictionary; Dictionary.Add throws if the key is already present.
        dict = new Dictionary<string, string>();
        dict.Clear();
    }

    public virtual float StopCountTime()
    {
        countTime = false;
        Debug.Log("Time passed : " + timePass);
        return timePass;
    }

    /// <summary>
    /// Stops the timer and logs the seconds rounded to the nearest whole number, so 2.6 becomes
    /// "3", but returns the unrounded value.
    /// </summary>
    public virtual float LogCountTime(string key)
    {
        countTime = false;
        string time = Mathf.RoundToInt(timePass).ToString();
        Debug.Log(key + " : " + time);
        dict.Add("TIME", time);
        return timePass;
    }

    /// <summary>
    /// Builds a one-entry dictionary from key and data and writes the pair to the debug log.
    /// </summary>
    public virtual void LogFlurry(string key, string data)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(key, data);
        Debug.Log("LOG>>" + key + " : " + data);
    }

    public virtual void Main()
    {
    }

}
