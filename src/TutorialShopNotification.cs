public class TutorialShopNotification : CGMMenu
{
	public static TutorialShopNotification instance;

	public override void Awake() { instance = this; }

	public override void OnDisappear() { Destroy(gameObject); }

	public virtual void OnTapShop() { TutorialManager.instance.OnTapShop(); }
	// Buys one C4 as the item panel does (state 20 gave the coins), then the tutorial moves on.
	public virtual void OnBuyC4()
	{
		UserData.Instance().AddCoins(-PriceCountManager.itemPrice[(int)ITEM.BOMB]);
		UserData.Instance().AddItem(ITEM.BOMB);
		TutorialManager.instance.OnBuyC4();
	}
	public virtual void OnShopExit() { TutorialManager.instance.OnShopExit(); }
}
