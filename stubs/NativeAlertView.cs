// Stand-in for the native alert dialog plug-in: logs the alert and keeps it open until the host answers a button.
using UnityEngine;

public class NativeAlertView
{
	public static NativeAlertView current;
	public string title;
	public string message;
	public string[] buttons;
	public string[] toGameObjects;
	public string[] methods;

	public static void ShowAlert(string title, string message, int count, string[] buttonTexts, string[] toGameObjects, string[] methods)
	{
		Debug.Log("[alert] " + title + ": " + message + " [" + string.Join(", ", buttonTexts) + "]");
		current = new NativeAlertView { title = title, message = message, buttons = buttonTexts, toGameObjects = toGameObjects, methods = methods };
	}

	// button: 0-based, the index into the arrays given to ShowAlert.
	public static void Answer(int button)
	{
		NativeAlertView alert = current;
		if (alert == null) { Debug.LogWarning("[alert] none open"); return; }
		current = null;
		GameObject target = GameObject.Find(alert.toGameObjects[button]);
		if (target != null) target.SendMessage(alert.methods[button]);
		else Debug.LogWarning("[alert] no object " + alert.toGameObjects[button]);
	}
}
