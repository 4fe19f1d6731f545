/*
 * Drives the shop menu: it slides the menu on and off screen with iTween, keeps the coin and cross
 * labels in step with UserData, and switches between the default landing panel and six purchase
 * panels. OnAppear opens the landing panel. OnAppearWithShop instead relies on its tween callback,
 * AfterAppearWithShop, to call OpenShop and jump straight to one panel. Each category button hides
 * the landing panel, shows one panel and turns on the render texture, shop camera and mask.
 * BackBtn returns to the landing view by running OnAppear again.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShopNotification : CGMMenu
	
{
	/// <summary>
	/// Set in Awake to this component; other classes reach the shop through it, for example as
	/// ShopNotification.instance.
	/// </summary>
	[NonSerialized]
	public static ShopNotification instance;
	public UI_window window;
	public GameObject defaultShopNotification;
	public BuyBallNotification buyBallNotification;
	public BuyCoinsNotification buyCoinNotification;
	public BuyDecorateballNotification buyDecorateballNotification;
	public BuyShieldDecorateNotification buyDecorateshieldNotification;
	public BuyUtillityNotification buyUtillityballNotification;
	public ConsumeableMenuNotification buyConsumeableNotification;
	public fgSpriteTextMesh bItem;
	public fgSpriteTextMesh bPlayerUpgrade;
	public fgSpriteTextMesh bBallUpgrade;
	public fgSpriteTextMesh bBallDec;
	public fgSpriteTextMesh bShieldDec;
	public CGMMenuItem backButton;
	public GameObject renderTexture;
	public GameObject maskShop;
	public GameObject shopCam;
	public TextMesh coinText;
	public TextMesh crossText;
	public CGMMenuItem startMenuItem;
	/// <summary>
	/// Holds the coin count last written to coinText, so Update rewrites the labels only when
	/// UserData reports a different count.
	/// </summary>
	protected int currentCoin;
	/// <summary>
	/// Holds the panel chosen by OnAppearWithShop, which AfterAppearWithShop reads after the
	/// slide-in finishes.
	/// </summary>
	protected ShopType shopOpen;
	/// <summary>
	/// BackBtn sets this just before it calls OnAppear, so that call skips window.OnAppear while
	/// the window is already showing; OnAppear clears it again right after the check.
	/// </summary>
	[HideInInspector]
	public bool tabBackBtn = false;



	
	public ShopNotification()
	{
		
	}
	
	public override void  Awake()
	{
		// All panels start hidden, the landing panel included, until OnAppear, OpenShop or a
		// category button shows one.
		defaultShopNotification.SetActiveRecursively(false);
		buyCoinNotification.OnDisappear();
		buyBallNotification.OnDisappear();
		buyDecorateballNotification.OnDisappear();
		buyDecorateshieldNotification.OnDisappear();
		buyUtillityballNotification.OnDisappear();
		buyConsumeableNotification.OnDisappear();
		instance = this;

	}
	
	public override void  Update()
	{
		// The cross label is refreshed only inside this branch, so a change in crosses alone
		// appears once the coin count changes or the shop reopens.
		if (currentCoin != UserData.Instance().GetCoins())
		{
			currentCoin = UserData.Instance().GetCoins();
			
			// Adding an empty string turns the int into its text; for example, 1500 becomes
			// "1500".
			coinText.text = RuntimeServices.op_Addition(currentCoin, string.Empty);
			crossText.text = RuntimeServices.op_Addition(UserData.Instance().GetCross(), string.Empty);
		}
	}
	
	public override void  OnAppear()
	{
		base.OnAppear();
		Control.trackState = TRACK_STATE.SHOP;
		currentCoin = UserData.Instance().GetCoins();
		coinText.text = RuntimeServices.op_Addition(currentCoin, string.Empty);
		crossText.text = RuntimeServices.op_Addition(UserData.Instance().GetCross(), string.Empty);
		// The back button stays hidden on the landing panel; the category buttons and OpenShop
		// turn it back on.
		backButton.gameObject.SetActiveRecursively(false);
		startMenuItem.gameObject.SetActiveRecursively(false);
		maskShop.active = false;
		renderTexture.active = false;
		
		Debug.Log("openshop");
		// Closing every panel here is what makes BackBtn work, since BackBtn only calls OnAppear
		// to get back to the landing view.
		buyCoinNotification.OnDisappear();
		buyBallNotification.OnDisappear();
		buyDecorateballNotification.OnDisappear();
		buyDecorateshieldNotification.OnDisappear();
		buyUtillityballNotification.OnDisappear();
		buyConsumeableNotification.OnDisappear();
		
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Shop");
		window.SetMenu(this);
		if (!tabBackBtn)
		{
			window.OnAppear();
		}
		tabBackBtn = false;
		defaultShopNotification.SetActiveRecursively(true);
		// Slides to y 0 over half a second on real time because ignoretimescale is set, so the
		// slide still plays while the time scale is 0. AfterAppear runs when the slide ends.
		iTween.MoveTo(gameObject, new Hash { { "y", 0 }, { "time", 0.50f }, { "easetype", "EaseOutBack" }, { "oncomplete", "AfterAppear" }, { "ignoretimescale", true } });
		// When GetIsPlayerPurchaseIAP is false, this calls Control.setShowMopub(true) if
		// Control.isMopubLoad is set and Control.InitMoPub() otherwise; OnDisappear calls
		// setShowMopub(false).
		if (!UserData.Instance().GetIsPlayerPurchaseIAP())
		{
			if (Control.isMopubLoad)
			{
				Control.setShowMopub(true);
			}
			else
			{
				Control.InitMoPub();
			}
		}
		// Badge texts are recomputed on every opening, including each return through BackBtn.
		CheckBuyAble();
	}

	public override void OnAppearWithShop(ShopType shop)
	{
		base.OnAppear();
		// Unlike OnAppear, this path never shows the landing panel; the chosen panel appears only
		// once the tween completes.
		defaultShopNotification.SetActiveRecursively(false);
		// This must be stored before the tween starts, because the oncomplete callback reads it
		// when the move ends.
		shopOpen = shop;
		Control.trackState = TRACK_STATE.SHOP;
		currentCoin = UserData.Instance().GetCoins();
		coinText.text = RuntimeServices.op_Addition(currentCoin, string.Empty);
		crossText.text = RuntimeServices.op_Addition(UserData.Instance().GetCross(), string.Empty);
		backButton.gameObject.SetActiveRecursively(false);
		startMenuItem.gameObject.SetActiveRecursively(false);
		maskShop.active = false;
		renderTexture.active = false;
		
		Debug.Log("openshop");
		buyCoinNotification.OnDisappear();
		buyBallNotification.OnDisappear();
		buyDecorateballNotification.OnDisappear();
		buyDecorateshieldNotification.OnDisappear();
		buyUtillityballNotification.OnDisappear();
		buyConsumeableNotification.OnDisappear();
		
		window.gameObject.SetActiveRecursively(true);
		window.SetText("Shop");
		window.SetMenu(this);
		if (!tabBackBtn)
		{
			window.OnAppear();
		}
		tabBackBtn = false;
		iTween.MoveTo(gameObject, new Hash { { "y", 0 }, { "time", 0.50f }, { "easetype", "EaseOutBack" }, { "oncomplete", "AfterAppearWithShop" }, { "ignoretimescale", true } });
		if (!UserData.Instance().GetIsPlayerPurchaseIAP())
		{
			if (Control.isMopubLoad)
			{
				Control.setShowMopub(true);
			}
			else
			{
				Control.InitMoPub();
			}
		}
		CheckBuyAble();
	}

	public override void AfterAppearWithShop()
	{
		// If OnAppearWithShop never ran, shopOpen still holds the enum's default value and that
		// panel type is opened.
		OpenShop(shopOpen);
	}
	
	
	public override void  OnDisappear()
	{
		// Closing hands control back to the main menu state and shows startMenuItem again, which
		// the opening paths hid.
		Control.trackState = TRACK_STATE.TITLE;
		window.OnDisappear();
		Control.ChangeState(GameState.MAINMENU);
		// Slides up to y 10 on real time; AfterDisappear deactivates the object only after this
		// move ends.
		iTween.MoveTo(gameObject, new Hash { { "y", 10 }, { "time", 0.50f }, { "easetype", "EaseInBack" }, { "oncomplete", "AfterDisappear" }, { "ignoretimescale", true } });
		startMenuItem.gameObject.SetActiveRecursively(true);
		Control.setShowMopub(false);
	}
	
	public override void  AfterDisappear()
	{
		// The camera is reopened only when the end-game notification is active and
		// LeaderBoardButtManager reports at least one friend.
		if (EndgameNotification.instance.gameObject.active && LeaderBoardButtManager.instance.numOfFriend > 0)
		{
			Clip.instance.OpenCam();
		}
		if (BuyLifeNotification.instance.gameObject.active)
		{
			// A life-purchase notification still active underneath gets its menu re-enabled and
			// its time left reset.
			BuyLifeNotification.instance.menuActivate = true;
			BuyLifeNotification.instance.ResetTimeLeft();
		}
		renderTexture.active = false;
		maskShop.active = false;
		shopCam.active = false;
		// isAppear is cleared here rather than in OnDisappear, so it stays true while the
		// slide-out runs.
		isAppear = false;
		gameObject.SetActiveRecursively(false);
	}
	
	public override void  BallBtn()
	{
		
		Debug.Log("BallBtn");
		// Each category button follows the same steps: show the back button, play clip 38 of the
		// sound bank, hide the landing panel, open one panel, and enable renderTexture, shopCam
		// and maskShop, which AfterDisappear disables again.
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		buyBallNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  StyleBtn()
	{
		
		Debug.Log("StyleBtn");
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		buyDecorateballNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  StyleShieldBtn()
	{
		
		Debug.Log("StyleShieldBtn");
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		buyDecorateshieldNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  ItemBtn()
	{
		
		Debug.Log("ItemBtn");
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		buyConsumeableNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  UtilityBtn()
	{
		
		Debug.Log("BallBtn");
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		buyUtillityballNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  PlayerBtn()
	{
		
		Debug.Log("BallBtn");
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		// This opens the same panel as UtilityBtn, buyUtillityballNotification, as OpenShop does
		// for PLAYERUPGRADE.
		buyUtillityballNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  CoinBtn()
	{
		
		Debug.Log("CoinBtn");
		backButton.gameObject.SetActiveRecursively(true);
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		defaultShopNotification.SetActiveRecursively(false);
		buyCoinNotification.OnAppear();
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
	}
	
	public override void  BackBtn()
	{
		// Going back is refused while BuyCoinsNotification.instance.buying is true, so an ongoing
		// coin purchase keeps its panel open.
		if (BuyCoinsNotification.instance.buying != true)
		{
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
			MainAudioSource.mainAudioSource.Play();
			tabBackBtn = true;
			OnAppear();
		}
	}
	
	public override void  GotCoins()
	{
		// Returns to the landing view and then reopens the coin panel. If buying is still true,
		// BackBtn does nothing and only CoinBtn runs.
		BackBtn();
		CoinBtn();
	}
	
	public override void  CheckBuyAble()
	{
		// For each of the five categories, PriceCountManager's Add call runs before GetBuyAble
		// reads that category, and the result becomes that category's badge text.
		PriceCountManager.AddShieldDecPrice();
		bShieldDec.Text = RuntimeServices.op_Addition(string.Empty, PriceCountManager.GetBuyAble(PRICETYPE.SHIELDDEC));
		
		PriceCountManager.AddBallDecPrice();
		bBallDec.Text = RuntimeServices.op_Addition(string.Empty, PriceCountManager.GetBuyAble(PRICETYPE.BALLDEC));
		PriceCountManager.AddItemPrice();
		bItem.Text = RuntimeServices.op_Addition(string.Empty, PriceCountManager.GetBuyAble(PRICETYPE.ITEM));
		PriceCountManager.AddPlayerUpgradePrice();
		bPlayerUpgrade.Text = RuntimeServices.op_Addition(string.Empty, PriceCountManager.GetBuyAble(PRICETYPE.PLAYERUPGRADE));
		PriceCountManager.AddBallPrice();
		bBallUpgrade.Text = RuntimeServices.op_Addition(string.Empty, PriceCountManager.GetBuyAble(PRICETYPE.BALL));
	}
	
	public override void  OpenShop(ShopType shop)
	{
		renderTexture.active = true;
		shopCam.active = true;
		maskShop.active = true;
		backButton.gameObject.SetActiveRecursively(true);
		defaultShopNotification.SetActiveRecursively(false);
		// A ShopType with no case leaves no panel shown, even though the camera, mask and back
		// button are already switched on.
		switch (shop)
		{
		case ShopType.COIN:
		{
			buyCoinNotification.OnAppear();
			break;
		}
		case ShopType.PLAYERUPGRADE:
		{
			buyUtillityballNotification.OnAppear();
			break;
		}
		case ShopType.ITEM:
		{
			buyConsumeableNotification.OnAppear();
			break;
		}
		case ShopType.BALLPOWER:
		{
			buyBallNotification.OnAppear();
			break;
		}
		case ShopType.BALLDEC:
		{
			buyDecorateballNotification.OnAppear();
			break;
		}
		case ShopType.SHIELDDEC:
		{
			buyDecorateshieldNotification.OnAppear();
			break;
		}

		}
	}
}
