/// <summary>
/// Base for the shop panels. The hooks for building lists and for store purchase callbacks are
/// empty defaults here.
/// </summary>
public class CGMMenuShop : CGMMenu
{
    /// <summary>
    /// The panels override this three-argument form. A subclass that overrides only the
    /// two-argument form still receives the tap, with the price dropped.
    /// </summary>
    public virtual void ReceiveButton(int indexItem, ShopTabItem item, int price) { ReceiveButton(indexItem, item); }
    public virtual void ReceiveButton(int indexItem, ShopTabItem item) { }
    public virtual void AddAllItem() { }
    public virtual void AddCoins(int _indexItem) { }
    public virtual void AddItem(int _index, int _price, string _text, string _description) { }
    public virtual void AddItem(int _index, string _text, string _description) { }
    public virtual void AddItemObjective(int _index, string _text, string _description) { }
    public virtual void AddTemp() { }
    public virtual void CallPrime31Manager() { }
    public virtual void ChangeImageItem(int indexItem, string state) { }
    public virtual void ChangeTextItem(int indexItem, string state) { }
    /// <summary>
    /// The panels call this and then AddAllItem to rebuild their rows after a purchase.
    /// </summary>
    public virtual void DeleteAllItem() { }
    public virtual void FreeCoinsBtn() { }
    public virtual void InitStyle() { }
    public virtual void OnPurchaseCanceled(string error) { }
    public virtual void OnPurchaseFailed(string error) { }
    public virtual void OnPurchaseSuccess(int itemIndex) { }
    public virtual void OnQueryFailed(string error) { }
    public virtual void OnRestorePurchaseFailed(string error) { }
    public virtual void OnRestorePurchaseSuccess() { }
    public virtual void RestorePurchasedBtn() { }
    public virtual void UpdateCrossCount() { }
}
