/*
 * Register fills Resources with a builder for each prefab path and gives Application the Main
 * level builder. Nothing is built at that point: a builder runs only when its path or level is
 * loaded, and it returns the new root. The helpers at the end are shared with the other partial
 * file; each creates one object or component and returns it, so calls can nest. Register must run
 * before any load by path, and calls after the first return at once.
 */
using System;
using UnityEngine;

// The prefabs that the scripts load by path and the first scene, as builders.
public static partial class Views
{
	static bool registered;

	public static void Register()
	{
		if (registered) return;
		registered = true;
		Resources.Register("GameControl", GameControl);
		Resources.Register("Ball", Ball);
		Resources.Register("GUIScene", GUIScene);
		for (int i = 0; i < 8; i++)
		{
			// The copy is needed because each lambda captures stage, which is a fresh variable on
			// every pass; capturing i instead would leave every builder seeing 8. For example, i =
			// 3 gives Scene/Scene00/stage_03, and the fixed 0 only suits single digits.
			string stage = "stage_0" + i;
			Resources.Register("Scene/Scene00/" + stage, () => Stage(stage));
		}
		Resources.Register("NormalCaption", () => Caption("NormalCaption", 1.5f));
		Resources.Register("NormalCaption_down", () => Caption("NormalCaption_down", -1.5f));
		Resources.Register("TutorialPointer", () => Single<TutorialPointer>("TutorialPointer").gameObject);
		Resources.Register("Finger", () => Single<Finger>("Finger").gameObject);
		Resources.Register("Tutorial", () => Single<TutorialManager>("Tutorial").gameObject);
		Resources.Register("Splash_InGame", () => Single<SplashScript>("Splash_InGame").gameObject);
		Resources.Register("RankingGroup", () => Single<LeaderBoardButtManager>("RankingGroup").gameObject);
		Resources.Register("ShopBallDec", ShopBallDec);
		Resources.Register("ShopShieldDec", () => StyleRow("ShopShieldDec").gameObject);
		Resources.Register("ShopItem", ShopItem);
		Resources.Register("ShopUpgrade", () => ShopRow("ShopUpgrade").gameObject);
		Resources.Register("ShopBall", () => ShopRow("ShopBall").gameObject);
		Resources.Register("HighscoreInstance", HighscoreInstance);
		Resources.Register("BuyCoinInstance", BuyCoinInstance);
		Resources.Register("TutorialShopNotification", TutorialShopNotification);
		Resources.Register("ObjectiveClearText", ObjectiveClearText);
		Resources.Register("GetMoreCrossPopup", GetMoreCrossPopup);
		Resources.Register("HintPopup", HintPopup);
		// Each enemy kind with the points and coins of its kill.
		foreach ((string enemy, int point, int coin) in new[] { ("EnemyZombie", 50, 10), ("EnemySpitter", 80, 15), ("EnemyArmorZombie", 100, 20),
			("EnemyBomb", 80, 15), ("EnemyInvincible", 150, 30), ("EnemyRegenerator", 120, 25), ("EnemyBoss_01", 1000, 200), ("EnemyBoss_02", 2000, 400) })
			Resources.Register(enemy, () => Enemy(enemy, point, coin));
		// Unlike the prefabs, the Main builder returns nothing; it creates its objects straight
		// into the scene.
		Application.RegisterLevel("Main", MainScene);
	}

	// The first scene: the game manager, what it reaches before GameControl exists, and the objective check.
	static void MainScene()
	{
		Single<InstantiateScene>("GameManager");
		LoadScreen load = Single<LoadScreen>("LoadScreen");
		// Loading and Fade are bare children, switched off at once so they stay hidden until
		// something activates them.
		load.loading = Obj("Loading", load.gameObject);
		load.loading.SetActive(false);
		load.fade = Obj("Fade", load.gameObject);
		load.fade.SetActive(false);
		DailyGiftManager gift = Single<DailyGiftManager>("DailyGiftManager");
		gift.popup = Obj("Popup", gift.gameObject);
		// The HideUI button lives under the popup, so deactivating the popup hides the button too.
		Button("HideUI", gift.popup);
		gift.popup.SetActive(false);
		// The launch-time objective tier check; its text shows only with a bonus.
		ObjectiveCheck check = Single<ObjectiveCheck>("ObjectiveCheck");
		check.coinBounsText = check.gameObject.AddComponent<GUIText>();
		check.coinBounsText.enabled = false;
	}

	/// <summary>
	/// A null parent leaves the object at the root.
	/// </summary>
	static GameObject Obj(string name, GameObject parent)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static T Single<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	static TextMesh Text(string name, GameObject parent, string text)
	{
		TextMesh mesh = Add<TextMesh>(name, parent);
		mesh.text = text;
		return mesh;
	}

	// A button reports its message to the nearest menu above it (CGMButton.Awake).
	static CGMMenuItem Button(string message, GameObject parent, string name = null)
	{
		// The object takes the message as its name unless a name is given, so Button("HideUI",
		// popup) makes a child HideUI that sends HideUI; both sprites are that child's own
		// children.
		CGMMenuItem item = Add<CGMMenuItem>(name ?? message, parent);
		item.message = message;
		item.normalSprite = Add<CGMSprite>("normal", item.gameObject);
		item.selectedSprite = Add<CGMSprite>("selected", item.gameObject);
		return item;
	}

	static GameObject At(GameObject g, float x, float y, float z)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}
}
