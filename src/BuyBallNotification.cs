// The shop's ball panel: the balls not yet unlocked; a tap buys the unlock that a stage gives for free.
public class BuyBallNotification : ShopListNotification
{
	public BuyBallNotification()
	{
		title = "BALLS";
	}

	public override void AddAllItem()
	{
		AddTemp();
		for (int n = 1; n <= (int)BallType.ACID; n++)
		{
			if (UserData.Instance().GetBallData((BallType)n, BALLUPGRADETYPEKEY.UNLOCK) != 0) continue;
			ShopTabItem tem = AddRow("ShopBall");
			tem.SetShopType(ShopType.BALLPOWER);
			tem.SetShopItem(n, PriceCountManager.GetBallPrice(n), (BallType)n + " BALL", "");
		}
	}

	// The rows are listed again, without the ball bought.
	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		if (!Pay(price)) return;
		UserData.Instance().UnlockBall((BallType)indexItem);
		DeleteAllItem();
		AddAllItem();
	}
}
