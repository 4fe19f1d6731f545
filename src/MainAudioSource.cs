/*
 * Exposes this object's AudioSource statically once Awake has run.
 */
using System;
using UnityEngine;

[Serializable]
public class MainAudioSource : MonoBehaviour
{
	public static AudioSource mainAudioSource;

	public virtual void Awake()
	{
		mainAudioSource = (AudioSource)GetComponent(typeof(AudioSource));
	}
}
