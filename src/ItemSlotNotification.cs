using UnityEngine;

// The in-game item bar: slot buttons and counts indexed by ITEM.
public class ItemSlotNotification : CGMMenu
{
	public static ItemSlotNotification instance;
	public CGMMenuItem[] slots;
	public TextMesh[] itemCount;

	public override void Awake() { instance = this; }

	public override void OnAppear()
	{
		base.OnAppear();
		UpdateitemCount();
	}

	public override void HideUI() { base.OnDisappear(); }

	public virtual void UpdateitemCount()
	{
		for (int i = 0; i < itemCount.Length; i++)
			itemCount[i].text = "" + UserData.Instance().GetItem((ITEM)i);
	}

	// Ends the slot's cooldown: the button can be tapped again.
	public virtual void ForceActivateButton(ITEM item)
	{
		slots[(int)item].collider.enabled = true;
	}
}
