// A shop panel: shown and hidden by ShopNotification.
public class ConsumeableMenuNotification : CGMMenuShop { }
