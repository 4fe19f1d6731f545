/*
 * Registers itself on Awake as the shared bank; Mute copies Control.mute onto its audio source.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundBank : MonoBehaviour
{
	public static SoundBank soundBank;
	public AudioClip[] sound = new AudioClip[43];
	public AudioSource audioSource;

	public virtual void Awake()
	{
		soundBank = this;
	}

	public virtual void Mute()
	{
		audioSource.mute = Control.mute;
	}
}
