/*
 * Represents one entry in a shop list. It holds the entry's index, price, type, text and
 * description, draws them into text meshes, sprites or a ball material, and passes a press of
 * buyBT back to the owning CGMMenuShop. The Init methods set the type and fields and pick an icon
 * or material. UpdateTabItem then shows USED, USE, BUY or LOCKED, or an item count, based on
 * UserData. Coin entries instead send a "Buy" message carrying their text to a scene object that
 * Start finds by name.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShopTabItem : CGMMenu
	
{
	public CGMMenuShop menuShop;
	public CGMMenuItem buyBT;
	public CGMSprite sprite;
	public TextMesh textDiscription;
	public fgSpriteTextMesh textSubDescription;
	public TextMesh textPrice;
	public int indexItem = 0;
	public int price = 0;
	public string text;
	public string description;
	public fgSpriteTextMesh itemCount;
	public TextMesh buyText;
	/// <summary>
	/// InitBuyText captures buyText's scale once, so sized labels scale from the original size and
	/// never compound.
	/// </summary>
	protected Vector3 buyTextSize;
	public MeshRenderer ballMatt;
	public CGMSprite coinPic;
	public ShopType shopType;
	public CGMSprite switchSprite;
	public GameObject HuaWeiSdk;
	public int ProdurtListID = (int)0;
	
	public ShopTabItem()
	{
		text = string.Empty;
	}
	
	public override void  Start()
	{
		
		base.Start();
		InitBuyText();
		textDiscription.text = text;
		if (shopType != ShopType.COIN)
		{
			textPrice.text = RuntimeServices.op_Addition(price, string.Empty);
		}
		else
		{
			// This is assigned only for COIN entries. BuyBtnClick sends to this object, so it
			// depends on Start having run for a coin entry, or on a value set in the inspector.
			HuaWeiSdk = GameObject.Find("HuaWeiSdkManager");
			// Entry 5 is hidden once IsCoin2X is true, which UpdateTabItem and OnAnyPurchases also
			// check.
			if (indexItem == (int)5 && UserData.Instance().IsCoin2X())
			{
				buyBT.gameObject.SetActiveRecursively(false);
				textPrice.text = string.Empty;
			}
		}
		// The sub-description mesh is optional, and null skips it.
		if (textSubDescription != null)
		{
			textSubDescription.Text = description;
		}
		UpdateTabItem();
	}

	public override void  GetPrice(string str)
	{
		textPrice.text = str;
	}
	
	public override void  BuyBtnClick(VALVIVEXNotification notif)
	{
		// Reacts only to notifications whose obj is this entry's buyBT; the text field is the
		// argument sent with "Buy".
		if (RuntimeServices.EqualityOperator(buyBT as object, notif.obj))
		{
			Debug.Log(text);
			HuaWeiSdk.SendMessage("Buy", text);
		}
	}
	
	public override void  OnEnable()
	{
		if (indexItem == (int)5 && shopType == ShopType.COIN)
		{
		}
	}
	
	public override void  OnDisable()
	{
		if (indexItem == (int)5 && shopType == ShopType.COIN)
		{
		}
	}
	
	public override void  OnAppear()
	{
		if (shopType == ShopType.ITEM)
		{
			UpdateTabItem();
		}
	}
	
	public override void  Tabbed(VALVIVEXNotification notif)
	{
		if (RuntimeServices.EqualityOperator(buyBT, notif.obj))
		{
			// Hands this entry's index, its ShopTabItem component and its price to the menu, then
			// redraws at once so the labels show what the menu changed in UserData.
			menuShop.ReceiveButton(indexItem, (ShopTabItem)gameObject.GetComponent(typeof(ShopTabItem)), price);
			UpdateTabItem();
		}
	}
	
	public override void  InitBuyText()
	{
		if (buyText)
		{
			buyTextSize = buyText.transform.localScale;
		}
	}
	
	public override void  ChangeBuyText(string str)
	{
		buyText.text = RuntimeServices.op_Addition(string.Empty, str);
	}
	
	public override void  ChangeBuyText(string str, float size)
	{
		// Scales from the cached size: size 0.65 on an original of (1,1,1) gives 0.65 on every
		// call, never 0.4225. The one-argument overload leaves the scale alone, so a label shrunk
		// for LOCKED keeps that scale.
		buyText.transform.localScale = buyTextSize * size;
		ChangeBuyText(str);
	}
	
	public override void  UpdateTabItem()
	{
		// Types without a case, and ITEM or COIN indices without a case, leave the labels
		// untouched.
		switch (shopType)
		{
		case ShopType.BALLDEC:
		{
			// Equipped is checked before unlocked, so an equipped ball shows USED with no price or
			// coin icon even though it is also unlocked.
			if (UserData.Instance().GetEquipBall() == indexItem)
			{
				ChangeBuyText("USED");
				textPrice.text = string.Empty;
				HideCoinPic();
			}
			else
			{
				if (UserData.Instance().GetUnlockBall(indexItem))
				{
					ChangeBuyText("USE");
					textPrice.text = string.Empty;
					HideCoinPic();
				}
				else
				{
					ChangeBuyText("BUY");
					textPrice.text = RuntimeServices.op_Addition(price, string.Empty);
				}
			}
			break;
		}
		case ShopType.BALLOBJDEC:
		{
			// Objective balls always hide the price and coin icon, and a locked one shows LOCKED
			// at 0.65 scale.
			textPrice.text = string.Empty;
			
			if (coinPic)
			{
				coinPic.gameObject.active = false;
			}
			
			if (UserData.Instance().GetEquipBall() == indexItem)
			{
				ChangeBuyText("USED");
			}
			else
			{
				if (UserData.Instance().GetUnlockBall(indexItem))
				{
					ChangeBuyText("USE");
				}
				else
				{
					ChangeBuyText("LOCKED", 0.65f);
				}
			}
			break;
		}
		case ShopType.SHIELDDEC:
		{
			if (UserData.Instance().GetEquipShield() == indexItem)
			{
				ChangeBuyText("USED");
				textPrice.text = string.Empty;
				HideCoinPic();
			}
			else
			{
				if (UserData.Instance().GetUnlockShield(indexItem))
				{
					ChangeBuyText("USE");
					textPrice.text = string.Empty;
					HideCoinPic();
				}
				else
				{
					textPrice.text = RuntimeServices.op_Addition(price, string.Empty);
					ChangeBuyText("BUY");
				}
			}
			break;
		}
		case ShopType.ITEM:
		{
			// Indices 0 to 4 show the counts for HEAL, BOMB, ACID, THUNDER and SLOW, in that
			// order.
			switch (indexItem)
			{
			case 0:
			{
				itemCount.Text = RuntimeServices.op_Addition(string.Empty, UserData.Instance().GetItem(ITEM.HEAL));
				break;
			}
			case 1:
			{
				itemCount.Text = RuntimeServices.op_Addition(string.Empty, UserData.Instance().GetItem(ITEM.BOMB));
				break;
			}
			case 2:
			{
				itemCount.Text = RuntimeServices.op_Addition(string.Empty, UserData.Instance().GetItem(ITEM.ACID));
				break;
			}
			case 3:
			{
				itemCount.Text = RuntimeServices.op_Addition(string.Empty, UserData.Instance().GetItem(ITEM.THUNDER));
				break;
			}
			case 4:
			{
				itemCount.Text = RuntimeServices.op_Addition(string.Empty, UserData.Instance().GetItem(ITEM.SLOW));
				break;
			}

			}
			break;
		}
		case ShopType.COIN:
		{
			switch (indexItem)
			{
			case 5:
			{
				if (UserData.Instance().IsCoin2X())
				{
					buyBT.gameObject.SetActive(false);
					textPrice.text = string.Empty;
				}
				break;
			}

			}
			break;
		}

		}
	}
	
	public override void  OnAnyPurchases()
	{
		if (UserData.Instance().IsCoin2X())
		{
			buyBT.gameObject.SetActiveRecursively(false);
			textPrice.text = string.Empty;
		}
	}
	
	public override string GetCoinPrice(int _id)
	{
		// Ids 0 to 2 return bare numbers, ids 3 to 10 return dollar strings, and any other id
		// returns null. Id 5 also hides buyBT and returns an empty string when IsCoin2X is true.
		switch (_id)
		{
		case 0:
		{
			return "2000";
		}

		case 1:
		{
			return "2000";
		}

		case 2:
		{
			return "10000";
		}

		case 3:
		{
			return "$9.99";
		}

		case 4:
		{
			return "$19.99";
		}

		case 5:
		{
			if (UserData.Instance().IsCoin2X())
			{
				buyBT.gameObject.SetActiveRecursively(false);
				return string.Empty;
			}
			else
			{
				return "$1.99";
			}
		}

		case 6:
		{
			return "$0.99";
		}

		case 7:
		{
			return "$4.99";
		}

		case 8:
		{
			return "$9.99";
		}

		case 9:
		{
			return "$19.99";
		}

		case 10:
		{
			return "$39.99";
		}

		default:
		{
			return null;
		}
		}
	}
	
	public override void  InitItem(int _index, int _price, string _text, string _description)
	{
		SetShopType(ShopType.ITEM);
		SetShopItem(_index, _price, _text, _description);
		switch (indexItem)
		{
		case 0:
		{
			sprite.displayFrame("shop_icon_heart.png");
			break;
		}
		case 1:
		{
			sprite.displayFrame("shop_icon_bomb.png");
			break;
		}
		case 2:
		{
			sprite.displayFrame("shop_icon_poison.png");
			break;
		}
		case 3:
		{
			sprite.displayFrame("shop_icon_thunder.png");
			break;
		}
		case 4:
		{
			sprite.displayFrame("icon_slow.png");
			break;
		}

		}
	}

	public override void  InitBallDec(int _index, int _price, string _text, string _description)
	{
		SetShopType(ShopType.BALLDEC);
		SetShopItem(_index, _price, _text, _description);
		if (indexItem == -1)
		{
			// Index -1 loads the default material; any other index is zero-padded to three digits,
			// so 7 gives Materials/ball_dec_007.
			ballMatt.material = (Material)Resources.Load("Materials/ball_default");
		}
		else
		{
			ballMatt.material = (Material)Resources.Load(String.Format("Materials/ball_dec_{0:000}", indexItem));
		}
	}
	
	public override void  InitBallObjective(int _index, string _text, string _description)
	{
		SetShopType(ShopType.BALLOBJDEC);
		SetIndexItem(_index);
		SetText(_text);
		SetDescription(_description);
		// Objective indices are offset by 100, so index 103 loads Materials/ball_lv_003; no price
		// is set for these.
		ballMatt.material = (Material)Resources.Load(String.Format("Materials/ball_lv_{0:000}", indexItem - 100));
	}
	
	public override void  InitShieldDec(int _index, int _price, string _text, string _description)
	{
		SetShopType(ShopType.SHIELDDEC);
		SetShopItem(_index, _price, _text, _description);
		if (indexItem == -1)
		{
			sprite.displayFrame("shield_bin.png");
		}
		else
		{
			// Uses the same three-digit padding as the balls: index 12 shows shield_dec_012.png,
			// and -1 shows shield_bin.png.
			sprite.displayFrame(String.Format("shield_dec_{0:000}.png", indexItem));
		}
	}
	
	public override void  SetMenu(CGMMenuShop _menuShop)
	{
		menuShop = _menuShop;
	}
	
	public override void  SetShopItem(int _index, int _price, string _text, string _description)
	{
		SetIndexItem(_index);
		SetPrice(_price);
		SetText(_text);
		SetDescription(_description);
	}
	
	public override void  SetPrice(int _price)
	{
		price = _price;
		// The label updates at once, so calling SetPrice after Start still shows the new price.
		textPrice.text = RuntimeServices.op_Addition(string.Empty, price);
	}
	
	public override void  SetText(string _text)
	{
		text = _text;
	}
	
	public override void  SetDescription(string _text)
	{
		description = _text;
	}
	
	public override void  SetIndexItem(object _index)
	{
		// The index arrives as an object and is unboxed to int through the Boo runtime.
		indexItem = RuntimeServices.UnboxInt32(_index);
	}
	
	public override void  SetShopType(ShopType _shopType)
	{
		shopType = _shopType;
	}
	
	public override void  HideCoinPic()
	{
		if (coinPic)
		{
			coinPic.gameObject.active = false;
		}
	}
	
	public override void  SetSwitch(bool _on)
	{
		if (_on)
		{
			// Frame 0001 is the on state and 0000 the off state.
			switchSprite.displayFrame("upgrade_switch_0001.png");
		}
		else
		{
			switchSprite.displayFrame("upgrade_switch_0000.png");
		}
	}
}
