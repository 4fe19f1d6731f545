/*
 * Init records the start pose. Each frame, t cycles from 0 to 1 once a second. Tip 0 rises up to
 * one unit, and tip 1 shrinks to 70%.
 */
using System;
using UnityEngine;

// Tutorial hand: tip 0 flicks upward, tip 1 taps (shrinks and grows).
[Serializable]
public class Finger : MonoBehaviour
{
	public int id;
	protected Vector3 startPos;
	protected Vector3 startScale;
	protected float t;

	public virtual void Init(int _id)
	{
		id = _id;
		startPos = transform.position;
		startScale = transform.localScale;
		t = 0;
	}

	public virtual void Update()
	{
		// For example, after 1.25 seconds t is 0.25.
		t = (t + Time.deltaTime) % 1f;
		if (id == 0)
			transform.position = startPos + new Vector3(0, t, 0);
		else
			transform.localScale = startScale * (1f - 0.3f * t);
	}
}
