/*
 * Runs the end-of-round screen for a won or lost stage. Activate stores "WIN" or "LOSE" in type. A
 * win awards achievements by scene and mode and then calls Setevent; a loss zeroes the money
 * reward and calls MoveCam's Dead instead. Setevent saves coins, clears tagged scene objects, sets
 * up the Next button, jingle, leaderboard and ads, then checks objectives. The Endgame*Tabbed
 * button handlers do nothing while the shop or a hint is open; otherwise they restart, return to
 * the title, advance, buy coins or open the shop, with type steering several of them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndgameNotification : CGMMenu 
{
	/// <summary>
	/// Awake sets both instance and guiResult to this object, so the two always refer to the same
	/// menu.
	/// </summary>
	static public EndgameNotification instance ; 
	/// <summary>
	/// Only "WIN" and "LOSE" match a case in Activate and Setevent; any other value skips both
	/// switches.
	/// </summary>
	public string type = "LOSE";
	static public EndgameNotification guiResult;
	public GameObject win;
	public GameObject lose;
	public AudioSource audioSource;

	
	public GameObject firework01,firework02;
	/// <summary>
	/// Holds 0 until FadeBgmMusic first runs, so until then Update sets the music volume to 0
	/// whenever the jingle source is idle.
	/// </summary>
	protected float tempBGMSound = 0f;
	
	public CGMMenuItem btnMenu ;
	public CGMMenuItem btnNext ;
	public CGMMenuItem btnRestart ;
	public UnityEngine.TextMesh txtEnergy;
	public UnityEngine.TextMesh txtEnergyCost;
	
	public fgSpriteTextMesh fg_buyableCount;
	
	override public void Start()
	{
		base.Start();
	}
	
	override public void Awake () 
	{
		guiResult = this;
		instance = this;
	}
	
	override public void Activate(string str)//str char "LOSE" or "WIN"
	{

		// The ingame UI is hidden for either result, before the result branch runs.
		IngameMenuNotification.instance.HideIngameUI();
		type = str;
		switch(type)
		{
		case "LOSE" :
		{
			
			// A loss forfeits the round's money reward, and this branch does not call Setevent.
			Control.moneyReward = 0;
			MoveCam.instance.Dead();
			break;
		}
			
		case "WIN" :
		{
	
			// The scene 5, 10 and 15 achievements also require that isLoseLife is false; every
			// achievement here is reported with the value 100.
			if(Control.sceneId == 5 && !Control.isLoseLife)
				CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_1STPLAY_FIVE, 100);
			if(Control.sceneId == 10 && !Control.isLoseLife)
				CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_2NDPLAY_TEN, 100);
			if(Control.sceneId == 15 && !Control.isLoseLife)
				CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_3RDPLAY_FIFTEEN, 100);
			
			// Mode achievements depend only on the scene id, not on lives lost; for example, scene
			// 12 reports one in every mode, while scene 4 counts only in HARD.
			if(Control.gameMode == GameMode.NORMAL)
			{
				if(Control.sceneId == 3)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_1STPLAY3_NORMAL, 100);
				if(Control.sceneId == 6)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_1STPLAY6_NORMAL, 100);
				if(Control.sceneId == 9)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_1STPLAY9_NORMAL, 100);
				if(Control.sceneId == 12)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_1STPLAY12_NORMAL, 100);
			}
			
			else if(Control.gameMode == GameMode.HARD)
			{
				if(Control.sceneId == 4)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_2NDPLAY4_NIGHTMARE, 100);
				if(Control.sceneId == 8)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_2NDPLAY8_NIGHTMARE, 100);
				if(Control.sceneId == 12)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_2NDPLAY12_NIGHTMARE, 100);
				if(Control.sceneId == 16)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_2NDPLAY16_NIGHTMARE, 100);
			}
			
			else if(Control.gameMode == GameMode.HELL)
			{
				if(Control.sceneId == 3)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_3RDPLAY3_HELL, 100);
				if(Control.sceneId == 6)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_3RDPLAY6_HELL, 100);
				if(Control.sceneId == 9)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_3RDPLAY9_HELL, 100);
				if(Control.sceneId == 12)
					CGMGameCenter.Instance().setAchievement(ACHIEVEMENTS.ACHIEVEMENT_3RDPLAY12_HELL, 100);
			}
			
			Setevent();

			break;
		}
			
		}
	}	
	
	override public void Setevent()
	{
		// OnAppear runs first, so the tracking state and scene position are set before anything
		// else.
		this.OnAppear();
		
		Control.isInvulnerable = false;
		ResetItemSlotCooldown();//Cooldown item restart
		Control.collectibleCheck = false;
		
		//Add Score
		UserData.Instance().AddCoins(Control.coinGet);
		// The round's coins are added and saved, but coinGet is cleared only by the restart and
		// next handlers.
		UserData.Instance().SaveCoins();
		
		UserData.Instance().Save();
		
		//Disable all enemy
		GameObject[] tagged = GameObject.FindGameObjectsWithTag("Enemy");
		// Enemies and coins are only deactivated, while effects, balls, ball gauges, power-ups and
		// HP gauges are destroyed.
		foreach(GameObject obj in tagged) obj.SetActiveRecursively(false) ;
		//Destroy all effect
		tagged = GameObject.FindGameObjectsWithTag("Effect");
		int j =0;
		for(j=0;j<tagged.Length;j++){
			Destroy(tagged[j]);
		}
		//Destroy all ball
		tagged = GameObject.FindGameObjectsWithTag("Ball");
		int g =0;
		for(g=0;g<tagged.Length;g++){
			Destroy(tagged[g]);
		}		
		//Destroy all ball gauge
		tagged = GameObject.FindGameObjectsWithTag("BallGauge");
		int k =0;
		for(k=0;k<tagged.Length;k++){
			Destroy(tagged[k]);
		}
		tagged = GameObject.FindGameObjectsWithTag("powerUp");
		int l =0;
		for(l=0;l<tagged.Length;l++)
		{
			Destroy(tagged[l]);
		}
		//HpGuage
		tagged = GameObject.FindGameObjectsWithTag("HpGuage");
		int m =0;
		for(m=0;m<tagged.Length;m++)
		{
			Destroy(tagged[m]);
		}
		//Disable coin
		tagged = GameObject.FindGameObjectsWithTag("Coin");
		int n =0;
		for(n=0;n<tagged.Length;n++)
		{
			tagged[n].SetActiveRecursively(false);
		}
		
		// A button named CGM_pause_next must be in the inherited button list, or the sprite and
		// collider changes below have no target; if several match, the last one wins.
		CGMMenuItem _btnNext = null;
		foreach (CGMButton btn in button)
		{
			if (btn.name == "CGM_pause_next")
				_btnNext = btn.gameObject.GetComponent(typeof(CGMMenuItem)) as CGMMenuItem;
		}
		
		CheckAllBuyAble();
		// The music fade starts while the jingle source is raised to full volume.
		StartCoroutine_Auto(FadeBgmMusic());
		IngameMenuNotification.instance.audioSource.volume = 1;
		MoveCam.instance.StopShake();
		switch(type)
		{
		case "LOSE":
			
			win.active = false;
			firework01.active = false;
			firework02.active = false;		
			
			// On a loss, the Next button is greyed and its collider disabled so it can't be
			// tapped, and the btnNext field's object is deactivated too.
			_btnNext.normalSprite.color = Color.grey;
			_btnNext.selectedSprite.color = Color.grey;
			_btnNext.collider.enabled = false;
			
			IngameMenuNotification.instance.audioSource.clip = SoundBank.soundBank.sound[13];
			IngameMenuNotification.instance.audioSource.Play();
			
			btnNext.gameObject.SetActiveRecursively(false);
			
			// Only a loss spawns the hint popup and ranking group and reports the score, before
			// switching the leaderboard buttons to the ENDGAME set.
			Instantiate(Resources.Load("HintPopup"));
			
			ReportScore();		
			Instantiate(Resources.Load("RankingGroup"));
			LeaderBoardButtManager.instance.ActiveButtonListMask("ENDGAME");
			
		break ;
		
		case "WIN":
			
			lose.active = false;
			firework01.active = true;
			firework02.active = true;		
			_btnNext.collider.enabled = true;
			_btnNext.normalSprite.color = Color.white;
			_btnNext.selectedSprite.color = Color.white;
			
			IngameMenuNotification.instance.audioSource.clip = SoundBank.soundBank.sound[37];
			IngameMenuNotification.instance.audioSource.Play();			
			
			// Passes the mode's enum value as an int to the stage objective check.
			ObjectiveControl.Instance().CheckObjectiveStage((int)Control.gameMode);
		break ;
		}
		
		// The objective checks run here and again after the ad calls at the end.
		ObjectiveControl.Instance().CheckObjective();
		ObjectiveControl.Instance().CheckClearObjective();
		// Ads are shown only to players without an in-app purchase. On a win, ChartBoost is tried
		// before sceneCount is incremented, so counts 0, 4, 8 and so on trigger it.
		if(!UserData.Instance().GetIsPlayerPurchaseIAP())
		{
			if(type == "WIN")
			{
				if(Control.sceneCount%4==0)
				{
					Control.TryShowChartBoost();
				}
				Control.sceneCount++;
			}
			
			// MoPub is shown if it is already loaded, otherwise it is initialised; OnDisappear
			// hides it again.
			if(Control.isMopubLoad)
			{
				Control.setShowMopub(true);
			}
			else
				Control.InitMoPub();
		}
		else
		{
			Debug.Log("player is purchase iap");
		}
		ObjectiveControl.Instance().CheckObjective();
		ObjectiveControl.Instance().CheckClearObjective();
	
	}
	
	override public void Update () 
	{
		
		// While the jingle source is silent, the background music goes back to the volume that
		// FadeBgmMusic saved, which undoes the fade.
		if(!IngameMenuNotification.instance.audioSource.isPlaying)
			SoundBank.soundBank.audioSource.volume = tempBGMSound;
	}
	
	override public IEnumerator FadeBgmMusic()
	{
		// Lowers the volume by 0.01 per frame until it is at most 0.1; from 1.0 this takes about
		// 90 frames, and a volume already at 0.1 or below ends at once.
		tempBGMSound = SoundBank.soundBank.audioSource.volume;
		while(SoundBank.soundBank.audioSource.volume > 0.1f)
		{
			SoundBank.soundBank.audioSource.volume -= 0.01f;
			yield return null;
		}
	}
	
	override public void EndgameRestartTabbed()
	{
		Debug.Log("endgame------");
		// This guard, shared by every handler, ignores taps while the shop is open or a hint is
		// showing.
		if(Control.state != GameState.SHOP && !Control.hintShow)
		{
			LeaderBoardButtManager.instance.CloseLeaderboard();
			
			//Hp destroy in the next play
			int j =0;
			GameObject[] hpGauges = GameObject.FindGameObjectsWithTag("HpGuage");
			for(j=0;j<hpGauges.Length;j++)
			{
				Destroy(hpGauges[j]);
			}	
			// restartCount is read by ChartBoostCheck, which only the title handler calls.
			Control.restartCount++;
			Control.ResetCrossPrice();
			SpellContainner.instance.ClearItem();
		
			MoveCam.instance.RestCam();
			
			// Start IngameUI
			IngameMenuNotification.instance.ShowIngameUI();
			
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
       		MainAudioSource.mainAudioSource.Play();
						
			IngameMenuNotification.instance.StartCoroutine_Auto(IngameMenuNotification.instance.FadeMusic());
			
			// Reset Pause and time scale
			if (Control.pause) {
				Control.pause = false;
                Time.timeScale = 1;
				
			}
			
			// A restart replaces the scene with scene 0 and sets life to startLife plus UserData's
			// heart count.
			Control.sceneId = 0;
			
			GameSceneControl.Instance().StartCoroutine_Auto(GameSceneControl.Instance().ReplaceScene(Control.sceneId));
			GameSceneControl.Instance().SetLife(Control.startLife + UserData.Instance().GetHeart());
			
			Control.coinGet = 0;
			
			OnDisappear();
			
		}
		
	}
	
	override public void EndgameTitleTabbed()
	{
		Debug.Log("endgame------");
		if(Control.state != GameState.SHOP && !Control.hintShow)
		{
			// With the empty WIN branch, the leaderboard is closed only after a loss, which
			// matches Setevent opening it only on a loss.
			if(type=="WIN"){
			
			}
			else
				LeaderBoardButtManager.instance.CloseLeaderboard();
			
			//Sound
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
       		MainAudioSource.mainAudioSource.Play();
			
			Control.ResetCrossPrice();
			
			// Reset Pause and time scale
			if (Control.pause) {
				Control.pause = false;
                Time.timeScale = 1;
			}
			// Counted before ChartBoostCheck, so going from 2 to 3 triggers an ad attempt and
			// resets the count.
			Control.restartCount++;
			
			ChartBoostCheck();
		
			Control.trackState = TRACK_STATE.TITLE;
			Control.sceneId = 0;
			Control.ChangeState(GameState.MAINMENU);
			Application.LoadLevel(Application.loadedLevelName);
		
		
			//Destory the ball
			GameObject[] ball = GameObject.FindGameObjectsWithTag("Ball");
			int g =0;
			for(g=0;g<ball.Length;g++)Destroy(ball[g]) ;
		}
	}
	
	override public void EndgameCoinsTabbed()
	{
		Debug.Log("endgame------");
		if(Control.state != GameState.SHOP && !Control.hintShow)
		{
			Instantiate(Resources.Load("BuyCoinInstance"));
		}
	}
	
	override public void EndgameNextTabbed() 
	{
		Debug.Log("endgame------");
		if(Control.state != GameState.SHOP && !Control.hintShow)
		{
			IngameMenuNotification.instance.ShowIngameUI();
			
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
       		MainAudioSource.mainAudioSource.Play();
			
			// The UI and music restart even after a loss; the LOSE check below stops only the
			// scene advance, the ball cleanup and the close.
			IngameMenuNotification.instance.StartCoroutine_Auto(IngameMenuNotification.instance.FadeMusic());
			
			// Reset Pause and time scale
			if(type == "LOSE")
				return;
			if (Control.pause) {
				Control.pause = false;
                Time.timeScale = 1;
			}
			
				// Advances the scene id, for example from 4 to 5, and queues it through
				// AddNextScene rather than replacing the scene as a restart does.
				Control.sceneId = Control.sceneId + 1;
			
			//Destory the ball
			GameObject[] ball = GameObject.FindGameObjectsWithTag("Ball");
			int g =0;
			for(g=0;g<ball.Length;g++)
			{
				
				Destroy(ball[g]);
			}
			
			GameSceneControl.Instance().AddNextScene(Control.sceneId);
			
			Control.coinGet = 0;
			
			OnDisappear();
			Debug.Log("endgame+++++++");
			
			
		}
		
	}
	
		
	override public void EndgameShopTabbed()
	{
		Debug.Log("endgame------");
		if(Control.state != GameState.SHOP && !Control.hintShow)
		{
			// The shop opens over this screen: the camera is closed, touch is blocked, and the
			// title menu object is reactivated for the shop.
			Clip.instance.CloseCam();
			allowTouch = false;
			
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
       		MainAudioSource.mainAudioSource.Play();
			
			Debug.Log("Show Shop");
		
			Control.ChangeState(GameState.SHOP);		
			TitleMenuNotification.instance.gameObject.SetActive(true);
			ShopNotification.instance.OnAppear();
		}
	}
	
	override public void EndgamefbTabbed(){
	}
	
	override public void DisableUI()
	{
	}
	
	override public void OnAppear() 
	{
		// The mode is read from CannonSpawn.gameMode rather than Control.gameMode, and any mode
		// other than NORMAL or HARD is tracked as HELL.
		if(CannonSpawn.gameMode == GameMode.NORMAL)
				Control.trackState = TRACK_STATE.DEAD_NORMAL;
		else if(CannonSpawn.gameMode == GameMode.HARD)
				Control.trackState = TRACK_STATE.DEAD_NIGHTMARE;
		else
				Control.trackState = TRACK_STATE.DEAD_HELL;
		
		GameSceneControl.instance.CorrectScenePos();		
		IngameMenuNotification.instance.audioSource.mute = Control.mute;
		
		base.OnAppear();
	}
	
	override public void OnDisappear() 
	{
		
		Control.setShowMopub(false);
		base.OnDisappear();
	}
	
	public override void ResetItemSlotCooldown()
	{
		// All five item buttons are forced active, so cooldowns from the round do not carry over.
		ItemSlotNotification.instance.ForceActivateButton(ITEM.HEAL);
		ItemSlotNotification.instance.ForceActivateButton(ITEM.BOMB);
		ItemSlotNotification.instance.ForceActivateButton(ITEM.THUNDER);
		ItemSlotNotification.instance.ForceActivateButton(ITEM.ACID);
		ItemSlotNotification.instance.ForceActivateButton(ITEM.SLOW);
	}
	
	override public void CheckAllBuyAble()
	{
		// Concatenating with an empty string turns the count into label text.
		fg_buyableCount.Text = ""+PriceCountManager.GetAllBuyAble();
	}
	
	override public void ChartBoostCheck()
	{
		Debug.Log("RestartCount =" + Control.restartCount);
		// At 3 or more, the count resets to 0 and a ChartBoost attempt is made.
		if(Control.restartCount >= 3)
		{
			Control.restartCount = 0;
			Control.TryShowChartBoost();
		}
	}
	
	override public void ReportScore()
	{
		// The stored best score, not the round score, goes to the current mode's leaderboard.
		int highscore = SetHighScore(Control.score);
		if(Control.gameMode == GameMode.NORMAL)
			CGMGameCenter.Instance().setLeaderBoard(LEADERBOARDS.LEADERBOARD_NORMALMODE,highscore);
		if(Control.gameMode == GameMode.HARD)
			CGMGameCenter.Instance().setLeaderBoard(LEADERBOARDS.LEADERBOARD_NIGHTMAREMODE,highscore);
		if(Control.gameMode == GameMode.HELL)
			CGMGameCenter.Instance().setLeaderBoard(LEADERBOARDS.LEADERBOARD_HELLMODE,highscore);
		
		CGMGameCenter.Instance().retrySendingDataToGameCenter();
	}
	
	override public int SetHighScore(int score)
	{
		// Keeps the higher value, and a tie keeps the old one. With 500 saved, a score of 300
		// returns 500, a score of 700 saves and returns 700, and with no key the score is saved as
		// it is.
		if(PlayerPrefs.HasKey("HISCORE"))
		{
			int hs = PlayerPrefs.GetInt("HISCORE");
			if (hs < score)
			{
				PlayerPrefs.SetInt("HISCORE",score);
				Debug.Log("SetHigh Score = "+score);
				
				return score;				
				
			}
			else
			{
				Debug.Log("Old high score = "+hs);
				
				return hs;
			}
		}
		else
		{
			PlayerPrefs.SetInt("HISCORE",score);
			Debug.Log("SetHigh Score = "+score);
			
			return score;			
		}
	}
}
