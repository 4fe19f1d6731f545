/*
 * Records the camera's pose at Awake. Dead stops any shake, drops and tilts the camera, and starts
 * the end screen's event. InitCamPos and RestCam put the recorded pose back, and RestCam also
 * stops any shake.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveCam : MonoBehaviour
{
	public static MoveCam instance;
	public float rotateMin = -30;
	public float rotateMax = 30;
	public Vector3 deadOffset = new Vector3(0, -1, 0);
	public Vector3 deadRotate = new Vector3(0, 0, 30);
	/// <summary>
	/// Captured once in Awake, so later moves never shift the rest pose.
	/// </summary>
	protected Vector3 originalPos;
	protected Vector3 originalRot;

	public virtual void Awake()
	{
		instance = this;
		originalPos = transform.position;
		originalRot = transform.eulerAngles;
	}

	// The fallen look: the camera drops and tilts, then the lose screen shows.
	public virtual void Dead()
	{
		StopShake();
		transform.position = originalPos + deadOffset;
		// Adds Euler angles, so with the defaults a start of (0,0,0) becomes (0,0,30).
		transform.eulerAngles = originalRot + deadRotate;
		EndgameNotification.instance.Setevent();
	}

	public virtual void InitCamPos()
	{
		SetOriginalTransform();
	}

	public virtual void RestCam()
	{
		StopShake();
		SetOriginalTransform();
	}

	public virtual void SetOriginalTransform()
	{
		transform.position = originalPos;
		transform.eulerAngles = originalRot;
	}

	public virtual void StopShake()
	{
		// Removes only the first iTween component found.
		Component shake = GetComponent(typeof(iTween));
		if (shake) Destroy(shake);
	}
}
