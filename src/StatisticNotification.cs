/*
 * Shows the statistics window by activating this object and its UI_window, titling it and sliding
 * it in. OnDisappear and HideUI both deactivate it; only HideUI clears isAppear and skips
 * window.OnDisappear.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class StatisticNotification : CGMMenu
	
{
	public UI_window window;
	public TextMesh[] textObjectText;
	public TextMesh[] textObjectiveProcess;
	
	
	public override void  OnAppear()
	{
		base.OnAppear();
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Statistics");
		window.SetMenu(this);
		iTween.MoveTo(gameObject, new Hash { { "y", 0 }, { "time", 0.50f }, { "easetype", "EaseOutBack" } });
		window.OnAppear();
	}
	
	public override void  OnDisappear()
	{
		window.OnDisappear();
		gameObject.SetActiveRecursively(false);
	}
	
	public override void  HideUI()
	{
		isAppear = false;
		gameObject.SetActiveRecursively(false);
		window.gameObject.SetActiveRecursively(false);
	}
}
