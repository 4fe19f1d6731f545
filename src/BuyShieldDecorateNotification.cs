// The shop's shield style panel: "none" and the styles; a tap buys one not owned, or equips one owned.
public class BuyShieldDecorateNotification : ShopListNotification
{
	public BuyShieldDecorateNotification()
	{
		title = "SHIELD STYLE";
	}

	public override void AddAllItem()
	{
		AddTemp();
		AddRow("ShopShieldDec").InitShieldDec(-1, 0, "NO STYLE", "");
		for (int n = 0; n < PriceCountManager.shieldDecCount; n++)
			AddRow("ShopShieldDec").InitShieldDec(n, PriceCountManager.GetShieldDecPrice(n), "SHIELD STYLE " + (n + 1), "");
	}

	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		if (!UserData.Instance().GetUnlockShield(indexItem))
		{
			if (Pay(price)) UserData.Instance().UnlockShieldStyle(indexItem);
		}
		else
		{
			UserData.Instance().EquipShield(indexItem);
			UserData.Instance().SaveStyleData();
		}
		foreach (ShopTabItem tem in shopItem)
			tem.UpdateTabItem();
	}
}
