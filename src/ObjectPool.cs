/*
 * Reuses objects by name. GetObjectForType takes the most recently pooled object under that key,
 * moves it into place and activates it. When none is usable it loads the prefab of that name from
 * Resources, unless onlyPooled is set. PoolObject deactivates an object and files it under its
 * current name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ObjectPool : MonoBehaviour
{
	public static ObjectPool instance;
	protected Dictionary<string, List<GameObject>> pooled = new Dictionary<string, List<GameObject>>();

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual GameObject GetObjectForType(string name, bool onlyPooled, Vector3 pos, Quaternion rot)
	{
		List<GameObject> list;
		if (pooled.TryGetValue(name, out list))
		{
			while (list.Count > 0)
			{
				GameObject obj = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				// A pooled object destroyed meanwhile tests false and is dropped from the list.
				if (!obj) continue;
				obj.transform.position = pos;
				obj.transform.rotation = rot;
				obj.SetActive(true);
				return obj;
			}
		}
		// With nothing reusable, returns null instead of creating a new object.
		if (onlyPooled)
			return null;
		GameObject made = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(name), pos, rot);
		// Instantiate appends "(Clone)" to the name, so renaming it to the key makes PoolObject
		// file it back under the same key.
		made.name = name;
		return made;
	}

	public virtual void PoolObject(GameObject obj)
	{
		// Deactivating runs the object's OnDisable, so an Enemy leaves the in-scene count here.
		obj.SetActive(false);
		List<GameObject> list;
		if (!pooled.TryGetValue(obj.name, out list))
			pooled[obj.name] = list = new List<GameObject>();
		list.Add(obj);
	}
}
