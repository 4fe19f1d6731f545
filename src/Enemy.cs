using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
	public bool live;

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

	// Pooled back, disabled or destroyed: it leaves the scene.
	public virtual void OnDisable()
	{
		if (!live) return;
		live = false;
		inScene.Remove(this);
		CannonSpawn.enemyInScene = inScene.Count;
	}
}
