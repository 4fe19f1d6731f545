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
		BuyBallNotification ball = Add<BuyBallNotification>("BuyBallNotification", s);
		BuyShieldDecorateNotification shield = Add<BuyShieldDecorateNotification>("BuyShieldDecorateNotification", s);
		BuyUtillityNotification utility = Add<BuyUtillityNotification>("BuyUtillityNotification", s);
		ConsumeableMenuNotification consumeable = Add<ConsumeableMenuNotification>("ConsumeableMenuNotification", s);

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

	// A ball style entry of the ball style panel.
	static GameObject ShopBallDec()
	{
		ShopTabItem item = TabItem("ShopBallDec", null, ShopType.BALLDEC, 0, "", "Tabbed", null);
		GameObject g = item.gameObject;
		item.buyText = Text("BuyText", item.buyBT.gameObject, "");
		item.textSubDescription = Add<fgSpriteTextMesh>("SubDescription", g);
		item.ballMatt = Add<MeshRenderer>("Ball", g);
		item.coinPic = Add<CGMSprite>("CoinPic", g);
		item.sprite = Add<CGMSprite>("Sprite", g);
		return g;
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
