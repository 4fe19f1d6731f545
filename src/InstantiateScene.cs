/*
 * Starts a scene from Awake through a chain of coroutines. Init then LoadNextScene then
 * StartScene. On the first run it plays a timed splash and fade, and the static Control.runSplash
 * flag makes later loads skip straight to StartScene. StartScene spawns the game and GUI prefabs
 * and may show a rating prompt. The empty virtual methods are hooks for subclasses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class InstantiateScene : MonoBehaviour
{

	protected SplashScript splash;
	protected bool loadScene;
	
	// Use this for initialization
	public virtual void Awake () {	
		StartCoroutine(Init());
	}

	
	// Coroutine tasks to Initialize

	public virtual IEnumerator Init() {
		// Every branch ends by starting LoadNextScene; only the first run also spawns the manager
		// prefab.
		if(!Control.runSplash){
			yield return Instantiate(Resources.Load("Prime31Manager"));
			if(!UserData.Instance().GetIsPlayerPurchaseIAP()){
				StartCoroutine (LoadNextScene());
			}else{
				Debug.Log("IAP had purchased");
			StartCoroutine (LoadNextScene());	
			}
		}else {
			Debug.Log("already shown SplashScreen");
			StartCoroutine (LoadNextScene());
		}	
	}
	
	public virtual void chartBoostHandleEvent(string obj){
	}

	public virtual IEnumerator LoadNextScene(){
		Debug.Log("loadscene");
		if(!Control.runSplash){
			
			// Timeline: the splash shows for 3.5 s, then a 1 s fade-out runs inside a 2 s wait
			// before the splash is destroyed.
			CreateSplashScreen("Splash_InGame");
			yield return new WaitForSeconds(3.5f);
			LoadScreen.instance.FadeOut(1f);
			yield return new WaitForSeconds(2f);
			DestroyCurrentSplash();
			Control.runSplash = true;
			ShowChartBoost();
			DailyGiftManager.instance.ShowDailyGiftPopup();	// show daily Gift
		}
		Debug.Log("StartScene");
		// StartScene runs until its first yield before DestroyFadeOut is called.
		StartCoroutine(StartScene());
		LoadScreen.instance.DestroyFadeOut();
	}
	
	public virtual IEnumerator StartScene(){
		Control.gameState = "PLAY";
		CacheMoreApps();
		yield return Instantiate(Resources.Load("GameControl"));
		yield return Instantiate(Resources.Load("GUIScene"));
		// A value of -1 turns the prompt off. Otherwise the prompt appears once rateGameCheck
		// exceeds countCheckRate, and the play time is cleared first.
		if(Control.rateGameCheck!=-1){
			Control.AddTimePlay();
			if(Control.rateGameCheck>Control.countCheckRate) {
				Control.ClearTimePlay();
				RateGameActive();
			}
		}
		Resources.UnloadUnusedAssets();
	}
	
	public virtual void CreateSplashScreen(string _name) {
		GameObject splashAd = (GameObject) Instantiate(Resources.Load(_name));
		splash = (SplashScript) splashAd.GetComponent(typeof(SplashScript));
	}

	public virtual void DestroyCurrentSplash() {
		// Unity's bool test on the component is false for both null and destroyed objects.
		if(splash){
			Destroy(splash.gameObject);
			splash = null;
		}
	}
	
	public virtual void CallPrime31Manager()	{
		Debug.Log("Create prime 31 manager");
		Instantiate(Resources.Load("Prime31Manager"));
	}
	
	public virtual void RateGameActive(){
		string[] texts = {"Yes!", "Maybe later"};
		// These arrays are matched by index, so each button sends its method to the object at the
		// same index.
		string[] toGameObjects = {"GameManager", "GameManager"};
		string[] methods = {"RateNow", "RateLater"};
		NativeAlertView.ShowAlert("Please help rate UndeadSoccer.", "Your support will let us update contents faster!", 2, texts, toGameObjects, methods);
	}
	
	public virtual void RateNow() {
		Debug.Log("Rate Now.");
		Application.OpenURL("http://www.caltetec.example/redirect.php?product=undeadsoccer&to=rategame");
		Control.NoMoreRateGame();
	}
	
	public virtual void RateLater() {
		Debug.Log("Rate Later.");
		// The threshold rises by 2 per postponement until it reaches at least 20; for example, 18
		// becomes 20 and then stops. It is saved under COUNTRATE.
		if(Control.countCheckRate<20){
			Control.countCheckRate+=2;
			PlayerPrefs.SetInt("COUNTRATE", Control.countCheckRate);
		}
	}
	
	public ArrayList friendList;
	
	public int numOfFriend;


	public virtual void GetFriendList(ArrayList inputList){
		// Only the reference is stored, and a null list throws at Count.
		friendList = inputList;
		numOfFriend = friendList.Count;
		Debug.Log("numOfFriend : "+numOfFriend);
	}
	public virtual void CacheMoreApps() {
	
	}
	
	public virtual void ShowChartBoost() {
	}
	
	public virtual void IPhoneLocalNotification() {
	}
	
	public virtual void Main(){
	}
}
