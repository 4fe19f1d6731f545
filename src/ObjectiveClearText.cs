/*
 * Shows a banner for a cleared objective level: a line flash, the level number and a score
 * multiplier, and optionally an unlocked ball, which it also equips. The banner tweens down to y 0
 * over 2 seconds, waits 2 seconds, tweens up to y 6.5 and then destroys itself, with each step
 * started from the previous step's oncomplete callback.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ObjectiveClearText : MonoBehaviour
{
	public TextMesh txtLevel;
	public Renderer ballMatt;
	public Transform ball;
	public TextMesh textMultiply;
	
	protected GameObject tempBg;
	
	public virtual void  Init (int _id, int _unlockId)
	{
		Object.Instantiate(Resources.Load("LineFlash"));
		// Shows _id + 1, so an _id of 0 shows level 1.
		ChangeLevel(_id + 1);
		// The unlock id is offset by 100 to pick the material, and the material is loaded by name.
		// For example, 105 loads "Materials/ball_lv_005", because {0:000} pads the number to three
		// digits.
		ChangeBallMatt(_unlockId-100);
		SetMultiplierText(_id);
		MoveIn();
		
		UserData.Instance().EquipBall(_unlockId);
	}
	
	public virtual void  Init (int _id)
	{
		Object.Instantiate(Resources.Load("LineFlash"));
		ChangeLevel(_id + 1);
		SetMultiplierText(_id);
		MoveIn();
	}
	
	public virtual void  MoveIn ()
	{
		iTween.MoveTo(this.gameObject, (new Hashtable { {"y",0}, {"time",2}, {"oncomplete","OnMoveInComplete"} }));
	}
	
	public virtual void  OnMoveInComplete ()
	{
		this.StartCoroutine_Auto(MoveOut(2));
	}
	
	public virtual IEnumerator MoveOut (float _time)
	{
		yield return new WaitForSeconds(_time);
		Destroy(tempBg);
		iTween.MoveTo(this.gameObject, (new Hashtable { {"y",6.5f}, {"time",2}, {"oncomplete","OnMoveOutComplete"} }));
	}
	
	public virtual void  OnMoveOutComplete ()
	{
		Destroy(this.gameObject);
	}
	
	public virtual void  ChangeBallMatt (int _id)
	{
		ballMatt.material = (Material)Resources.Load(string.Format("Materials/ball_lv_{0:000}", _id));
	}
	
	public virtual void  ChangeLevel (int _id)
	{
		txtLevel.text = string.Empty + _id;
	}
	
	public virtual void  SetMultiplierText (int _id)
	{
		if((textMultiply != null))
			textMultiply.text = "SCORE X " + (10 * (1f+Control.scoreMultiplier*_id));
	}
	
	public virtual void  Main ()
	{
	}
}
