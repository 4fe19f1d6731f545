using UnityEngine;

public class CGMButton : MonoBehaviour
{
    public string message;
    public CGMMenu menu;

    // Unless a menu is set, reports to the nearest menu above it and joins that menu's buttons.
    public virtual void Awake()
    {
        for (Transform t = transform; menu == null && t != null; t = t.parent)
            menu = (CGMMenu)t.GetComponent(typeof(CGMMenu));
        if (menu == null) return;
        System.Array.Resize(ref menu.button, menu.button.Length + 1);
        menu.button[menu.button.Length - 1] = this;
    }

    // The host's touch on this button.
    public virtual void Tap()
    {
        if (collider != null && !collider.enabled) return;
        VALVIVEXNotification notif = new VALVIVEXNotification();
        notif.obj = this;
        menu.gameObject.SendMessage(message, notif);
    }
}

public class CGMMenuItem : CGMButton
{
    public CGMSprite normalSprite;
    public CGMSprite selectedSprite;
}
