/*
 * Coin shop menu that shows the live coin balance, turns on its buttons, maps a pack index to a
 * coin amount credited through UserData, and reports store purchase and restore results in native
 * alerts. Awake stores a static instance so other code can reach the menu. The buying flag gates
 * the button handlers, and every failure, cancel and restore callback clears it and hides the
 * loading screen. OnEnable sets the game state to SHOP, and OnDisappear sets it back to GAME.
 */
using System;

[Serializable]
public class BuyCoinsInstance : CGMMenuShop
{
    
    [NonSerialized]
    public static BuyCoinsInstance instance;
 
    public UI_window window;
    public UnityEngine.GameObject restorePurchasedBtn;

    public ShopTabItem coinButton;
	public UnityEngine.TextMesh coinText;
	private int currentCoin;
    
    [UnityEngine.HideInInspector]
    public bool buying;
    
    public override void Awake()
    {
        instance = this;
    }

    public override void Update(){
    	// Polls the balance every frame but rewrites the label only when it differs from the
    	// cached value. Since currentCoin starts at 0, a balance of 0 leaves the label untouched
    	// until the balance changes.
    	if(currentCoin!=UserData.Instance().GetCoins()){
    		currentCoin = UserData.Instance().GetCoins();
    		coinText.text = currentCoin+"";
    	}
    }

    public override void OnAppear()
    {
        gameObject.SetActiveRecursively(true);
        window.gameObject.SetActiveRecursively(true);
        window.SetText("Shop");

        foreach(CGMButton tem in button){
        	tem.gameObject.SetActiveRecursively(true);
        }
        // When window is the same object as UI_window.instance, this replaces the Shop title set
        // above, leaving Coins.
        UI_window.instance.SetText("Coins");
        restorePurchasedBtn.SetActiveRecursively(true);

        // Once IsCoin2X reports true, coinButton's buy button is hidden, so that pack is not
        // offered again.
        if(UserData.Instance().IsCoin2X()){
			coinButton.buyBT.gameObject.SetActive(false);        	
        }
    }
  
    public override void OnDisappear()
    {
        Control.state = GameState.GAME;
        // Destroy is deferred to the end of the frame, so the lines after it still run on live
        // objects. It removes the whole parent hierarchy, not just this menu.
        UnityEngine.Object.Destroy(transform.parent.gameObject);
        restorePurchasedBtn.SetActiveRecursively(false);
        base.OnDisappear();
    }
    
    override public void ReceiveButton(int indexItem,ShopTabItem item,int price) {
        if(buying) {
        	return;
        }      
    }
    
    override public void RestorePurchasedBtn() {
        if(buying) {
        	return;
        }
    }
    override public void FreeCoinsBtn() {
        UnityEngine.Debug.Log("Freecoins button");
        if(buying) {
        	return;
        }
		Control.ShowOfferWall();
    }
    override public void AddCoins(int _indexItem) {
    	// Pack index to coins: 0 gives 12000, 1 gives 30000, 2 gives 90000, 3 gives 220000 and 4
    	// gives 550000. Indices 5 and -1 and any unlisted value leave coinAdd at 0, yet the IAP
    	// flag and BuyCoins below still run for them.
    	int coinAdd = 0;
        switch (_indexItem) {
            case 0 : 
            	coinAdd = 12000;
            	break;
    		case 1 :
            	coinAdd = 30000;
            	break;
    		case 2 :
            	coinAdd = 90000;
            	break;
    		case 3 :
            	coinAdd = 220000;
            	break;
    		case 4 :
            	coinAdd = 550000;
            	break;
    		case 5:
            	UserData.Instance().BuyCoin2X();
            	break;
            case -1:
            	Control.ShowOfferWall();
            	break;
            
        }
        UnityEngine.Debug.Log("addCoins : "+ coinAdd);
    	UserData.Instance().SetIsPlayerPurchaseIAP(true);
    	UserData.Instance().BuyCoins(coinAdd);
    }
  	
  	public override void OnEnable() {
        Control.state = GameState.SHOP;
    }
    
    public override void OnDisable() {
    }
    
    public override void OnPurchaseFailed(string error)
    {
        UnityEngine.Debug.Log("purchase cancelled with error: " + error);
        buying = false;
		LoadScreen.instance.Hide();
        string[] b = new string[] { "OK" };
        string[] a = new string[] { "IAP" };
        string[] c = new string[] { "OK" };
        NativeAlertView.ShowAlert("Transaction error", error, 1, b, a, c);
    }

    public override void OnPurchaseCanceled(string error)
    {
        UnityEngine.Debug.Log("purchase cancelled with error: " + error);
        buying = false;
		LoadScreen.instance.Hide();
        string[] b = new string[] { "OK" };
        string[] a = new string[] { "IAP" };
        string[] c = new string[] { "OK" };
        NativeAlertView.ShowAlert("Transaction is canceled", error, 1, b, a, c);
    }

    public override void OnRestorePurchaseSuccess()
    {
        UnityEngine.Debug.Log("restore purchsded finished.");
        buying = false;
		LoadScreen.instance.Hide();
        string[] b = new string[] { "OK" };
        string[] a = new string[] { "IAP" };
        string[] c = new string[] { "OK" };
        NativeAlertView.ShowAlert("Transaction completed", "Items have been restored", 1, b, a, c);
    }

    public override void OnRestorePurchaseFailed(string error)
    {
        UnityEngine.Debug.Log("purchase cancelled with error: " + error);
		LoadScreen.instance.Hide();
        buying = false;
        string[] b = new string[] { "OK" };
        string[] a = new string[] { "IAP" };
        string[] c = new string[] { "OK" };
        NativeAlertView.ShowAlert("Transaction error", error, 1, b, a, c);
    }

    public override void CallPrime31Manager() {
        UnityEngine.Debug.Log("Create prime 31 manager");
        // Each call spawns a fresh copy of the prefab loaded from Resources; nothing here checks
        // for an existing one.
        UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prime31Manager"));
    }
}
