// The shop's item panel: the five items; a tap buys one.
public class ConsumeableMenuNotification : ShopListNotification
{
	protected string[] itemName = { "HEAL", "C4", "POISON", "THUNDER", "SLOW" };

	public ConsumeableMenuNotification()
	{
		title = "ITEMS";
	}

	// Each row shows its count at once.
	public override void AddAllItem()
	{
		AddTemp();
		for (int n = 0; n < itemName.Length; n++)
		{
			ShopTabItem tem = AddRow("ShopItem");
			tem.InitItem(n, PriceCountManager.itemPrice[n], itemName[n], "");
			tem.OnAppear();
		}
	}

	public override void ReceiveButton(int indexItem, ShopTabItem item, int price)
	{
		if (Pay(price)) UserData.Instance().AddItem((ITEM)indexItem);
	}
}
