using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
	public bool live;
	// What a kill of this kind earns; the boss's kill ends its stage's spawning.
	public int point;
	public int coin;
	public bool boss;
	// The play time of the last invulnerability countdown step, so that the enemies up count it once a frame.
	static float countedAt = -1;

	// The spawned enemies up in the scene; CannonSpawn.enemyInScene is their number. CannonSpawn.Init sets it to 0
	// for a new stage; the next enemy in or out sets it back, so ones still up (e.g. brought by a pattern after the
	// round ended) count again and it never goes below 0.
	static List<Enemy> inScene = new List<Enemy>();

	// A pooled or new enemy enters the scene.
	public virtual void Init()
	{
		if (!live) inScene.Add(this);
		live = true;
		CannonSpawn.enemyInScene = inScene.Count;
	}

	// New or from the pool, spawned or the boss: the host's log shows who walks in.
	public virtual void OnEnable()
	{
		Debug.Log("[enemy] " + name + " at " + transform.position);
	}

	// A bought life's invulnerability counts down in play time.
	public virtual void Update()
	{
		if (Control.invulnerableTime > 0 && countedAt != Time.time)
		{
			countedAt = Time.time;
			Control.invulnerableTime -= Time.deltaTime;
		}
	}

	// The ball's hit on an enemy up (sent by the host, as the engine's physics would): the kill scores and pays, and the enemy is pooled.
	public virtual void OnBallHit()
	{
		if (!gameObject.activeSelf) return;
		Control.score += point;
		Control.coinGet += coin;
		if (boss) Control.bossExists = false;
		ObjectPool.instance.PoolObject(gameObject);
		CheckStageClear();
	}

	// An enemy up reaches the player (sent by the host) and is pooled: unless invulnerable, a life is lost; with none
	// left, the buy-life screen opens.
	public virtual void OnReachPlayer()
	{
		if (!gameObject.activeSelf) return;
		ObjectPool.instance.PoolObject(gameObject);
		if (!Control.isInvulnerable && Control.invulnerableTime <= 0)
		{
			GameSceneControl.Instance().SetLife(Control.life - 1);
			Control.isLoseLife = true;
			if (Control.life <= 0)
			{
				BuyLifeNotification.instance.OnAppear();
				return;
			}
		}
		CheckStageClear();
	}

	// Nothing left to spawn (the boss's stage stops spawning with the boss), no enemy up and no boss: the stage is won.
	public static void CheckStageClear()
	{
		if (Control.tutorialMode || EndgameNotification.guiResult.isAppear) return;
		if ((CannonSpawn.monsterCount <= 0 || CannonSpawn.bossStage) && CannonSpawn.enemyInScene == 0 && !Control.bossExists)
			EndgameNotification.guiResult.Activate("WIN");
	}

	// Pooled back, disabled or destroyed: it leaves the scene.
	public virtual void OnDisable()
	{
		if (!live) return;
		live = false;
		inScene.Remove(this);
		CannonSpawn.enemyInScene = inScene.Count;
	}
}
