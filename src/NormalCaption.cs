/*
 * Shows a caption that slides in from one side of the screen, types its text one character at a
 * time and then slides back out and destroys itself. Awake puts the object at its start edge, and
 * Start slides it to the destination. Update drives the typing through the string state: "STAY"
 * while typing, "FINISHTEXT" once the last character is shown, and "MOVEOUT" after a tap. The Init
 * methods set the text and how the caption ends: by a tap, after a timer, or by an outside MoveOut
 * call. On exit, TutorialManager is notified unless noEvent is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NormalCaption : MonoBehaviour
{
	public GameObject objText;
	public TextMesh textMesh;
	public fgSpriteTextMesh fgText;
	public GameObject dialogBox;
	public bool useFg = true;
	
	public ActionMode action = ActionMode.TIME;
	public float leftPos = -5;
	public float rightPos = 5;
	public float upPos = 5;
	public float downPos = -5;
	public float destination;
	public string text = "test test test";
	protected string textTemp;
	public float textDelay = 10;
	public string state = "START";
	public Move move = Move.LEFT;
	public float moveTime = 2;
	protected bool autoNextState = false;
	public bool showDialogBox = true;
	public bool runText;
	public string key;
	
	/// <summary>
	/// i is how many characters are currently shown, and c counts Update frames since the last
	/// character was added.
	/// </summary>
	protected int i;
	protected int c;
	
	protected bool noEvent = false;
	
	public virtual void  Awake ()
	{
		i = 0;
		c = 0;
		if(showDialogBox == false)
			dialogBox.SetActiveRecursively(false);
		// The local copy shadows the field; every branch below places the object on the edge it
		// will slide in from.
		Move move = this.move;
		
		if(move == Move.LEFT)
		{
			Vector3 position = this.gameObject.transform.position;
			position.x = this.leftPos;
			this.gameObject.transform.position = position;
		}
		else
		{
			if(move == Move.RIGHT)
			{
				Vector3 position = this.gameObject.transform.position;
				position.x = this.rightPos;
				this.gameObject.transform.position = position;
			}
			else
			{
				if(move == Move.DOWN)
				{
					Vector3 position = this.gameObject.transform.position;
					position.y = this.downPos;
					this.gameObject.transform.position = position;
				}
				else
				{
					if(move == Move.UP)
					{
						Vector3 position = this.gameObject.transform.position;
						position.y = this.upPos;
						this.gameObject.transform.position = position;
					}
					else
					{
						if(move == Move.NONE)
						{
							Vector3 position = this.gameObject.transform.position;
							// With NONE there is no slide, so the object is placed straight on
							// destination, and on the y axis.
							position.y = this.destination;
							this.gameObject.transform.position = position;
						}
					}
				}
			}
			
		}
	}
	
	public virtual void  Start ()
	{
		// Writes 1 under key each time a caption starts, before any text is shown.
		PlayerPrefs.SetInt(this.key, 1);
		this.MoveIn();
	}
	
	public virtual void  Update ()
	{
		// A tap only dismisses the caption after the whole text has been typed ("FINISHTEXT"), and
		// only in TOUCH mode; the state then leaves "FINISHTEXT", so a tap during the slide-out does nothing.
		if((action == ActionMode.TOUCH && Input.touches.Length > 0) && (Input.touches[0]).phase == TouchPhase.Ended && this.state == "FINISHTEXT")
		{
			this.state = "MOVEOUT";
			this.MoveOut();
		}
		// Typing advances only while the state is "STAY", so it stops once ShowText sets
		// "FINISHTEXT" or a tap sets "MOVEOUT".
		if(this.state == "STAY")
			this.ShowText();
	}
	
	public virtual void  ShowText ()
	{
		// The delay is counted in frames, not seconds. With textDelay 10 and text "abc", "a"
		// appears on frame 10 and "abc" on frame 30; on frame 40, i becomes 4, which is past the
		// length, so the state turns to "FINISHTEXT".
		if(runText == true)
		{
			c++;
			
			if(c >= this.textDelay)
			{
				c = 0;
				i++;
				if(i <= this.text.Length)
				{
					this.textTemp = this.text.Substring(0, i);
					if(this.useFg)
						fgText.Text = this.textTemp;
					else
						this.textMesh.text = this.textTemp;
				}
				else
				{
					this.state = "FINISHTEXT";
				}			
			}	
		}
		else
		{
			// Without runText the whole text is written on every frame, and the state is not
			// changed here.
			if(this.useFg)
				fgText.Text = this.text;
			else
				this.textMesh.text = this.text;
		}			
	}
	
	public virtual void  MoveIn ()
	{
		// The state is set before the tween starts, so typing begins while the caption is still
		// sliding in; with NONE no tween runs at all.
		this.state = "STAY";
		Move move = this.move;
		
		if(move == Move.LEFT || move == Move.RIGHT)
		{
			// ignoretimescale keeps the slide moving while the game's time scale is 0.
			// MoveInCompleted is an empty virtual hook that iTween calls when the slide ends.
			iTween.MoveTo(this.gameObject, (new Hashtable { {"x",this.destination}, {"time",this.moveTime}, {"oncomplete","MoveInCompleted"}, {"ignoretimescale",true} }));
		}
		else
		{
			if(move == Move.DOWN || move == Move.UP)
			{
				iTween.MoveTo(this.gameObject, (new Hashtable { {"y",this.destination}, {"time",this.moveTime}, {"oncomplete","MoveInCompleted"}, {"ignoretimescale",true} }));
			}
		}
	}
	
	public virtual void  MoveInCompleted ()
	{
	}
	
	public virtual void  MoveOut ()
	{
		// The caption-end event fires when the slide-out starts, not when the object is destroyed.
		TriggOnCaptionEnd();
			
		Move move = this.move;
		
		if(move == Move.LEFT)
		{
			iTween.MoveTo(this.gameObject, (new Hashtable { {"x",this.leftPos}, {"time",this.moveTime}, {"oncomplete","Delete"}, {"ignoretimescale",true} }));	
		}
		else
		{
			if(move == Move.RIGHT)
			{
				iTween.MoveTo(this.gameObject, (new Hashtable { {"x",this.rightPos}, {"time",this.moveTime}, {"oncomplete","Delete"}, {"ignoretimescale",true} }));
			}
			else
			{
				if(move == Move.DOWN)
				{
					iTween.MoveTo(this.gameObject, (new Hashtable { {"y",this.downPos}, {"time",this.moveTime}, {"oncomplete","Delete"}, {"ignoretimescale",true} }));
				}
				else
				{
					if(move == Move.UP)
					{
						iTween.MoveTo(this.gameObject, (new Hashtable { {"y",this.upPos}, {"time",this.moveTime}, {"oncomplete","Delete"}, {"ignoretimescale",true} }));
					}
					else
					{
						if(move == Move.NONE)
						{
							// NONE has no slide-out, so the object is destroyed at once.
							this.Delete();
						}
					}
				}
			}
			
		}
	}
	
	public virtual void  Delete ()
	{
		Destroy(this.gameObject);
	}
	
	public virtual IEnumerator InitTime (string _text, bool _autoNext, float time)
	{
		action = ActionMode.TIME;
		autoNextState = _autoNext;
		this.Init(_text);
		// WaitForSeconds uses scaled time, unlike the tweens. MoveOut runs after the wait no
		// matter how far the typing has got.
		yield return new WaitForSeconds(time);
		this.MoveOut();
	}
	
	public virtual void  InitEvent (string _text)
	{
		this.action = ActionMode.EVENT;
		this.autoNextState = false;
		// Sets EVENT mode and turns the end event off, so this caption only leaves through an
		// outside call to MoveOut.
		this.noEvent = true;
		this.Init(_text);
	}
	
	public virtual void  Init (string _text)
	{
		this.text = _text;
	}
	
	public virtual void  Init (string _text, bool _autoNext)
	{
		this.Init(_text);
		this.autoNextState = _autoNext;
	}
	
	public virtual void  InitNoEvent (string _text)
	{
		this.Init(_text);
		this.noEvent = true;
	}
	
	public virtual void  InitNoEvent (string _text, float time)
	{
		// StartCoroutine runs InitTime up to its first yield at once, so the text is already set.
		// noEvent is then set before the delayed MoveOut checks it, so the end event stays
		// suppressed.
		this.StartCoroutine_Auto(this.InitTime(_text, false, time));
		this.noEvent = true;
	}

	public virtual void  OnDestroy ()
	{
	}
	
	public virtual void  TriggOnCaptionEnd ()
	{
		// The event is raised only when a TutorialManager instance exists and noEvent is false;
		// autoNextState is passed on to it.
		if((!(TutorialManager.instance == null)) && !this.noEvent)
			StartCoroutine_Auto(TutorialManager.instance.OnCaptionEnd(this.autoNextState));
	}
	
	public virtual void  Main ()
	{
	}
}
