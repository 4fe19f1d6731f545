using UnityEngine;

// The lose screen's hint: while it is up the end screen's buttons wait; a tap closes it.
public class HintPopup : CGMMenu
{
	public override void Awake()
	{
		Control.hintShow = true;
	}

	public virtual void HintCloseTabbed()
	{
		Destroy(gameObject);
	}

	public virtual void OnDestroy()
	{
		Control.hintShow = false;
	}
}
