/*
 * When the ball starts, it swaps its renderer's material for the one that matches the ball the
 * player has equipped. The material is loaded by path from Resources.
 */
using System;
using UnityEngine;

[Serializable]
public class Ball : MonoBehaviour
{
	public virtual void Start()
	{
		EquipBall();
	}

	// -1 default ball, 0.. decorated balls, 100+ objective balls.
	public virtual void EquipBall()
	{
		int id = UserData.Instance().GetEquipBall();
		// For example, id 103 loads Materials/ball_lv_003, and id 7 loads Materials/ball_dec_007.
		string path;
		if (id == -1)
			path = "Materials/ball_default";
		else if (id >= 100)
			path = String.Format("Materials/ball_lv_{0:000}", id - 100);
		else
			path = String.Format("Materials/ball_dec_{0:000}", id);
		((Renderer)GetComponent(typeof(Renderer))).material = (Material)Resources.Load(path);
	}
}
