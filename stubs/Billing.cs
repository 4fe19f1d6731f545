// Stand-in for the billing SDK: takes Buy(productText) and answers unpaid (only a test sets answerPaid).
using UnityEngine;

public class HuaWeiSdkManager : MonoBehaviour
{
	public static bool answerPaid;

	// productText is the coin pack entry's text (ShopTabItem.BuyBtnClick); a paid answer gives that entry's index.
	public virtual void Buy(string productText)
	{
		Debug.Log("[billing] buy " + productText);
		CGMMenuShop shop = BuyCoinsNotification.instance;
		if (BuyCoinsInstance.instance != null && BuyCoinsInstance.instance.gameObject.active) shop = BuyCoinsInstance.instance;
		if (!answerPaid)
		{
			shop.OnPurchaseFailed("payment not made");
			return;
		}
		foreach (GameObject o in Engine.AllObjects)
		{
			ShopTabItem item = o.GetComponent<ShopTabItem>();
			if (item != null && item.shopType == ShopType.COIN && item.text == productText)
			{
				shop.OnPurchaseSuccess(item.indexItem);
				return;
			}
		}
		Debug.LogWarning("[billing] no product " + productText);
	}
}
