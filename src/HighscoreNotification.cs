/*
 * Shows a highscore menu: on appearing, it activates itself and its window, titles the window,
 * binds it to this menu and tweens to y 0 over half a second.
 */
using UnityEngine;

[System.Serializable]
public class HighscoreNotification : CGMMenu 
{
	public UI_window window ; 
	public TextMesh[] textObjectText;
	public TextMesh[] textObjectiveProcess;
	static public CGMMenu instance ;
	
	override public void Awake () 
	{	instance = this; }

	override public void OnAppear()
	{
		base.OnAppear();
		
		this.gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Highscore");
		window.SetMenu(this);

		iTween.MoveTo(this.gameObject,iTween.Hash("y",0,"time",0.5f,"easetype","EaseOutBack"));
		window.OnAppear();
	}
	
	override public void OnDisappear()
	{
		window.OnDisappear();
		this.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Unlike OnDisappear, this clears isAppear and deactivates the window without calling the
	/// window's own OnDisappear.
	/// </summary>
	override public void HideUI()
	{
		isAppear = false;
		this.gameObject.SetActiveRecursively(false);
		window.gameObject.SetActiveRecursively(false);
	}
}
