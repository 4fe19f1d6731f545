/*
 * Ball style shop that builds its rows at runtime each time it opens and tears them down when it
 * closes. AddAllItem creates a Temp container under this menu and resets the BALLDEC price tally.
 * It then adds rows instantiated from the ShopBallDec resource, storing each in shopItem at the
 * shared counter i. ReceiveButton buys, equips or unlocks according to the row's shopType, then
 * refreshes the ball rows. Closing saves user data, and DeleteAllItem destroys the container and
 * resets i, which the next build relies on.
 */
using System;

[Serializable]
public class BuyDecorateballNotification : CGMMenuShop {
    
    [NonSerialized]
    public static BuyDecorateballNotification instance;
    public int upgradeId ;
	public UnityEngine.TextMesh txtLevel;
    public int level = 1;
    public UI_window window;
    
    public ShopTabItem[] shopItem  ;
    
    /// <summary>
    /// Row layout: each row's y is yStart plus this menu's local y minus ySize times the row
    /// number. With these defaults, row 3 sits 1 unit below the menu's local y.
    /// </summary>
    protected float xPos=0.05f;
    protected float yStart=2f;
    protected float ySize=1f;
    /// <summary>
    /// Next free slot in shopItem. Every Add method writes there and increments it, and only
    /// DeleteAllItem resets it to 0.
    /// </summary>
    protected int i=0;
    
    protected UnityEngine.GameObject temp ;
    
    public override void Awake() {
        instance = this;
    }
    
    public override void Start() {
        base.Start();
    }
    
    public override void AddAllItem(){
    	// Expects i to be 0 and shopItem to hold at least 26 slots, for the 1 + 15 + 10 rows added
    	// here.
    	AddTemp() ;
        PriceCountManager.Reset(PRICETYPE.BALLDEC);
    	// The default ball uses index -1 with an explicit price of 0; the rows below look up their
    	// price by index.
    	AddItem(-1,0,"FOOTBALL","DEFAULT BALL");
    	
    	AddItem(0,"PIRATE BALL","ONE OF THE GREATEST PIRATE'S TREASURE");
    	AddItem(1,"NUKE BALL","NUKE'EM ALL");
		AddItem(2,"METAL BALL","KICK ZOMBIES WITH THIS HEAVY METAL WEAPON");
		AddItem(3,"TEFLON BALL","IT'S TEFLON");
		AddItem(4,"iBALL","HIGHLY INNOVATIVE BALL");
		AddItem(5,"RETRO BALL","THE WORLD MAY END. BUT 90's NEVER END");
		AddItem(6,"LEO BALL","HUNT YOUR PREY WITH LEO BALL");
		AddItem(7,"CAMO BALL","CAMOUFLAGE BALL");
		AddItem(8,"SAKURA BALL","CALM YOUR MIND WITH SAKURA");
		AddItem(9,"FIRE BALL","IT'S ON FIRE!!");
		AddItem(10,"WOOD BALL","CRAFTED WITH WOODEN MATERIALS");
		AddItem(11,"STONE BALL","HUMAN HAS FOUGHT ZOMBIES SINCE THE STONE AGE");
		AddItem(12,"ELEGANT BALL","BECOME COOL. BECOME ELEGANT");
		AddItem(13,"PIZZA BALL","DELIVERY THIS TASTY PIZZA");
		AddItem(14,"ROSE BALL","BEAUTIFUL AND DEADLY");

		// AddItemObjective adds 100 to each index, so these rows become indices 100 to 109.
		AddItemObjective(0,"BALL LV 01","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(1,"BALL LV 02","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(2,"BALL LV 03","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(3,"BALL LV 04","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(4,"BALL LV 05","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(5,"BALL LV 06","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(6,"BALL LV 07","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(7,"BALL LV 08","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(8,"BALL LV 09","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
		AddItemObjective(9,"BALL LV 10","CLEAR OBJECTIVES TO UNLOCK THIS BALL.");
    }
    public override void OnAppear() {
        gameObject.SetActiveRecursively(true);
        window.gameObject.SetActiveRecursively(true);
        AddAllItem();
        window.SetText("BALL STYLE");
        
        
    }
    
    public override void OnDisappear() {
    	UserData.Instance().Save();
		window.gameObject.SetActiveRecursively(false);
        base.OnDisappear();
        // Destroying the Temp container removes every row at once, since each row was parented to
        // it.
        DeleteAllItem();
    }
     
    public override void ChangeTextItem(int indexItem, String state) {
        shopItem[indexItem].ChangeBuyText(state);
    }    
      
    public override void ReceiveButton(int indexItem,ShopTabItem item,int price) {
        UnityEngine.Debug.Log("decorate recieve button");
		Ball ball = null;
		if(item.shopType==ShopType.BALLDEC){
			if(!UserData.Instance().GetUnlockBall(indexItem)){
				// A locked ball is bought only if coins cover the price. With a price of 5000, a
				// balance of 5000 buys it, while 4999 plays the failure sound and sends GotCoins
				// to the ShopNotification object.
				if(UserData.Instance().GetCoins()>=price){
					UserData.Instance().AddCoins(-price);
					UserData.Instance().UnlockBallStyle(indexItem);
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[35];
					MainAudioSource.mainAudioSource.Play();
				}else{
					MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[36];
					MainAudioSource.mainAudioSource.Play();
					UnityEngine.GameObject.Find("ShopNotification").SendMessage("GotCoins");
				}
			}else{
				UserData.Instance().EquipBall(indexItem);
				// If the cannon holds a ball, it is told to apply the new look; with no ball, only
				// the stored choice changes.
				if(ControlCannon.instance.ball){
					ball = (Ball)ControlCannon.instance.ball.GetComponent(typeof(Ball));
					ball.EquipBall();
				}
				UserData.Instance().SaveStyleData();
			}
		}else if(item.shopType==ShopType.BALLOBJDEC){
			if(UserData.Instance().GetUnlockBall(indexItem)){
				UserData.Instance().EquipBall(indexItem);
				if(ControlCannon.instance.ball){
					ball = (Ball)ControlCannon.instance.ball.GetComponent(typeof(Ball));
					ball.EquipBall();
				}
				UserData.Instance().SaveStyleData();
			}
		}else if(item.shopType==ShopType.SHIELDDEC){
			// Shields unlock without a coin check, and an unlocked shield is equipped instead.
			if(!UserData.Instance().GetUnlockShield(indexItem)){
				UserData.Instance().UnlockShieldStyle(indexItem);
			}else{
				UserData.Instance().EquipShield(indexItem);
				UserData.Instance().SaveStyleData();
			}
		}
		// Only ball and objective rows are refreshed, so their texts show the new unlock or equip
		// state.
		foreach(ShopTabItem tem in this.shopItem){
			if(tem.shopType==ShopType.BALLDEC || tem.shopType == ShopType.BALLOBJDEC)
        		tem.UpdateTabItem();
        }
    }
    public override void InitStyle(){
    	// Shows only purchasable ball rows and hides the rest, then marks the equipped ball's row
    	// USED, using the equipped value directly as a shopItem index.
    	foreach(ShopTabItem tem in this.shopItem){
    		if(tem.shopType==ShopType.BALLDEC){
	    		tem.UpdateTabItem();
    		}else{
    			tem.gameObject.SetActiveRecursively(false);
    		}
    	}
    	ChangeTextItem(UserData.Instance().GetEquipBall(),"USED");
    	
    }
    override public void AddItem(int _index,int _price,string _text,string _description){
     	UnityEngine.GameObject temObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("ShopBallDec"), new UnityEngine.Vector3(xPos, yStart + (this.transform.localPosition.y - (ySize * i)), 0), UnityEngine.Quaternion.identity);
    	temObj.transform.parent = temp.transform;
    	ShopTabItem tem = (ShopTabItem)temObj.GetComponent(typeof(ShopTabItem));
		tem.InitBallDec(_index,_price,_text,_description);
		shopItem[i] = tem;
		tem.SetMenu(this);
		i++;
		// A price enters the tally only while PriceCountManager.checkPrice is set; objective rows
		// never add one.
		if(PriceCountManager.checkPrice) PriceCountManager.AddPrice(_price,PRICETYPE.BALLDEC);

    }
    override public void AddItem(int _index,string _text,string _description){
        // Same as the overload above, except that the price comes from GetBallDecCost for this
        // index.
        int price = UserData.Instance().GetBallDecCost(_index);
    	UnityEngine.GameObject temObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("ShopBallDec"), new UnityEngine.Vector3(xPos, yStart + (this.transform.localPosition.y - (ySize * i)), 0), UnityEngine.Quaternion.identity);
    	temObj.transform.parent = temp.transform;
    	ShopTabItem tem = (ShopTabItem)temObj.GetComponent(typeof(ShopTabItem));
		tem.InitBallDec(_index,price,_text,_description);
		shopItem[i] = tem;
		tem.SetMenu(this);
		i++;
		if(PriceCountManager.checkPrice) PriceCountManager.AddPrice(price,PRICETYPE.BALLDEC);
    }
    override public void AddItemObjective(int _index,string _text,string _description){
    	_index+=100;
    	UnityEngine.GameObject temObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("ShopBallDec"), new UnityEngine.Vector3(xPos, yStart + (this.transform.localPosition.y - (ySize * i)), 0), UnityEngine.Quaternion.identity);
    	temObj.transform.parent = temp.transform;
    	ShopTabItem tem = (ShopTabItem)temObj.GetComponent(typeof(ShopTabItem));
    	tem.InitBallObjective(_index,_text,_description);
		shopItem[i] = tem;
		tem.SetMenu(this);
		i++;
    }
    override public void AddTemp(){
		temp = new UnityEngine.GameObject("Temp");
		temp.transform.parent = this.transform;
    }
    override public void DeleteAllItem(){
    	i = 0;
    	if(temp) {
			UnityEngine.Object.Destroy(temp);
    	}else{
	    	UnityEngine.Debug.LogWarning("can't find temp");
    	}
    }
    
}
