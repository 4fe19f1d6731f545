public class TutorialShopNotification : CGMMenu
{
	public static TutorialShopNotification instance;

	public override void Awake() { instance = this; }

	public override void OnDisappear() { Destroy(gameObject); }

	public virtual void OnTapShop() { TutorialManager.instance.OnTapShop(); }
	public virtual void OnBuyC4() { TutorialManager.instance.OnBuyC4(); }
	public virtual void OnShopExit() { TutorialManager.instance.OnShopExit(); }
}
