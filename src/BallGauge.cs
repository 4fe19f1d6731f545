/*
 * Holds a temporary count that is cleared by ResetBall and overwritten by ForceCountTemp.
 */
using System;
using UnityEngine;

[Serializable]
public class BallGauge : MonoBehaviour
{
	public int countTemp;

	public virtual void ResetBall()
	{
		countTemp = 0;
	}

	public virtual void ForceCountTemp(int n)
	{
		countTemp = n;
	}
}
