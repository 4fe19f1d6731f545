/*
 * Item shop menu with a prebuilt shopItem array. It switches a row's button sprites by state name,
 * passes text changes on to the row, and on a button press unlocks or equips a ball or shield
 * before refreshing every row. Unlike the ball style shop, unlocking a ball here makes no coin
 * check.
 */
using System;

[Serializable]
public class BuyItemNotification : CGMMenuShop {
    public int upgradeId ;
	public UnityEngine.TextMesh txtLevel;
    public int level = 1;
    public UI_window window;
    
    public ShopTabItem[] shopItem  ;

    public override void Start() {
        base.Start();
    }
    
    
    public override void OnAppear() {
        gameObject.SetActiveRecursively(true);
        window.gameObject.SetActiveRecursively(true);
        window.SetText("Shop");
        foreach(CGMButton tem in button){
        	tem.gameObject.SetActiveRecursively(true);
        }
    }
    
    public override void OnDisappear() {
    	UserData.Instance().Save();
		window.gameObject.SetActiveRecursively(false);
        base.OnDisappear();
    }
    
    public override void ChangeImageItem(int indexItem,String state){
    	UnityEngine.Debug.Log("ChangeImageItem : "+indexItem);
    	// State names are compared after ToUpper, so Equiped and equiped both match; any other
    	// state leaves the sprites unchanged.
    	if(state.ToUpper() == "EQUIPED") {
    		shopItem[indexItem].buyBT.normalSprite.displayFrame("menu_hide_0000.png");
    		shopItem[indexItem].buyBT.selectedSprite.displayFrame("menu_hide_0001.png");
    		
    	}else if(state.ToUpper() == "NORMAL") {
    		shopItem[indexItem].buyBT.normalSprite.displayFrame("pause_button_play_0000.png");
    		shopItem[indexItem].buyBT.selectedSprite.displayFrame("pause_button_play_0001.png");
    	}else if(state.ToUpper() == "BUY") {
    		shopItem[indexItem].buyBT.normalSprite.displayFrame("menu_button_0000.png.png");
    		shopItem[indexItem].buyBT.selectedSprite.displayFrame("menu_button_0001.png.png");
    	}
    }
    
    public override void ChangeTextItem(int indexItem, String state) {
        shopItem[indexItem].ChangeBuyText(state);
    }    
    
    /// <summary>
    /// Takes no price, unlike the three-argument ReceiveButton used by the other shops.
    /// </summary>
    public override void ReceiveButton(int indexItem,ShopTabItem item) {
        UnityEngine.Debug.Log("decorate recieve button");
		Ball ball = null;
		if(item.shopType==ShopType.BALLDEC){
			if(!UserData.Instance().GetUnlockBall(indexItem)){
				UserData.Instance().UnlockBallStyle(indexItem);
			}else{
				UserData.Instance().EquipBall(indexItem);
				// Reaches the cannon's current ball directly, so ControlCannon.instance.ball must
				// be set when an unlocked ball is equipped.
				ball = (Ball)ControlCannon.instance.ball.GetComponent(typeof(Ball));
				ball.EquipBall();
				UserData.Instance().SaveStyleData();
			}
		}else if(item.shopType==ShopType.BALLOBJDEC){
			if(UserData.Instance().GetUnlockBall(indexItem)){
				UserData.Instance().EquipBall(indexItem);
				ball = (Ball)ControlCannon.instance.ball.GetComponent(typeof(Ball));
				ball.EquipBall();
				UserData.Instance().SaveStyleData();
			}
		}else if(item.shopType==ShopType.SHIELDDEC){
			// Shields unlock on the first press and are equipped on later presses.
			if(!UserData.Instance().GetUnlockShield(indexItem)){
				UserData.Instance().UnlockShieldStyle(indexItem);
			}else{
				UserData.Instance().EquipShield(indexItem);
				UserData.Instance().SaveStyleData();
			}
		}
		foreach(ShopTabItem tem in this.shopItem){
        		tem.UpdateTabItem();
        }
    }
    public override void InitStyle(){
    	// Refreshes every row and hides none.
    	foreach(ShopTabItem tem in this.shopItem){
	    	tem.UpdateTabItem();
    	}
    }
}
