/*
 * On start, reads the player's current objective level and its three saved objective flags. Level
 * n reads keys Objective(3n-2) to Objective(3n), and each level has a fixed coin bonus. When all
 * three flags are nonzero, it raises the level, adds the bonus to the saved Coin total and shows
 * the bonus text.
 */
using UnityEngine;

[System.Serializable]
public class ObjectiveCheck : MonoBehaviour
{
	private int obj01;
	private int obj02;
	private int obj03;
	
	public GUIText coinBounsText;
	private int coinBonus;
	
	public virtual void  Start ()
	{
		// A level outside 1 to 6 matches no branch, so all three objective flags stay 0 and no
		// bonus is paid.
		int level = PlayerPrefs.GetInt("ObjectiveLevel", 1);
		if(level == 1)
		{
			obj01 = PlayerPrefs.GetInt("Objective01", 0);
			obj02 = PlayerPrefs.GetInt("Objective02", 0);
			obj03 = PlayerPrefs.GetInt("Objective03", 0);
			coinBonus = 100;
		}
		else
		{
			if(level == 2)
			{
				obj01 = PlayerPrefs.GetInt("Objective04", 0);
				obj02 = PlayerPrefs.GetInt("Objective05", 0);
				obj03 = PlayerPrefs.GetInt("Objective06", 0);
				coinBonus = 500;
			}
			else
			{
				if(level == 3)
				{
					obj01 = PlayerPrefs.GetInt("Objective07", 0);
					obj02 = PlayerPrefs.GetInt("Objective08", 0);
					obj03 = PlayerPrefs.GetInt("Objective09", 0);
					coinBonus = 1000;
				}
				else
				{
					if(level == 4)
					{
						obj01 = PlayerPrefs.GetInt("Objective10", 0);
						obj02 = PlayerPrefs.GetInt("Objective11", 0);
						obj03 = PlayerPrefs.GetInt("Objective12", 0);
						coinBonus = 1500;
					}
					else
					{
						if(level == 5)
						{
							obj01 = PlayerPrefs.GetInt("Objective13", 0);
							obj02 = PlayerPrefs.GetInt("Objective14", 0);
							obj03 = PlayerPrefs.GetInt("Objective15", 0);
							coinBonus = 2000;
						}
						else
						{
							if(level == 6)
							{
								obj01 = PlayerPrefs.GetInt("Objective16", 0);
								obj02 = PlayerPrefs.GetInt("Objective17", 0);
								obj03 = PlayerPrefs.GetInt("Objective18", 0);
								coinBonus = 2500;
							}
						}
					}
				}
			}
			
		}
		
		// Example: at level 2 with Objective04 to Objective06 all set, the level becomes 3 and
		// Coin goes from 1200 to 1700.
		if(((obj01 != 0 && obj02 != 0) && obj03 != 0))
		{
			level++;
			PlayerPrefs.SetInt("ObjectiveLevel", level);
			(this.gameObject.guiText).enabled = true;
			
			int coin = PlayerPrefs.GetInt("Coin", 0);
			coin += coinBonus;
			PlayerPrefs.SetInt("Coin", coin);
			
			// The text is appended with +=, so whatever the text already holds comes before the
			// bonus line.
			coinBounsText.text += "Coin bonus : " + coinBonus;
			
			// Saves at once so the new level and coins are kept even if the game does not shut
			// down cleanly.
			PlayerPrefs.Save();
		}
	}
	
	public virtual void  Main ()
	{
	}
}
