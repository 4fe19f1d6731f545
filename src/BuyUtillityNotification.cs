// The shop's upgrade panel: the next level of hearts (0) and of the shield (1), until the last level.
public class BuyUtillityNotification : ShopListNotification
{
	public BuyUtillityNotification()
	{
		title = "UPGRADES";
	}

	public override void AddAllItem()
	{
		AddTemp();
		AddUpgrade(0, UserData.Instance().GetHeart(), "HEART", "ONE MORE LIFE AT EACH STAGE START");
		AddUpgrade(1, UserData.Instance().GetShield(), "SHIELD", "A SHORTER COOLDOWN, A LONGER SHIELD");
	}

	public virtual void AddUpgrade(int index, int level, string text, string description)
	{
		if (level >= PriceCountManager.maxUpgradeLevel) return;
		ShopTabItem tem = AddRow("ShopUpgrade");
		tem.SetShopType(ShopType.PLAYERUPGRADE);
		tem.SetShopItem(index, PriceCountManager.GetUpgradePrice(level), text + " LV " + (level + 1), description);
	}

	// The rows are listed again: the next level and its price.
	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		if (!Pay(price)) return;
		if (indexItem == 0) UserData.Instance().UpgradeHeart();
		else UserData.Instance().UpgradeShield();
		DeleteAllItem();
		AddAllItem();
	}
}
