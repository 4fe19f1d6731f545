/*
 * Registers itself on Awake; ClearItem destroys each listed object that still exists, skipping
 * destroyed entries, and then empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpellContainner : MonoBehaviour
{
	public static SpellContainner instance;
	public List<GameObject> items = new List<GameObject>();

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void ClearItem()
	{
		foreach (GameObject item in items)
			if (item) Destroy(item);
		items.Clear();
	}
}
