/*
 * A mode is picked only when it is unlocked; otherwise the tap is ignored without sound. Starting
 * sets the mode on Control and the spawner, resets Control and switches to the game state, hides
 * this menu and the main menu, hides the title, shows the in-game bar, then starts the tutorial or
 * the spawner.
 */
using UnityEngine;

// Mode selection; starts hidden, its back button sends "OnDisappear".
public class SelectModeNotification : CGMMenu
{
	public static SelectModeNotification instance;

	public override void Awake()
	{
		instance = this;
		gameObject.SetActiveRecursively(false);
	}

	public override void OnDisappear()
	{
		base.OnDisappear();
		MainMenuNotification.instance.allowTouch = true;
	}

	public virtual void NormalTabbed() { SelectMode(GameMode.NORMAL); }
	public virtual void HardTabbed() { SelectMode(GameMode.HARD); }
	public virtual void HellTabbed() { SelectMode(GameMode.HELL); }

	public virtual void SelectMode(GameMode mode)
	{
		if (!UserData.Instance().difficultyUnLocked[(int)mode]) return;
		MainMenuNotification.instance.PlaySound();
		SetStartGame(mode);
	}

	public virtual void SetStartGame(GameMode mode)
	{
		Control.gameMode = mode;
		CannonSpawn.gameMode = mode;
		Control.Reset();
		Control.ChangeState(GameState.GAME);
		// Calls the base method, skipping this override, so the main menu's allowTouch is not set
		// back to true when play starts.
		base.OnDisappear();
		MainMenuNotification.instance.OnDisappear();
		MainMenuNotification.instance.StartCoroutine(TitleMenuNotification.instance.HideUI());
		IngameMenuNotification.instance.OnAppear();
		if (Control.tutorialMode)
			Instantiate(Resources.Load("Tutorial"));
		else
			CannonSpawn.instance.StartCoroutine(CannonSpawn.instance.Init());
	}
}
