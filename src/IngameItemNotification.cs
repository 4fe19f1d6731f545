/*
 * A menu subclass whose Awake, Start, Update, Show and Hide are empty and do not call the base
 * methods.
 */
using UnityEngine;

[System.Serializable]
public class IngameItemNotification : CGMMenu {
	
	static public IngameItemNotification instance;
	public bool showItem;

	public override void Awake () 
	{
	}
	
	public override void Start () 
	{
	
	}
	
	public override void Update () 
	{
	}
	
	public override void Show()
	{
	}
	
	public override void Hide()
	{
	}
}
