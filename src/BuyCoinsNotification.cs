/*
 * Task reward shop in which the first two rows grant coin amounts read from TaskControl task data,
 * and the third grants crosses and refreshes the cross counter. Awake caches the scene's
 * TaskControl, which AddCoins and OnPurchaseSuccess then index. A successful purchase credits the
 * reward first, and only then raises that task's reward and saves the task to PlayerPrefs, so the
 * next purchase pays more. Failure, cancel and restore callbacks clear buying, hide the loading
 * screen and show a native alert.
 */
using System;

[Serializable]
public class BuyCoinsNotification : CGMMenuShop {
    
    [NonSerialized]
    public static BuyCoinsNotification instance;
    public int upgradeId ;
	public UnityEngine.TextMesh txtLevel;
    public int level = 1;
    public UI_window window;
    
    public UnityEngine.GameObject restorePurchasedBtn;
	public ShopTabItem coinButton;
    
    public UnityEngine.TextMesh crossText;
    
    public TaskControl taskctrl;
    
    [UnityEngine.HideInInspector]
    public bool buying;
    
    public override void Awake()
    {
        instance = this;
        // Requires a GameObject named TaskControl in the scene. If Find returns null, the
        // GetComponent call throws and taskctrl stays unset.
        UnityEngine.GameObject taskct = UnityEngine.GameObject.Find("TaskControl");
        taskctrl = (TaskControl)taskct.GetComponent("TaskControl");
    }
    
    public override void OnAppear()
    {
        gameObject.SetActiveRecursively(true);
        window.gameObject.SetActiveRecursively(true);
        window.SetText("Shop");

        foreach(CGMButton tem in button){
        	tem.gameObject.SetActiveRecursively(true);
        }
        UI_window.instance.SetText("Coins");
        // Hides coinButton's buy button once IsCoin2X is true. UpdateCrossCount then refreshes the
        // cross label each time the menu opens.
        if(UserData.Instance().IsCoin2X()){
			coinButton.buyBT.gameObject.SetActive(false);        	
        }
        UpdateCrossCount();
    }
    
    public override void OnDisappear()
    {
		window.gameObject.SetActiveRecursively(false);
        base.OnDisappear();
    }
    
    override public void ReceiveButton(int indexItem,ShopTabItem item,int price) {
        if(buying) {
        	return;
        }      
        // Unless buying is set, the row is granted at once through AddCoins; item and price are
        // not used.
        AddCoins(indexItem) ;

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
    	// Indices 0 and 1 take rewardCount from the matching task. Index 2 adds 10000 crosses and
    	// leaves coinAdd at 0, so BuyCoins gets 0. Index -1 opens the offer wall.
    	int coinAdd = 0;
        switch (_indexItem) {
            case 0 : 
            	coinAdd = taskctrl.mtaskdata[0].rewardCount;
            	break;
    		case 1 :
            	coinAdd = taskctrl.mtaskdata[1].rewardCount;
            	break;
    		case 2 :
            	UserData.Instance().BuyCross(10000);
    			UpdateCrossCount();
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
    }
    
    public override void OnDisable() {
    }
    
    public override void OnPurchaseSuccess(int itemIndex){
    	// The reward is credited before the increase below, so a task at 3000 pays 3000 and then
    	// moves to 4000.
    	AddCoins(itemIndex);
    	if(itemIndex<2){
    		// Raises the reward by 1000 only while it is under 10000, so the limit can be passed
    		// once: 9500 becomes 10500, while 10000 stays as it is.
    		if(taskctrl.mtaskdata[itemIndex].rewardCount<10000)
    			taskctrl.mtaskdata[itemIndex].rewardCount = taskctrl.mtaskdata[itemIndex].rewardCount+1000;
    		taskctrl.mtaskdata[itemIndex].everyDayTime = 0;
    		// Resets everyDayTime and stores the task under the key Zombie:Task plus the index,
    		// using the task's ToString form.
    		UnityEngine.PlayerPrefs.SetString("Zombie:Task"+itemIndex, taskctrl.mtaskdata[itemIndex].ToString());
    	}
	}
	public override void OnQueryFailed(string error){
		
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
        UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prime31Manager"));
    }
    
    public override void UpdateCrossCount(){
    	// The label reads x followed by the current cross count, for example x 12.
    	crossText.text = "x "+UserData.Instance().GetCross();
    }
}
