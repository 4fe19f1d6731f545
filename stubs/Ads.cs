// Stand-in for the ad network plug-ins: logs and records each ad shown.
using System.Collections.Generic;
using UnityEngine;

public static class AdService
{
	public static List<string> shown = new List<string>();

	public static void Show(string what)
	{
		Debug.Log("[ads] " + what);
		shown.Add(what);
	}
}
