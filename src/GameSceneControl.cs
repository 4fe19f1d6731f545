/*
 * Loads numbered stage prefabs from Resources, keeps one as the live stage, and swaps in another
 * by instantiating it, detaching its "sky" child, and destroying the old stage and old sky. Awake
 * registers the singleton and starts InitScene for Control.sceneId. The AddNextScene overloads and
 * MoveScene slide SceneObject with iTween while the old sky fades; ReplaceScene swaps behind a
 * loading screen and then spawns a countdown. Every load path renames the detached sky to
 * "tempSky" so that the next swap can find it by name.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class GameSceneControl : MonoBehaviour {
	public GameObject SceneObject;
	
	/// <summary>
	/// The live stage instance; each swap destroys it and replaces it with the newly instantiated
	/// stage.
	/// </summary>
	public GameObject currentScene;
	public GameObject nextScene;
	protected int tempLife;
	
	[NonSerialized]
	public static GameSceneControl instance;
	
	public static GameSceneControl Instance(){
		// Before Awake has set instance, this finds the scene's component.
		if (instance== null) instance =(GameSceneControl)FindObjectOfType(typeof(GameSceneControl));
		
		return instance;
	}
	
	public void Awake(){
		instance= this;
		// Found by object name; swaps parent new stages under it and tween it to bring them into
		// place.
		SceneObject= GameObject.Find("SceneControl");
		StartCoroutine(InitScene(Control.sceneId));
	}
	
	/// <summary>
	/// Only stages 0, 1, 2, 4, 5 and 6 unlock a ball, and only when its UNLOCK value is still 0, so
	/// revisiting a stage unlocks nothing twice.
	/// </summary>
	public void UnlockBall(int scene){
		switch(scene){
			case 0 :if(UserData.Instance().GetBallData(BallType.PUSH  ,BALLUPGRADETYPEKEY.UNLOCK)==0) UserData.Instance().UnlockBall(BallType.PUSH);
			break;
			case 1 :if(UserData.Instance().GetBallData(BallType.CANNON,BALLUPGRADETYPEKEY.UNLOCK)==0) UserData.Instance().UnlockBall(BallType.CANNON);
			break;
			case 2 :if(UserData.Instance().GetBallData(BallType.ICE   ,BALLUPGRADETYPEKEY.UNLOCK)==0) UserData.Instance().UnlockBall(BallType.ICE);
			break;
			case 4 :if(UserData.Instance().GetBallData(BallType.SHOTGUN,BALLUPGRADETYPEKEY.UNLOCK)==0) UserData.Instance().UnlockBall(BallType.SHOTGUN);
			break;
			case 5 :if(UserData.Instance().GetBallData(BallType.THUNDER,BALLUPGRADETYPEKEY.UNLOCK)==0) UserData.Instance().UnlockBall(BallType.THUNDER);
			break;
			case 6 :if(UserData.Instance().GetBallData(BallType.ACID   ,BALLUPGRADETYPEKEY.UNLOCK)==0) UserData.Instance().UnlockBall(BallType.ACID);
			break;
		}
	}
	
	public void AddNextScene(int scene){
		Debug.Log("------------add");
		UnlockBall(scene);
		tempLife= Control.life;
		
		// The modulo makes stage names cycle through 00–07, so scene 10 loads "stage_02".
		// UnlockBall above still gets the raw 10, which unlocks nothing.
		String sceneName= "stage_"+String.Format("{0:00}", scene % 8);

		var tmp = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		nextScene = tmp;
		
		var tempSky= GameObject.Find("tempSky");
		// Every stage prefab needs a child named "sky", or FindChild returns null and .gameObject
		// throws.
		var newSky= tmp.transform.FindChild("sky").gameObject;
		
		// Both skies are detached so they don't ride SceneObject's tween or get destroyed with
		// their stage.
		newSky.transform.parent= null;
		tempSky.transform.parent= null;
		// Pushes the new sky 0.1 units along -z per scene number, so scene 3 moves it 0.3.
		newSky.transform.position += Vector3.back*0.1f*scene;

		tmp.transform.SetParent(transform.FindChild("SceneControl"));
		
		// The new stage is placed 96.6 units behind the current one, and SceneObject then moves
		// the opposite way over 2 seconds, bringing it to where the current stage stood.
		var tmpPos= Vector3.back*96.6f;
		tmp.transform.position = currentScene.transform.position+ tmpPos;
		
		iTween.FadeTo(tempSky,0,2);

		var tmpPos2= -tmpPos;
		iTween.MoveBy(SceneObject,new Hashtable(){{"x",tmpPos2.x},{"y",tmpPos2.y},{"z",tmpPos2.z},{"time",2f}});

		Destroy(currentScene);
		Destroy(tempSky);

		// The rename lets the next swap's GameObject.Find("tempSky") pick up this sky.
		newSky.name = "tempSky";

		currentScene= tmp;
		
		StartCoroutine(CannonSpawn.instance.Init());
		Control.gameState="PLAY";
		Control.pause=false;
		
	}
	
	/// <summary>
	/// Unlike the other overload, this one takes the scene number without modulo, unlocks no ball,
	/// offsets 84 units, and tweens for 0.5 seconds; direction is not read.
	/// </summary>
	public void AddNextScene(int scene,MOVEDIRECTION direction){
		Debug.Log("++++++++++++++++++add");
		tempLife= Control.life;
		
		String sceneName= "stage_"+String.Format("{0:00}", scene);
		
		var tmp = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		
		var tempSky= GameObject.Find("tempSky");
		var newSky= tmp.transform.FindChild("sky").gameObject;
		
		newSky.transform.parent= null;
		tempSky.transform.parent= null;
		
		tmp.transform.SetParent(transform.FindChild("SceneControl"));
		
		var tmpPos= Vector3.back*84f;
		tmp.transform.position = currentScene.transform.position+ tmpPos;
		
		float time = 0.5f;
		
		iTween.FadeTo(tempSky ,0,time);

		var tmpPos2= -tmpPos;
		iTween.MoveBy(SceneObject,new Hashtable(){{"x",tmpPos2.x},{"y",tmpPos2.y},{"z",tmpPos2.z},{"time",time}});
		
		Destroy(currentScene);
		Destroy(tempSky);
		
		newSky.name = "tempSky";
		
		currentScene= tmp;
		
		StartCoroutine(CannonSpawn.instance.Init());
		Control.gameState="PLAY";
		Control.pause=false;
		
	}

	public void ResetScene(){
		// Resets and removes the ball gauge only if one exists, then turns the spawner back on,
		// restarts its Init, resets Control and restores the camera.
		var guageobj = GameObject.FindGameObjectWithTag("BallGauge");
		if(guageobj != null) {
			Debug.Log("reset ball guage");
			(guageobj.GetComponent("BallGauge") as BallGauge).ResetBall();
			Destroy(guageobj);
		}
		
		CannonSpawn.instance.active = true;

		StartCoroutine(CannonSpawn.instance.Init());
		Control.Reset();
		Control.gameState="PLAY";
		Control.pause=false;
	
		MoveCam.instance.SetOriginalTransform();
	}
	
	public IEnumerator InitScene(int scene){
		UnlockBall(scene);
		String sceneName= "stage_"+String.Format("{0:00}", scene);
		currentScene = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		
		// Yielding a plain object makes the coroutine resume one frame later.
		yield return currentScene;
		
		currentScene.transform.parent= SceneObject.transform;
		var tempSky= currentScene.transform.FindChild("sky").gameObject;
		tempSky.transform.parent= null;
		tempSky.name = "tempSky";
		
		Control.isLoseLife = false;
		// Starting life is the base value plus the player's stored hearts.
		Control.life = Control.startLife + UserData.Instance().GetHeart();		//here set life
		tempLife= Control.life;
	}
	
	
	public IEnumerator ReplaceScene(int scene){
		
		LoadScreen.instance.Show();

		// The spawner is stopped while the loading screen shows, and the 1.5-second wait runs
		// before ResetScene switches it back on.
		CannonSpawn.instance.active = false;
		yield return new WaitForSeconds(1.5f);
		
		ResetScene ();

		tempLife= Control.life;
		
		String sceneName= "stage_"+String.Format("{0:00}", scene);
		var tmp= Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;

		yield return tmp;

		
		var tempSky= GameObject.Find("tempSky");
		var newSky= tmp.transform.FindChild("sky").gameObject;
		newSky.transform.parent= null;
		tempSky.transform.parent= null;
		
		tmp.transform.parent= SceneObject.transform;
		Destroy(currentScene);
		Destroy(tempSky);
		newSky.name= "tempSky";
		
		currentScene = tmp;
		LoadScreen.instance.Hide();
		Control.pause=false;
		
		yield return new WaitForSeconds (0.5f);

		// The countdown appears 0.5 seconds after the loading screen hides.
		Instantiate(Resources.Load("GUI/GUICountdown"));
	}
	
	public IEnumerator MoveScene(int scene){
		tempLife= Control.life;
		String sceneName= "stage_"+String.Format("{0:00}", scene);
		var tmp= Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		yield return tmp;
		
		var tempSky= GameObject.Find("tempSky");
		var newSky= tmp.transform.FindChild("sky").gameObject;
		newSky.transform.parent= null;
		tempSky.transform.parent= null;
		
		tmp.transform.parent= SceneObject.transform;
		// The new stage is set to world z -90, and SceneObject is tweened to absolute z 150 rather
		// than by an offset.
		int zLocation=-90;
		tmp.transform.position = new Vector3(tmp.transform.position.x,tmp.transform.position.y,zLocation);
		
		iTween.FadeTo(tempSky ,0,0.5f);
		iTween.MoveTo(SceneObject,new Hashtable(){{"z",150},{"time",0.5f}});
		
		// The wait matches the 0.5-second tween, so the old stage is destroyed only after the move
		// ends.
		yield return new WaitForSeconds(0.5f);
		Destroy(currentScene);
		Destroy(tempSky);
		newSky.name= "tempSky";
		
		currentScene = tmp;
		
		StartCoroutine(CannonSpawn.instance.Init());
		Control.gameState="PLAY";
		Control.pause=false;
	}
	
	public void SetLife(int life){
		Control.life = life;
		tempLife = life;
	}
	
	public void ClearScene(){
		
		var tmpArr = GameObject.FindGameObjectsWithTag("HpGuage");
		for(var i=0; i<tmpArr.Length ; i++){
			Destroy(tmpArr[i]);
		}
		
		SpellContainner.instance.ClearItem();
		
		var enemyArr= GameObject.FindGameObjectsWithTag("Enemy");
		foreach(var e in enemyArr){
			// Enemies go back to the object pool instead of being destroyed.
			ObjectPool.instance.PoolObject(e);
		}

		var effectArr= GameObject.FindGameObjectsWithTag("Effect");
		foreach(var e in effectArr){
			Destroy(e);
		}
		
		var ballArr= GameObject.FindGameObjectsWithTag("Ball");
		foreach(var ball in ballArr){
			Destroy(ball);
		}
		
		var gaugeArr= GameObject.FindGameObjectsWithTag("BallGauge");
		foreach(var gauge in gaugeArr){
			Destroy(gauge);
		}
		
		var coinArr= GameObject.FindGameObjectsWithTag("Coin");
		foreach(var c in coinArr){
			// Coins are deactivated with their children rather than destroyed.
			c.SetActiveRecursively(false);
		}
		
		var itemArr= GameObject.FindGameObjectsWithTag("powerUp");
		foreach(var it in itemArr){
			Destroy(it);
		}
		
	}
   
    public void CorrectScenePos() {
        var position = SceneObject.transform.position;
        // Snaps each axis to the nearest whole number, for example (0.4, 2.5, -96.6) becomes (0,
        // 2, -97). RoundToInt rounds halves to the even integer.
        SceneObject.transform.position = new Vector3(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), Mathf.RoundToInt(position.z));
    }
}
