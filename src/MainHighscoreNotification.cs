/*
 * Highscore screen that exists for one viewing: Awake spawns the ranking prefab, sets the
 * leaderboard button mask and hides the title start button. OnDisappear undoes these, gives touch
 * back to the main menu and destroys both objects, so the exit button fully closes it.
 */
using System;
using UnityEngine;

[Serializable]
public class MainHighscoreNotification : CGMMenu
{
    public static MainHighscoreNotification instance;
    public GameObject fbConnectBtn;
    [HideInInspector]
    public GameObject rankingGroup;

    /* ------ Methods ------ */
    public override void Awake()
    {
        instance = this;

        rankingGroup = (GameObject)GameObject.Instantiate(Resources.Load("RankingGroup"));

        LeaderBoardButtManager.instance.ActiveButtonListMask("MAIN");
        TitleMenuNotification.instance.start.SetActive(false);
    }

    public override void OnDisappear()
    {
        base.OnDisappear();
        TitleMenuNotification.instance.start.SetActive(true);
        MainMenuNotification.instance.allowTouch = true;

        Destroy(rankingGroup);

        Clip.instance.CloseCam();
        Destroy(gameObject);
    }

    public override void HighscorefbTabbed()
    {
    }

    public override void HighscoreExitTabbed()
    {
        OnDisappear();
    }

}
