using UnityEngine;

// The buy-life screen's ask for more crosses: to the shop's coin panel, where crosses are sold, or closed. Either way
// it goes and the buy-life screen takes taps again; its countdown restarts now, or when the shop closes over it.
public class GetMoreCrossPopup : CGMMenu
{
	public virtual void GetMoreCrossShopTabbed()
	{
		Control.ChangeState(GameState.SHOP);
		TitleMenuNotification.instance.gameObject.SetActive(true);
		ShopNotification.instance.OnAppearWithShop(ShopType.COIN);
		Close();
	}

	public virtual void GetMoreCrossCloseTabbed()
	{
		BuyLifeNotification.instance.menuActivate = true;
		BuyLifeNotification.instance.ResetTimeLeft();
		Close();
	}

	protected virtual void Close()
	{
		BuyLifeNotification.instance.allowTouch = true;
		Destroy(gameObject);
	}
}
