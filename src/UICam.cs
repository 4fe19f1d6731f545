using System;
using UnityEngine;

[Serializable]
public class UICam : MonoBehaviour
{
	public static UICam instance;
	public Camera cam;

	public virtual void Awake()
	{
		instance = this;
		cam = (Camera)GetComponent(typeof(Camera));
	}

	// How far the screen edges lie beyond the base interface (size 3).
	public virtual float GetCamdiff()
	{
		return cam.orthographicSize - 3f;
	}

	public virtual float InterfaceSize()
	{
		return 3f - InterfaceCtrl.aspectRatio;
	}
}
