/*
 * Runs enemy spawning for a stage. Init loads mission data and starts SetDifficulty, which sets
 * the stage's monster quota and may schedule a boss; two seconds later Init turns spawning on.
 * FixedUpdate then calls Spawn on every physics step, and Spawn periodically calls FastSpawn,
 * which starts a SpawnPattern coroutine at a random spawn point. Each enemy placed by SpawnName
 * lowers the static monsterCount. Once it reaches zero on the last wave, coins and objective
 * progress are written to UserData and saved. Static fields hold the stage state, so it can be
 * read without a reference to the component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class CannonSpawn : MonoBehaviour {
	[NonSerialized]
	public static CannonSpawn instance;
	/// <summary>
	/// Percent gate for each FastSpawn attempt. The roll is Range(0,100), giving 0 to 99, and is
	/// tested with &lt;=, so 100 always passes and 0 still passes one roll in a hundred.
	/// </summary>
	public float spawnRate = 80;
	/// <summary>
	/// Seconds between attempts. Spawn multiplies it by 60 to get a count of fixed steps, while
	/// CoSpawn waits this many real seconds.
	/// </summary>
	public float spawnTime = 2;
	public bool	spawn = true;
	
	[NonSerialized]
	public static int monsterCount;

	/// <summary>
	/// Fixed steps counted since the last spawn attempt.
	/// </summary>
	protected float spawnCount;
	/// <summary>
	/// Each chance is a percent threshold that FastSpawn tests with &lt; against a fresh
	/// Range(0,100) roll.
	/// </summary>
	protected int zombieChance = 20;
	protected int runningChance = 20;
	protected int angelChance = 20;
	protected int bigChance = 20;
	protected int armorChance = 20;
	protected int invincibleChance = 20;
	protected int spitterChance = 20;
	protected int regeneratorChance = 20;
	protected int bombChance = 20;
	protected int humanChance = 20;

	[NonSerialized]
	public static bool bossStage; // only for one shot spawn
	[NonSerialized]
	public static bool humanSpawn; // only for one shot spawn	
	
	public float spawnCheckRadius = 1.5f;
	
	[NonSerialized]
	public static GameMode gameMode = GameMode.NORMAL;
	
	public int startWave;
	/// <summary>
	/// The reward is paid only once Control.difficulty &gt;= lastWave, and regular spawning needs
	/// Control.difficulty &lt;= lastWave.
	/// </summary>
	public int lastWave = 1;
	public int maxEnemyInScene = 20;
	
	[NonSerialized]
	public static int enemyInScene;

	public Transform[] spawnPoints;
	/// <summary>
	/// FastSpawn picks a point with Range(0,spawnSize), whose upper bound is exclusive, so
	/// spawnPoints needs at least spawnSize entries.
	/// </summary>
	public int spawnSize = 10;

	private CivilianSpawn civilianSpawn;

	public virtual void Awake() {
		instance = this;
		monsterCount = 0;
	}

	/// <summary>
	/// Spawn does its own step counting, so it must be called once per physics step.
	/// </summary>
	public virtual void FixedUpdate() {
		if(spawn)
			Spawn();
		else
			UnityEngine.Debug.Log("spawn==null");
	}

	/// <summary>
	/// Overrides the tuning fields for the stage and picks a boss from dif % 8: 3 gives
	/// EnemyBoss_01 and 7 gives EnemyBoss_02, so dif 11 (11 % 8 = 3) gets EnemyBoss_01. bossStage
	/// is set before the first yield, so the caller sees it as soon as StartCoroutine returns. The
	/// boss appears ten seconds later.
	/// </summary>
	public virtual IEnumerator SetDifficulty (int dif) {

		// Init calls ObjectiveControl.GetLevel first, before this data is read.
		Hashtable getLevel = ObjectiveControl.Instance().GetDataSpawn();
		spawnTime = 2.5f;
		spawnRate = 100;
		// At 100 every roll passes FastSpawn's first type check, so every attempt that clears
		// spawnRate spawns a pattern.
		zombieChance = 100;
		armorChance = 10;
		invincibleChance = 10;
		spitterChance = 10;
		regeneratorChance = 10;
		bombChance = 10;

		string bossName = null;
		
		if(dif%8 == 3)
			bossName = "EnemyBoss_01";
		else if(dif%8 == 7)
			bossName = "EnemyBoss_02";
		else
			bossName = string.Empty;

		monsterCount = RuntimeServices.UnboxInt32(getLevel["COUNT"]);
		
		if(bossName != string.Empty){
			Control.bossExists = true;
			bossStage = true;
			yield return new WaitForSeconds(10);
			UnityEngine.Object.Instantiate(Resources.Load(bossName));
		}
		else
			bossStage = false;

	}
	
	public virtual void SetMode(GameMode mode){
		switch(mode){
		case GameMode.NORMAL:
			break;
		case GameMode.HARD:
			break;
		case GameMode.HELL:
			break;
		}
	}
		
	/// <summary>
	/// The counter climbs from zero, and an attempt fires on the call after it reaches
	/// spawnTime*60. With spawnTime 2.5 the threshold is 150: 150 calls increment the counter, and
	/// the 151st makes the attempt.
	/// </summary>
	public virtual void Spawn(){
		if(spawnCount >= spawnTime*60)
		{
			// The counter resets even when the game is paused or not in PLAY, so that attempt is
			// dropped rather than delayed.
			spawnCount = 0;
			if(!Control.pause && Control.gameState == "PLAY"){
				if(monsterCount <= 0)
				{
					// The reward is paid once: spawning is then switched off until Init switches it
					// on for the next stage.
					if(Control.difficulty >= lastWave){
						// The coins earned this stage (Control.coinGet) are added to the stored
						// COIN total.
						int userdataCoin = RuntimeServices.UnboxInt32(UserData.Instance().data[USERDATAKEY.COIN.ToString()]);
						UserData.Instance().data[USERDATAKEY.COIN.ToString()] = Control.coinGet + userdataCoin;
						// When all three objective flags are true, the objective level goes up by
						// one and the three flags are cleared for the next set.
						if(RuntimeServices.ToBool((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[0]]) && RuntimeServices.ToBool((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[1]]) && RuntimeServices.ToBool((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[2]])){
							int userdataObjectiveLvl = RuntimeServices.UnboxInt32(UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()]);
							UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()] = userdataObjectiveLvl+1;
							
							for(int i = 0; i < 3; i++)
								(UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[i]] = false;
						}
						UserData.Instance().Save();
						spawn = false;
					}				
				}
				else if(enemyInScene < maxEnemyInScene && Control.difficulty <= lastWave)
				{
					if(bossStage){
						if(Control.bossExists)
							FastSpawn();
					}
					else
						FastSpawn();
				}
			}
		}
		else
			spawnCount += 1;
	}
	/// <summary>
	/// CoSpawn repeats Spawn's logic but waits spawnTime real seconds between attempts instead of
	/// counting fixed steps. The loop ends for good the first time the game is paused or leaves
	/// PLAY, or once the reward is paid.
	/// </summary>
	public virtual IEnumerator CoSpawn() {

		// The condition is checked only at the top of each pass, after the wait. A pause that is
		// lifted within one wait therefore goes unnoticed.
		while (!Control.pause && Control.gameState == "PLAY") {
			if (monsterCount <= 0) {
				if (Control.difficulty >= lastWave) {
					int userdataCoin = RuntimeServices.UnboxInt32(UserData.Instance().data[USERDATAKEY.COIN.ToString()]);
					UserData.Instance().data[USERDATAKEY.COIN.ToString()] = Control.coinGet + userdataCoin;
					if(RuntimeServices.ToBool((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[0]]) && RuntimeServices.ToBool((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[1]]) && RuntimeServices.ToBool((UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[2]])){
						int userdataObjectiveLvl = RuntimeServices.UnboxInt32(UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()]);
						UserData.Instance().data[USERDATAKEY.OBJECTIVELEVEL.ToString()] = userdataObjectiveLvl+1;
						
						for (int i = 0; i < 3; i++)
							(UserData.Instance().data[USERDATAKEY.OBJECTIVE.ToString()] as Hashtable)[UserData.OBJECTIVEKEY[i]] = false;
					}
					UserData.Instance().Save();
					// Ends the coroutine after saving, which is how the reward is paid once.
					yield break;
				}
			} else if (enemyInScene < maxEnemyInScene && Control.difficulty <= lastWave) {
				if(bossStage){
					if(Control.bossExists)
						FastSpawn();
				}
				else
					FastSpawn();
			}
			// Reads spawnTime again on every pass, so a change made by SetDifficulty applies to
			// the next wait.
			yield return new WaitForSeconds(spawnTime);
		}
	}
	
	/// <summary>
	/// The chosen name is only compared with "None". The enemies actually placed come from the
	/// random pattern. Each later type check makes a new roll, so with every chance at 20 the
	/// attempt spawns nothing with probability 0.8^6, about 26%.
	/// </summary>
	public virtual void FastSpawn(){
		string monster = "None";
		int seed = UnityEngine.Random.Range(0,100);
		if(seed <= spawnRate){
			seed = UnityEngine.Random.Range(0,100);
			if(seed < zombieChance)
				monster = "EnemyZombie";
			else if((seed = UnityEngine.Random.Range(0,100)) < spitterChance){
				monster = "EnemySpitter";
			}
			else if((seed = UnityEngine.Random.Range(0,100)) < armorChance)
				monster = "EnemyArmorZombie";

			else if((seed = UnityEngine.Random.Range(0,100)) < bombChance)
				monster = "EnemyBomb";

			else if((seed = UnityEngine.Random.Range(0,100)) < invincibleChance)
				monster = "EnemyInvincible";

			else if((seed = UnityEngine.Random.Range(0,100)) < regeneratorChance)
				monster = "EnemyRegenerator";

			else
				monster = "None";
		}
		if(monster != "None"){
			// All enemies of one pattern are placed relative to this single spawn point.
			Vector3 position = spawnPoints[UnityEngine.Random.Range(0,spawnSize)].position;
			
			// The pattern id is a random entry of UserData's patternData, unboxed to an int.
			var value = UnityEngine.Random.Range(0, UserData.Instance().patternData.Count);
			StartCoroutine(SpawnPattern(RuntimeServices.UnboxInt32(UserData.Instance().patternData[value]), position));
		}
	}
	
	/// <summary>
	/// The enemy comes from the pool and is re-initialised. monsterCount drops by one per enemy,
	/// not per pattern.
	/// </summary>
	public virtual void SpawnName(string name, Vector3 position){
		GameObject child = ObjectPool.instance.GetObjectForType(name, false, position, Quaternion.identity);
		Enemy enemy = (Enemy)child.GetComponent("Enemy");
		enemy.Init();
        monsterCount--;
	}
	
	/// <summary>
	/// Places a fixed group of enemies with short delays between them. The coroutine does not check
	/// spawn or monsterCount, so a pattern that has started finishes even after the quota is used
	/// up. Id 99 and unknown ids place nothing and leave monsterCount as it is.
	/// </summary>
	public virtual IEnumerator SpawnPattern(int id, Vector3 position){

		switch(id){
			case 0:
				// Noise(0.4f,0,0.1f) spreads the spawn point up to 0.4 along x and 0.1 along z.
				// The zero y range keeps the height.
				SpawnName("EnemyZombie", position+Noise(0.4f,0,0.1f));
				yield return new WaitForSeconds(1);
				SpawnName("EnemyZombie", position+Noise(0.4f,0,0.1f));
				yield return new WaitForSeconds(1);
				SpawnName("EnemyZombie", position+Noise(0.4f,0,0.1f));
				break;			
			case 1:
				SpawnName("EnemyZombie", position+Noise(1.0f,0,0.5f));
				break;
			case 2:
				SpawnName("EnemyZombie", position+Noise(2.0f,0,0.1f));
				yield return new WaitForSeconds(0.5f);
				SpawnName("EnemyZombie", position+Noise(2.0f,0,0.2f));
				yield return new WaitForSeconds(0.5f);
				SpawnName("EnemyZombie", position+Noise(2.0f,0,0.2f));
				break;
			case 3:
				SpawnName("EnemyZombie", position);
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position+new Vector3(1,0,0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position+new Vector3(-1,0,0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position+new Vector3(2,0,0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyZombie", position+new Vector3(-2,0,0));
				break;			
			case 4:
				SpawnName("EnemyArmorZombie", position);
				yield return new WaitForSeconds(0.5f);
				SpawnName("EnemyZombie", position+new Vector3(1,0,-1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position+new Vector3(-1,0,-1));
				break;
			case 5:
				SpawnName("EnemyArmorZombie", position+Noise(0.4f,0,0.1f));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position+Noise(0.4f,0,0.1f));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position+Noise(0.4f,0,0.1f));
				break;
			case 6:
				SpawnName("EnemyArmorZombie", position);
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position+new Vector3(1,0,0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position+new Vector3(-1,0,0));
				break;
			case 7:
				SpawnName("EnemyArmorZombie", position);
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position+new Vector3(1,0,-1));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position+new Vector3(-1,0,-1));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyBomb", position+new Vector3(0,0,-1));
				break;
			case 8:
				SpawnName("EnemyBomb", position+new Vector3(0,0,0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position+new Vector3(0,0,1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position+new Vector3(-1,0,0));
				break;
			case 9:
				SpawnName("EnemyBomb", position+new Vector3(-2,0,0.5f));
				yield return new WaitForSeconds(0.3f);
				SpawnName("EnemyBomb", position+new Vector3(2,0,0.5f));
				break;
			case 10:
				SpawnName("EnemyArmorZombie", position+new Vector3(1,0,0));
				yield return new WaitForSeconds(0.1f);
				SpawnName("EnemyArmorZombie", position+new Vector3(-1,0,0));
				yield return new WaitForSeconds(3.0f);
				SpawnName("EnemyBomb", position+new Vector3(0,0,0));
				break;
			case 11:
				SpawnName("EnemySpitter", position+Noise(1.0f,0,0));
				break;
			case 12:
				SpawnName("EnemySpitter", position+new Vector3(-0.5f,0,0));
				yield return new WaitForSeconds(3.0f);
				SpawnName("EnemyBomb", position+new Vector3(0.5f,0,0));
				break;
			case 13:
				SpawnName("EnemyArmorZombie", position+new Vector3(-0.5f,0,0.5f));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position+new Vector3(0.5f,0,0.5f));
				yield return new WaitForSeconds(1);
				SpawnName("EnemySpitter", position+new Vector3(0,0,0));
				break;
			case 14:
				SpawnName("EnemyZombie", position+new Vector3(0,0,0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position+new Vector3(-2,0,0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position+new Vector3(2,0,0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position+new Vector3(-1,0,0));
				yield return new WaitForSeconds(1.5f);
				SpawnName("EnemyZombie", position+new Vector3(2,0,0));
				break;
			case 15:
				SpawnName("EnemyArmorZombie", position+new Vector3(-1,0,0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position+new Vector3(0,0,0));	
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position+new Vector3(1,0,0));
				yield return new WaitForSeconds(1);
				SpawnName("EnemyBomb", position+new Vector3(1,0,0));
				break;
			case 16: // support pattern
				SpawnName("EnemyRegenerator", position+new Vector3(0,0,0));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position+new Vector3(0,0,1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position+new Vector3(1,0,0));
				break;		
			case 17:
				SpawnName("EnemyBomb", position+new Vector3(0,0,0.5f));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyRegenerator", position+new Vector3(0,0,1));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyZombie", position+new Vector3(-1,0,0));
				break;
			case 18:
				SpawnName("EnemyArmorZombie", position+new Vector3(-0.5f,0,0.5f));
				yield return new WaitForSeconds(0.2f);
				SpawnName("EnemyArmorZombie", position+new Vector3(0.5f,0,0.5f));
				yield return new WaitForSeconds(1.0f);
				SpawnName("EnemyRegenerator", position+new Vector3(0,0,0));
				break;			
			case 19:
				SpawnName("EnemySpitter", position+new Vector3(-2,0,0.5f));
				yield return new WaitForSeconds(0.3f);
				SpawnName("EnemySpitter", position+new Vector3(2,0,0.5f));
				break;
			case 20:
				SpawnName("EnemyBomb", position+new Vector3(-2,0,0.5f));
				yield return new WaitForSeconds(0.3f);
				SpawnName("EnemyBomb", position+new Vector3(2,0,0.5f));
				break;
			case 21:
				SpawnName("EnemyInvincible", position+new Vector3(1,0,0));
				break;
			case 22:
				SpawnName("EnemyArmorZombie", position);
				yield return new WaitForSeconds(1);
				SpawnName("EnemyRegenerator", position);
				yield return new WaitForSeconds(1);
				SpawnName("EnemyZombie", position);
				break;
			case 23:
				SpawnName("EnemyInvincible", position);
				yield return new WaitForSeconds(2);
				SpawnName("EnemyInvincible", position);
				yield return new WaitForSeconds(2);
				SpawnName("EnemyInvincible", position);
				break;
			case 24:
				SpawnName("EnemyInvincible", position);
				yield return new WaitForSeconds(1);
				SpawnName("EnemyBomb", position+new Vector3(1,0,1));
				break;
			case 25: // noise
				SpawnName("EnemyArmorZombie", position+Noise(0.4f,0,0.1f));
				break;

			case 99:
				break;

			default:
				break;
		}
	}
	
	/// <summary>
	/// Each axis gets an independent uniform offset in [-n, n]. Passing 0 for an axis leaves that
	/// axis unchanged.
	/// </summary>
	public virtual Vector3 Noise(float x, float y, float z){
		return new Vector3(
			UnityEngine.Random.Range(-x,x),
			UnityEngine.Random.Range(-y,y),
			UnityEngine.Random.Range(-z,z)
		);
	}

	/// <summary>
	/// Offsets all three axes by the same range, so the height also moves.
	/// </summary>
	public virtual Vector3 Noise(float v){
		float x = UnityEngine.Random.Range(-v,v);
		float y = UnityEngine.Random.Range(-v,v);
		float z = UnityEngine.Random.Range(-v,v);
		return new Vector3(x,y,z);
	}

	/// <summary>
	/// The order matters. Mission data is loaded, then GetLevel prepares the spawn data that
	/// SetDifficulty reads, and SetDifficulty sets bossStage synchronously before the music is
	/// chosen.
	/// </summary>
	public virtual IEnumerator Init () {
		instance = this;
		UserData.Instance().LoadMissionData(Control.sceneId);
		enemyInScene = 0;
		ObjectiveControl.Instance().GetLevel((int)Control.gameMode, Control.sceneId);
		StartCoroutine(SetDifficulty(Control.sceneId));

		CheckUnlockDifficulty();

		// Seeds from whole seconds of game time, for example 3.7 becomes 3.
		UnityEngine.Random.seed = (int)Time.time;
		humanSpawn = false;
		// A boss stage always restarts the boss clip. The normal clip is restarted only if it is
		// not already playing, so the music carries on between normal stages.
		if(bossStage){
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[33];
			SoundBank.soundBank.audioSource.Play();
		}
		else if(SoundBank.soundBank.audioSource.clip != SoundBank.soundBank.sound[32]){
			SoundBank.soundBank.audioSource.clip = SoundBank.soundBank.sound[32];
			SoundBank.soundBank.audioSource.Play();

		}

		// Two seconds after setup, the cannon is reset to the normal ball, recreated if missing,
		// and only then is spawning switched on.
		yield return new WaitForSeconds(2);

		ControlCannon.instance.SetPowerup(BallType.NORMAL);
        if (ControlCannon.instance.ball == null)
        	ControlCannon.instance.ReCreateBall();

		Debug.Log(spawn.ToString());
		spawn = true;
		Control.handgunMode = false;

	}

	/// <summary>
	/// Does the same thing as the boss tail of SetDifficulty for a given resource name. An empty
	/// name clears bossStage instead.
	/// </summary>
	public virtual IEnumerator CreateBoss(string str){

		if(str != string.Empty){
			Control.bossExists = true;
			bossStage = true;
			yield return new WaitForSeconds(10);
			UnityEngine.Object.Instantiate(Resources.Load(str));
		}
		else
			bossStage = false;

	}

	/// <summary>
	/// Clearing any scene with id above 8 unlocks the next difficulty: NORMAL unlocks slot 1 and
	/// HARD unlocks slot 2. Other modes unlock nothing.
	/// </summary>
	public virtual void CheckUnlockDifficulty(){
		if(Control.sceneId > 8){
			if(Control.gameMode == GameMode.NORMAL){
				if(!UserData.Instance().difficultyUnLocked[1])
					Control.UnlockDifficulty(1);
			}
			else if(Control.gameMode == GameMode.HARD){
				if(!UserData.Instance().difficultyUnLocked[2])
					Control.UnlockDifficulty(2);
			}
		}
	}
}
