using UnityEngine;

// The daily gift popup; its close button sends "HideUI".
public class DailyGiftManager : CGMMenu
{
	public static DailyGiftManager instance;
	public GameObject popup;

	public override void Awake() { instance = this; }

	public virtual void ShowDailyGiftPopup()
	{
		popup.SetActive(true);
	}

	public override void HideUI() { popup.SetActive(false); }
}
