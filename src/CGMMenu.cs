/*
 * Base for every menu. OnAppear and OnDisappear switch the whole object tree on or off and track
 * isAppear. Child CGMButtons add themselves to button in their Awake, and a tap sends the button's
 * message to the menu's object. Each hook is declared here as an empty virtual, so any message
 * name resolves on any menu. A subclass overrides only the hooks it acts on.
 */
using System.Collections;
using UnityEngine;

public class CGMMenu : MonoBehaviour
{
    /// <summary>
    /// Other menus set this back to true so this menu takes taps again. This class never reads it.
    /// </summary>
    public bool allowTouch = true;
    /// <summary>
    /// Other code reads this flag to tell whether the menu is up. Enemy.CheckStageClear reads it on
    /// the result screen.
    /// </summary>
    public bool isAppear;
    /// <summary>
    /// Must start non-null, because CGMButton.Awake reads its Length before resizing it. Entries
    /// follow the order in which the child buttons wake.
    /// </summary>
    public CGMButton[] button = new CGMButton[0];

    /// <summary>
    /// Subclasses override this to register a static instance, and some hide themselves at once.
    /// </summary>
    public virtual void Awake() { }
    // The child buttons add themselves to button in their Awake (CGMButton.Awake).
    public virtual void Start() { }

    /// <summary>
    /// Activates the tree before setting the flag. Overrides such as ItemSlotNotification call this
    /// first and then refresh their contents.
    /// </summary>
    public virtual void OnAppear()
    {
        gameObject.SetActiveRecursively(true);
        isAppear = true;
    }

    /// <summary>
    /// Clears the flag first, then deactivates the whole tree, children included.
    /// </summary>
    public virtual void OnDisappear()
    {
        isAppear = false;
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// These coroutines end at once, so starting one does nothing unless a subclass overrides it.
    /// </summary>
    public virtual IEnumerator FadeBgmMusic() { yield break; }
    public virtual IEnumerator FadeMusic() { yield break; }
    public virtual IEnumerator SkipTabbed() { yield break; }
    /// <summary>
    /// The value-returning defaults give 0 or null.
    /// </summary>
    public virtual float GetPosOut() { return 0; }
    public virtual int GetPrice() { return 0; }
    public virtual int SetHighScore(int score) { return 0; }
    public virtual string GetCoinPrice(int _id) { return null; }
    public virtual void AboutHit() { }
    public virtual void Activate(string str) { }
    public virtual void AfterAppearWithShop() { }
    public virtual void AfterDisappear() { }
    public virtual void BackBtn() { }
    public virtual void BallBtn() { }
    public virtual void BulkFacebookHit() { }
    public virtual void BulkTwitterHit() { }
    /// <summary>
    /// Tap handlers like this one and Tabbed take the VALVIVEXNotification that CGMButton.Tap
    /// sends. Its obj field is the button that was tapped.
    /// </summary>
    public virtual void BuyBtnClick(VALVIVEXNotification notif) { }
    public virtual void BuyLifeTabbed() { }
    public virtual void ChangeBuyText(string str) { }
    public virtual void ChangeBuyText(string str, float size) { }
    public virtual void ChartBoostCheck() { }
    public virtual void CheckAllBuyAble() { }
    public virtual void CheckBuyAble() { }
    public virtual void CoinBtn() { }
    public virtual void CreditBtn() { }
    public virtual void DisableShield() { }
    public virtual void DisableUI() { }
    public virtual void EnableShield() { }
    public virtual void EndgameCoinsTabbed() { }
    public virtual void EndgameNextTabbed() { }
    public virtual void EndgameRestartTabbed() { }
    public virtual void EndgameShopTabbed() { }
    public virtual void EndgameTitleTabbed() { }
    public virtual void EndgamefbTabbed() { }
    public virtual void ExitBuyLifeTabbed() { }
    public virtual void ExitSocialTabbed() { }
    public virtual void FacebookHit() { }
    /// <summary>
    /// Unity calls these message methods on every active menu, each frame or each physics step.
    /// They do nothing unless overridden.
    /// </summary>
    public virtual void FixedUpdate() { }
    /// <summary>
    /// Overloads the parameterless GetPrice, which returns an int.
    /// </summary>
    public virtual void GetPrice(string str) { }
    public virtual void GotCoins() { }
    public virtual void Hide() { }
    public virtual void HideCoinPic() { }
    public virtual void HideIngameUI() { }
    public virtual void HideUI() { }
    public virtual void HighscoreExitTabbed() { }
    public virtual void HighscoreHit() { }
    public virtual void HighscorefbTabbed() { }
    /// <summary>
    /// Row setup hooks whose signatures match the calls the shop panels make on their ShopTabItem
    /// rows.
    /// </summary>
    public virtual void InitBallDec(int _index, int _price, string _text, string _description) { }
    public virtual void InitBallObjective(int _index, string _text, string _description) { }
    public virtual void InitBuyText() { }
    public virtual void InitFreeCoins() { }
    public virtual void InitItem(int _index, int _price, string _text, string _description) { }
    public virtual void InitShieldDec(int _index, int _price, string _text, string _description) { }
    public virtual void ItemBtn() { }
    public virtual void MoregameHit() { }
    public virtual void ObjectiveHit() { }
    public virtual void OnAnyPurchases() { }
    /// <summary>
    /// Opens on the given shop tab. GetMoreCrossPopup calls this to reach the coin panel.
    /// </summary>
    public virtual void OnAppearWithShop(ShopType shop) { }
    public virtual void OnDisable() { }
    public virtual void OnEnable() { }
    public virtual void OpenShop(ShopType shop) { }
    public virtual void PauseTabbed() { }
    public virtual void PlaySound() { }
    public virtual void PlayerBtn() { }
    public virtual void RategameHit() { }
    public virtual void ReportScore() { }
    public virtual void ResetItemSlotCooldown() { }
    public virtual void ResetTimeLeft() { }
    public virtual void SetDescription(string _text) { }
    public virtual void SetIndexItem(object _index) { }
    public virtual void SetMenu(CGMMenuShop _menuShop) { }
    public virtual void SetObjectiveText() { }
    public virtual void SetPrice(int _price) { }
    public virtual void SetShopItem(int _index, int _price, string _text, string _description) { }
    public virtual void SetShopType(ShopType _shopType) { }
    public virtual void SetSwitch(bool _on) { }
    public virtual void SetText(string _text) { }
    public virtual void Setevent() { }
    public virtual void ShieldHit() { }
    public virtual void Show() { }
    public virtual void ShowExtraCoin() { }
    public virtual void ShowIngameUI() { }
    public virtual void ShowLife() { }
    public virtual void ShowUtil() { }
    public virtual void ShowWave() { }
    public virtual void SocialHit() { }
    public virtual void SoundHit() { }
    public virtual void StatisticHit() { }
    public virtual void StyleBtn() { }
    public virtual void StyleShieldBtn() { }
    public virtual void Tabbed(VALVIVEXNotification notif) { }
    public virtual void TwitterHit() { }
    public virtual void Update() { }
    public virtual void UpdateMenu() { }
    public virtual void UpdateTabItem() { }
    /// <summary>
    /// Takes a time and its maximum, for example a countdown's time left against its full length.
    /// </summary>
    public virtual void UpdateTime(float time, float maxTime) { }
    public virtual void UtilTabbed() { }
    public virtual void UtilTabbedRelease() { }
    public virtual void UtilityBtn() { }
    public virtual void ValvivexFacebookHit() { }
    public virtual void ValvivexTwitterHit() { }
    public virtual void YoutubeHit() { }
}
