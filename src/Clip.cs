/*
 * Keeps the last woken instance reachable statically and switches its camera on or off.
 * LeaderBoardButtManager opens and closes it.
 */
using System;
using UnityEngine;

[Serializable]
public class Clip : MonoBehaviour
{
	public static Clip instance;
	public Camera cam;

	public virtual void Awake()
	{
		instance = this;
		cam = (Camera)GetComponent(typeof(Camera));
	}

	public virtual void OpenCam()
	{
		cam.enabled = true;
	}

	public virtual void CloseCam()
	{
		cam.enabled = false;
	}
}
