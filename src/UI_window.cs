using UnityEngine;

public class UI_window : MonoBehaviour
{
    public static UI_window instance;
    public TextMesh title;
    // Its message is "OnDisappear": SetMenu points it at the menu shown in this window.
    public CGMButton closeButton;
    public CGMMenu menu;

    public virtual void Awake()
    {
        instance = this;
    }

    public virtual void SetText(string text)
    {
        title.text = text;
    }

    public virtual void SetMenu(CGMMenu menu)
    {
        this.menu = menu;
        closeButton.menu = menu;
    }

    public virtual void OnAppear()
    {
        gameObject.SetActiveRecursively(true);
    }

    public virtual void OnDisappear()
    {
        gameObject.SetActiveRecursively(false);
    }
}
