/*
 * Keeps the cannon's ball prefab and current power type. ReCreateBall spawns a new ball at the
 * cannon's position and stores it in ball.
 */
using System;
using UnityEngine;

[Serializable]
public class ControlCannon : MonoBehaviour
{
	public static ControlCannon instance;
	public GameObject ballPrefab;
	public GameObject ball;
	public BallType powerup = BallType.NORMAL;

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void SetPowerup(BallType type)
	{
		powerup = type;
	}

	public virtual void ReCreateBall()
	{
		// Only the reference is replaced; the previous ball is left as it is.
		ball = (GameObject)UnityEngine.Object.Instantiate(ballPrefab, transform.position, Quaternion.identity);
	}
}
