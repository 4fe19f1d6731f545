/*
 * Each method builds one prefab in code: Single makes a root object holding the prefab's script,
 * then Button, Add, Text and Obj hang named children under it. The script's fields are pointed at
 * those children, and the root goes back to the Register lambda that maps the prefab's path to the
 * method. Button names are also the messages the buttons send, so renaming one changes what the
 * menu receives.
 */
using UnityEngine;

// Captions, the highscore window, the tutorial's shop, the objective clear banner and the two popups.
public static partial class Views
{
	/// <summary>
	/// Register passes 1.5 for NormalCaption and -1.5 for NormalCaption_down, so one caption sits
	/// above the origin and the other below it; key is also the object's name.
	/// </summary>
	static GameObject Caption(string key, float y)
	{
		NormalCaption caption = Single<NormalCaption>(key);
		At(caption.gameObject, 0, y, 0);
		caption.key = key;
		// Types its text, one character every second frame.
		caption.runText = true;
		caption.textDelay = 2;
		caption.dialogBox = Obj("DialogBox", caption.gameObject);
		caption.objText = Obj("Text", caption.gameObject);
		caption.textMesh = caption.objText.AddComponent<TextMesh>();
		caption.fgText = caption.objText.AddComponent<fgSpriteTextMesh>();
		return caption.gameObject;
	}

	static GameObject HighscoreInstance()
	{
		MainHighscoreNotification highscore = Single<MainHighscoreNotification>("HighscoreInstance");
		highscore.fbConnectBtn = Button("HighscorefbTabbed", highscore.gameObject).gameObject;
		Button("HighscoreExitTabbed", highscore.gameObject);
		return highscore.gameObject;
	}

	// Its buttons are the tutorial's shop steps.
	static GameObject TutorialShopNotification()
	{
		TutorialShopNotification shop = Single<TutorialShopNotification>("TutorialShopNotification");
		Button("OnTapShop", shop.gameObject);
		Button("OnBuyC4", shop.gameObject);
		Button("OnShopExit", shop.gameObject);
		return shop.gameObject;
	}

	static GameObject ObjectiveClearText()
	{
		ObjectiveClearText clear = Single<ObjectiveClearText>("ObjectiveClearText");
		GameObject g = At(clear.gameObject, 0, 6.5f, 0);
		clear.txtLevel = Text("Level", g, "");
		clear.ballMatt = Add<MeshRenderer>("Ball", g);
		clear.ball = clear.ballMatt.transform;
		clear.textMultiply = Text("Multiply", g, "");
		return g;
	}

	static GameObject GetMoreCrossPopup()
	{
		GetMoreCrossPopup popup = Single<GetMoreCrossPopup>("GetMoreCrossPopup");
		Button("GetMoreCrossShopTabbed", popup.gameObject);
		Button("GetMoreCrossCloseTabbed", popup.gameObject);
		return popup.gameObject;
	}

	static GameObject HintPopup()
	{
		HintPopup hint = Single<HintPopup>("HintPopup");
		Button("HintCloseTabbed", hint.gameObject);
		return hint.gameObject;
	}
}
