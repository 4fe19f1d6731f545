// Credits; starts hidden, its close button sends "OnDisappear".
public class CreditMenuNotification : CGMMenu
{
	public static CreditMenuNotification instance;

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
}
