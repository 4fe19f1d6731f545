/*
 * Start shows the main menu; tapping start, when the main menu allows touch, plays a sound, blocks
 * further touches and opens mode selection.
 */
using System.Collections;
using UnityEngine;

public class TitleMenuNotification : CGMMenu
{
	public static TitleMenuNotification instance;
	public GameObject start;	// the start button

	public override void Awake() { instance = this; }

	public override void Start() { MainMenuNotification.instance.OnAppear(); }

	public virtual void StartTabbed()
	{
		if (!MainMenuNotification.instance.allowTouch) return;
		MainMenuNotification.instance.PlaySound();
		MainMenuNotification.instance.allowTouch = false;
		SelectModeNotification.instance.OnAppear();
	}

	/// <summary>
	/// Declared with new, so this version runs when it is called through a TitleMenuNotification
	/// reference, as SetStartGame does.
	/// </summary>
	public new IEnumerator HideUI()
	{
		gameObject.SetActive(false);
		yield break;
	}
}
