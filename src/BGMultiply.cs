/*
 * Fades this object to full opacity in Init and to fully transparent in FadeOut, both through
 * iTween over fadeTime seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class BGMultiply : MonoBehaviour
{
	public float fadeTime = 1;

	public virtual void Init()
	{
		iTween.FadeTo(gameObject, 1f, fadeTime);
	}

	public virtual void FadeOut()
	{
		iTween.FadeTo(gameObject, 0f, fadeTime);
	}
}
