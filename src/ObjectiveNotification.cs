/*
 * Objectives popup for the main menu. OnAppear activates the panel and window, sets the title and
 * tweens down to y 0 with an overshoot. OnDisappear tweens up to y 10, and when that ends iTween
 * calls HideUI, which deactivates everything. Main menu touch comes back as soon as the close
 * starts, not when the tween ends.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class ObjectiveNotification : CGMMenu
{
    public UI_window window;
    public TextMesh[] textObjectText;
    public TextMesh[] textObjectiveProcess;
    public ObjectiveShow objectiveGroup;

    /* ------ Methods ------ */
    public override void OnAppear()
    {
        base.OnAppear();

        gameObject.SetActiveRecursively(true);
        window.gameObject.SetActiveRecursively(true);
        window.SetText("OBJECTIVES");
        window.SetMenu(this);
        SetObjectiveText();

        iTween.MoveTo(gameObject, new Hashtable { { "y", 0f }, { "time", 0.5f }, { "easetype", "EaseOutBack" } });
        window.OnAppear();
    }

    public override void OnDisappear()
    {
        window.OnDisappear();
        MainMenuNotification.instance.allowTouch = true;
        // "oncomplete" names HideUI, which iTween calls by message on this object after the 0.5 s
        // move.
        iTween.MoveTo(gameObject, new Hashtable { { "y", 10f }, { "time", 0.5f }, { "easetype", "EaseInBack" }, { "oncomplete", "HideUI" } });
    }

    public override void HideUI()
    {
        isAppear = false;
        gameObject.SetActiveRecursively(false);
        window.gameObject.SetActiveRecursively(false);
    }

    public override void SetObjectiveText()
    {
    }
    

}
