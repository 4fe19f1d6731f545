/*
 * Continue prompt that pauses the game by setting timeScale to 0 and counts down from
 * defaultTimeLeft seconds, shown as a shrinking gauge. Using it spends Control.crossPrice crosses
 * and restores life. Running out of time or exiting ends the round as a loss through
 * EndgameNotification. menuActivate guards every action, and OnDisappear clears it and restores
 * timeScale to 1, so a tap and the timeout cannot both act.
 */
using System;

[Serializable]
public class BuyLifeNotification : CGMMenu {
    
    [NonSerialized]
    public static BuyLifeNotification instance;
    public fgSpriteTextMesh priceText;
    public fgSpriteTextMesh buyBtnText;
    public CGMMenuItem buyLifeButton;    
    public UnityEngine.Transform gauge;
    private float timeLeft;
    [UnityEngine.HideInInspector]
    public int defaultTimeLeft = 3;

    public bool menuActivate;
    
    public static BuyLifeNotification Instance() {
        if(instance == null) {
            instance = new BuyLifeNotification();
        }

        return instance;
    }

    public override void Awake() {
        instance = this;
    }

    public override void Update() {
        if(menuActivate) {
            // Steps by fixedDeltaTime rather than deltaTime, which keeps the countdown moving
            // after timeScale is set to 0. With a 0.02 step, 3 seconds run out after 150 updates.
            timeLeft -= UnityEngine.Time.fixedDeltaTime;
            UpdateTime(timeLeft, defaultTimeLeft);

            if(timeLeft <= 0) {
                ExitBuyLifeTabbed();
            }
        }
    }

    public override void OnAppear() {
        base.OnAppear();
        menuActivate = true;
        timeLeft = defaultTimeLeft;
        Control.pause = true;
        UnityEngine.Time.timeScale = 0;
        priceText.Text = ""+GetPrice();
        UpdateMenu();
    }
    
    public override void BuyLifeTabbed() {
    	if(menuActivate){
	        // Compares crosses against GetPrice, which returns Control.crossPrice, then spends
	        // that amount. It calls AddCrossPrice before restoring life to startLife plus the
	        // stored heart count.
	        if(GetPrice() <= UserData.Instance().GetCross()) {
	            UserData.Instance().UseCross(Control.crossPrice);
	            Control.AddCrossPrice();
				int tempheart = Control.startLife+UserData.Instance().GetHeart();
	            GameSceneControl.Instance().SetLife(tempheart);
	            Control.invulnerableTime = 5;
	            Control.gameState = "PLAY";
	            UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("BuyBallFx"));
	            OnDisappear();
	            Enemy.CheckStageClear();
	        } else {

				// With too few crosses outside the shop state, the countdown stops and touch is
				// turned off while GetMoreCrossPopup is spawned. In the shop state, only the sound
				// below plays.
				if(Control.state!=GameState.SHOP){
					menuActivate = false;
					allowTouch = false;
					UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("GetMoreCrossPopup"));
				}
				
	        }
	        MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
			MainAudioSource.mainAudioSource.Play();	
    	}
        
    }
    
    public override void ExitBuyLifeTabbed() {
    	if(menuActivate){
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[42];
			MainAudioSource.mainAudioSource.Play();	
	        // In handgun mode, the UI_bullet object is removed if found, before the loss screen
	        // opens.
	        if(Control.handgunMode){
	    		UnityEngine.GameObject obj = UnityEngine.GameObject.Find("UI_bullet");
	    		if(obj) UnityEngine.Object.Destroy(obj) ;
	    	}
			Control.gameState = "NONE";
			
			EndgameNotification.guiResult.Activate("LOSE");
	        OnDisappear();
    	}
    }
    public override void OnDisappear() {
        Control.pause = false;
        menuActivate = false;
        UnityEngine.Time.timeScale = 1;
        base.OnDisappear();
    }
    public override int GetPrice() {
        return Control.crossPrice;
    }
    
    public override void ResetTimeLeft() {
        timeLeft = defaultTimeLeft;
        UpdateMenu();
    }
    
    public override void UpdateMenu() {    	
        buyBtnText.Text = "Use";
    }
    
    public override void UpdateTime(float time, float maxTime) {
        if(time > 0) {
            UnityEngine.Vector3 scale = gauge.localScale;
            // Gauge width is the remaining fraction: 1.5 of 3 seconds gives an x scale of 0.5. At
            // or below zero, the width is pinned to 0.
            scale.x = time / maxTime;
            gauge.localScale = scale;
        } else {
            UnityEngine.Vector3 scale = gauge.localScale;
            scale.x = 0;
            gauge.localScale = scale;
        }
    }
}
