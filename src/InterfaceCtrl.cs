/*
 * Holds one static aspect ratio, starting at 3.
 */
using System;
using UnityEngine;

[Serializable]
public class InterfaceCtrl : MonoBehaviour
{
	public static float aspectRatio = 3f;
}
