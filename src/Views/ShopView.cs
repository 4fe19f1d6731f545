using UnityEngine;

// The shop (under the title, as the end screen opens it there), its panels, and the shop list entries.
public static partial class Views
{
	static void Shop(GameObject parent, UI_window window, CGMMenuItem start)
	{
		GameObject s = At(Obj("ShopNotification", parent), 0, 10, 0);
		GameObject tabs = Obj("DefaultShop", s);
		fgSpriteTextMesh bBall = Add<fgSpriteTextMesh>("BallBadge", Button("BallBtn", tabs).gameObject);
		fgSpriteTextMesh bBallDec = Add<fgSpriteTextMesh>("StyleBadge", Button("StyleBtn", tabs).gameObject);
		fgSpriteTextMesh bShieldDec = Add<fgSpriteTextMesh>("StyleShieldBadge", Button("StyleShieldBtn", tabs).gameObject);
		fgSpriteTextMesh bItem = Add<fgSpriteTextMesh>("ItemBadge", Button("ItemBtn", tabs).gameObject);
		Button("UtilityBtn", tabs);
		fgSpriteTextMesh bPlayer = Add<fgSpriteTextMesh>("PlayerBadge", Button("PlayerBtn", tabs).gameObject);
		Button("CoinBtn", tabs);

		// The panels wake before the shop, which hides them in its Awake.
		BuyCoinsNotification coins = Add<BuyCoinsNotification>("BuyCoinsNotification", s);
		GameObject c = coins.gameObject;
		coins.window = window;
		coins.crossText = Text("CrossCount", c, "");
		coins.restorePurchasedBtn = Button("RestorePurchasedBtn", c).gameObject;
		Button("FreeCoinsBtn", c);
		TabItem("CoinTask0", c, ShopType.COIN, 0, "FREE COINS", "Tabbed", coins);
		TabItem("CoinTask1", c, ShopType.COIN, 1, "MORE FREE COINS", "Tabbed", coins);
		TabItem("CoinCross", c, ShopType.COIN, 2, "CROSS", "Tabbed", coins);
		coins.coinButton = TabItem("Coin2X", c, ShopType.COIN, 5, "COIN DOUBLER", "BuyBtnClick", coins);

		BuyDecorateballNotification style = Add<BuyDecorateballNotification>("BuyDecorateballNotification", s);
		style.window = window;
		style.shopItem = new ShopTabItem[26];
		BuyBallNotification ball = Panel<BuyBallNotification>("BuyBallNotification", s, window, 6);
		BuyShieldDecorateNotification shield = Panel<BuyShieldDecorateNotification>("BuyShieldDecorateNotification", s, window, 11);
		BuyUtillityNotification utility = Panel<BuyUtillityNotification>("BuyUtillityNotification", s, window, 2);
		ConsumeableMenuNotification consumeable = Panel<ConsumeableMenuNotification>("ConsumeableMenuNotification", s, window, 5);

		ShopNotification shop = s.AddComponent<ShopNotification>();
		shop.window = window;
		shop.defaultShopNotification = tabs;
		shop.buyCoinNotification = coins;
		shop.buyDecorateballNotification = style;
		shop.buyBallNotification = ball;
		shop.buyDecorateshieldNotification = shield;
		shop.buyUtillityballNotification = utility;
		shop.buyConsumeableNotification = consumeable;
		shop.bItem = bItem;
		shop.bPlayerUpgrade = bPlayer;
		shop.bBallUpgrade = bBall;
		shop.bBallDec = bBallDec;
		shop.bShieldDec = bShieldDec;
		shop.backButton = Button("BackBtn", s);
		shop.renderTexture = Obj("RenderTexture", s);
		shop.maskShop = Obj("MaskShop", s);
		shop.shopCam = Obj("ShopCam", s);
		shop.coinText = Text("CoinText", s, "");
		shop.crossText = Text("CrossText", s, "");
		shop.startMenuItem = start;
	}

	// A panel that lists its rows in the shop window.
	static T Panel<T>(string name, GameObject shop, UI_window window, int rows) where T : ShopListNotification, new()
	{
		T panel = Add<T>(name, shop);
		panel.window = window;
		panel.shopItem = new ShopTabItem[rows];
		return panel;
	}

	// One shop list entry; its buy button reports to the entry itself (ShopTabItem is a menu).
	static ShopTabItem TabItem(string name, GameObject parent, ShopType type, int index, string text, string message, CGMMenuShop shop)
	{
		ShopTabItem item = Add<ShopTabItem>(name, parent);
		item.shopType = type;
		item.indexItem = index;
		item.text = text;
		item.menuShop = shop;
		item.buyBT = Button(message, item.gameObject, name + "Buy");
		item.textDiscription = Text("Description", item.gameObject, "");
		item.textPrice = Text("Price", item.gameObject, "");
		return item;
	}

	// A row of a panel (the upgrade and ball rows are this alone).
	static ShopTabItem ShopRow(string name)
	{
		ShopTabItem item = TabItem(name, null, ShopType.BALLDEC, 0, "", "Tabbed", null);
		item.textSubDescription = Add<fgSpriteTextMesh>("SubDescription", item.gameObject);
		return item;
	}

	// A style row: its picture, BUY, USE or USED, and the coin beside an unowned one's price.
	static ShopTabItem StyleRow(string name)
	{
		ShopTabItem item = ShopRow(name);
		item.buyText = Text("BuyText", item.buyBT.gameObject, "");
		item.coinPic = Add<CGMSprite>("CoinPic", item.gameObject);
		item.sprite = Add<CGMSprite>("Sprite", item.gameObject);
		return item;
	}

	// A ball style entry of the ball style panel.
	static GameObject ShopBallDec()
	{
		ShopTabItem item = StyleRow("ShopBallDec");
		item.ballMatt = Add<MeshRenderer>("Ball", item.gameObject);
		return item.gameObject;
	}

	// An item row: its icon and the count owned.
	static GameObject ShopItem()
	{
		ShopTabItem item = ShopRow("ShopItem");
		item.sprite = Add<CGMSprite>("Sprite", item.gameObject);
		item.itemCount = Add<fgSpriteTextMesh>("Count", item.gameObject);
		return item.gameObject;
	}

	// The end screen's coin popup; closing it removes its parent.
	static GameObject BuyCoinInstance()
	{
		GameObject root = new GameObject("BuyCoinInstance");
		BuyCoinsInstance shop = Add<BuyCoinsInstance>("BuyCoinsInstance", root);
		GameObject g = shop.gameObject;
		shop.window = UI_window.instance;
		shop.coinText = Text("CoinText", g, "");
		shop.restorePurchasedBtn = Button("RestorePurchasedBtn", g).gameObject;
		Button("FreeCoinsBtn", g);
		Button("OnDisappear", g, "BuyCoinClose");
		string[] packs = { "12000 COINS", "30000 COINS", "90000 COINS", "220000 COINS", "550000 COINS", "2X COINS" };
		for (int i = 0; i < packs.Length; i++)
			shop.coinButton = TabItem("CoinPack" + i, g, ShopType.COIN, i, packs[i], "BuyBtnClick", shop);
		return root;
	}
}
