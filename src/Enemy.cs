using System;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
	public bool live;

	// A pooled or new enemy enters the scene.
	public virtual void Init()
	{
		live = true;
		CannonSpawn.enemyInScene++;
	}

	// Pooled back, disabled or destroyed: it leaves the scene.
	public virtual void OnDisable()
	{
		if (!live) return;
		live = false;
		CannonSpawn.enemyInScene--;
	}
}
