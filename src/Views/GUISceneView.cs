/*
 * Builds the menu hierarchy in code under a "GUIScene" root: one shared window, the title with its
 * mode selection and the shop, the main menu with its buttons and coin badges, the objective,
 * social, statistic and credit screens, then the in-game bar with its pause, end and buy-life
 * screens, and the item slots. Each part is created with Add or Obj and then handed to the menus
 * that use it through their fields, so menus reach one another through these references. The first
 * string given to Button is the message its tap sends, as the window close and mode back buttons
 * show.
 */
using UnityEngine;

// The screens: title, main menu and its windows, the in-game bar and its pause, end and buy-life screens.
public static partial class Views
{
	static GameObject GUIScene()
	{
		GameObject root = new GameObject("GUIScene");
		// One window, given to the objective and statistic screens and to every shop panel.
		UI_window window = Add<UI_window>("UI_window", root);
		window.title = Text("WindowTitle", window.gameObject, "");
		window.closeButton = Button("OnDisappear", window.gameObject, "WindowClose");

		TitleMenuNotification title = Add<TitleMenuNotification>("TitleMenuNotification", root);
		CGMMenuItem start = Button("StartTabbed", title.gameObject);
		title.start = start.gameObject;
		// Mode selection is a child of the title, so hiding the title object also hides it.
		GameObject select = Obj("SelectModeNotification", title.gameObject);
		Button("NormalTabbed", select);
		Button("HardTabbed", select);
		Button("HellTabbed", select);
		Button("OnDisappear", select, "SelectModeBack");
		// The component is added only after its buttons exist, so when its Awake deactivates the
		// subtree the buttons are hidden too.
		select.AddComponent<SelectModeNotification>();
		// The shop is built under the title object and receives the start button.
		Shop(title.gameObject, window, start);

		// The main menu sits in a MainMenu holder that is moved 1.66 units to the left.
		MainMenuNotification main = Add<MainMenuNotification>("MainMenuNotification", At(Obj("MainMenu", root), -1.66f, 0, 0));
		GameObject m = main.gameObject;
		foreach (string hit in new[] { "ObjectiveHit", "SocialHit", "StatisticHit", "HighscoreHit", "CreditBtn", "AboutHit", "YoutubeHit", "MoregameHit" })
			Button(hit, m);
		main.soundCGMMenu = Button("SoundHit", m);
		main.twitterCoins = Badge("TwitterCoins", Button("TwitterHit", m));
		main.facebookCoins = Badge("FacebookCoins", Button("FacebookHit", m));
		main.rateGameCoins = Badge("RateGameCoins", Button("RategameHit", m));
		main.multiply = Obj("Multiply", m);
		main.bgMultiply = main.multiply.AddComponent<BGMultiply>();

		ObjectiveNotification objective = Add<ObjectiveNotification>("ObjectiveNotification", root);
		// The objective and social screens, like the shop, start 10 units above their parent.
		At(objective.gameObject, 0, 10, 0);
		objective.window = window;
		main.objectiveNotification = objective;

		SocialNotification social = Add<SocialNotification>("SocialNotification", root);
		GameObject s = At(social.gameObject, 0, 10, 0);
		social.valvivexTWCoins = Badge("ValvivexTWCoins", Button("ValvivexTwitterHit", s));
		social.valvivexFBCoins = Badge("ValvivexFBCoins", Button("ValvivexFacebookHit", s));
		social.bulkTWCoins = Badge("BulkTWCoins", Button("BulkTwitterHit", s));
		social.bulkFBCoins = Badge("BulkFBCoins", Button("BulkFacebookHit", s));
		Button("ExitSocialTabbed", s);
		// The social screen starts inactive, and so does the statistic screen below.
		s.SetActive(false);
		main.socialNotification = social;

		StatisticNotification statistic = Add<StatisticNotification>("StatisticNotification", root);
		statistic.window = window;
		statistic.gameObject.SetActive(false);
		main.statisticNotification = statistic;

		CreditMenuNotification credit = Add<CreditMenuNotification>("CreditMenuNotification", root);
		Button("OnDisappear", credit.gameObject, "CreditClose");

		// The in-game bar and its pause, end and buy-life screens are built by IngameMenu, after
		// the menus.
		IngameMenu(root);
		// The ranking list the end screen and the shop reach before any was opened.
		Add<LeaderBoardButtManager>("RankingGroup", root);
		ItemSlotNotification slot = Add<ItemSlotNotification>("ItemSlotNotification", root);
		slot.slots = new CGMMenuItem[5];
		slot.itemCount = new TextMesh[5];
		for (int i = 0; i < slot.slots.Length; i++)
		{
			// Slot objects are named from each ITEM value, and each slot gets a collider and a
			// count text.
			slot.slots[i] = Button(null, slot.gameObject, "Slot" + (ITEM)i);
			slot.slots[i].gameObject.AddComponent<Collider>();
			slot.itemCount[i] = Text("Count", slot.slots[i].gameObject, "");
		}
		return root;
	}

	// A "+200 coins" badge on a social button, hidden once that link has paid.
	static GameObject Badge(string name, CGMMenuItem button)
	{
		return Text(name, button.gameObject, "+200").gameObject;
	}

	static void IngameMenu(GameObject root)
	{
		IngameMenuNotification ingame = Add<IngameMenuNotification>("IngameMenu", root);
		GameObject g = ingame.gameObject;
		ingame.audioSource = g.AddComponent<AudioSource>();
		// The pause button and the coin, score, life and wave readouts share MenuGroup, 3 units
		// up, so they move and hide together.
		ingame.menuGroup = At(Obj("MenuGroup", g), 0, 3, 0);
		ingame.pauseBT = Button("PauseTabbed", ingame.menuGroup);
		ingame.coinCGM = Add<CGMSprite>("Coin", ingame.menuGroup);
		ingame.coinTextMesh = Text("CoinText", ingame.coinCGM.gameObject, "");
		ingame.scoreCGM = Add<CGMSprite>("Score", ingame.menuGroup);
		ingame.scoreTextMesh = Text("ScoreText", ingame.scoreCGM.gameObject, "");
		ingame.lifeCGM = Add<CGMSprite>("Life", ingame.menuGroup);
		ingame.lifeTextMesh = Text("LifeText", ingame.lifeCGM.gameObject, "");
		ingame.waveCGM = Add<CGMSprite>("Wave", ingame.menuGroup);
		ingame.waveTextMesh = Text("WaveText", ingame.waveCGM.gameObject, "");

		// The util button sits in its own holder 3 units down; its transform also serves as
		// shieldBtnTran.
		ingame.utilBT = Button("UtilTabbed", At(Obj("Util", g), 0, -3, 0));
		ingame.utilBT.gameObject.AddComponent<Collider>();
		ingame.shieldBtnTran = ingame.utilBT.transform;
		ingame.utilCountdownText = Text("UtilCountdown", ingame.utilBT.gameObject, "");
		ingame.shieldCGM = Add<CGMSprite>("Shield", g);
		// At returns the object it moved, and that object becomes ingame.shield.
		ingame.shield = At(ingame.shieldCGM.gameObject, -1.5f, -4.5f, 0);
		ingame.skipButton = Button("SkipTabbed", g).gameObject;

		PauseNotification pause = Add<PauseNotification>("PauseNotification", root);
		Text("PauseTitle", pause.gameObject, "PAUSED");
		Button("ResumeTabbed", pause.gameObject);
		// The in-game bar reaches the pause, end and buy-life screens through these fields.
		ingame.pauseNotification = pause;

		EndgameNotification end = Add<EndgameNotification>("EndgameNotification", root);
		GameObject e = end.gameObject;
		end.win = Text("Win", e, "WAVE CLEARED").gameObject;
		end.lose = Text("Lose", e, "GAME OVER").gameObject;
		end.firework01 = Obj("Firework01", e);
		end.firework02 = Obj("Firework02", e);
		end.btnMenu = Button("EndgameTitleTabbed", e);
		// The next button gets its own object name and a collider.
		end.btnNext = Button("EndgameNextTabbed", e, "CGM_pause_next");
		end.btnNext.gameObject.AddComponent<Collider>();
		end.btnRestart = Button("EndgameRestartTabbed", e);
		// The buyable count text is placed on the end screen's shop button.
		end.fg_buyableCount = Add<fgSpriteTextMesh>("BuyableCount", Button("EndgameShopTabbed", e).gameObject);
		Button("EndgameCoinsTabbed", e);
		ingame.endgameNotification = end;

		BuyLifeNotification life = Add<BuyLifeNotification>("BuyLifeNotification", root);
		GameObject l = life.gameObject;
		life.priceText = Add<fgSpriteTextMesh>("Price", l);
		life.buyLifeButton = Button("BuyLifeTabbed", l);
		life.buyBtnText = Add<fgSpriteTextMesh>("Label", life.buyLifeButton.gameObject);
		Button("ExitBuyLifeTabbed", l);
		// Only the gauge's transform is kept.
		life.gauge = Obj("Gauge", l).transform;
		ingame.buylifeNotification = life;
	}
}
