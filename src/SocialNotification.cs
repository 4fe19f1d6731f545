/*
 * Shows the social-links panel. Each of its four buttons opens a web page and, on the first press
 * only, grants 200 coins through UserData.BuyCoins and hides that button's coin badge. The clicked
 * flags live in UserData, so OnAppear loads them with LoadClickedData before ShowExtraCoin hides
 * the badges already claimed. Closing restores touch on the main menu, and the panel is
 * deactivated only after the slide-out tween completes.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SocialNotification : CGMMenu
	
{
	[NonSerialized]
	public static SocialNotification instance;
	public GameObject valvivexFBCoins;
	public GameObject valvivexTWCoins;
	public GameObject bulkFBCoins;
	public GameObject bulkTWCoins;
	protected string productCode;
	
	public SocialNotification()
	{
		// This product code is inserted into the redirect links opened by the two valvivex
		// buttons.
		productCode = "undeadsoccer";
	}
	
	public override void  Awake()
	{
		instance = this;
	}
	
	public override void  OnAppear()
	{
		base.OnAppear();
		UserData.Instance().LoadClickedData();
		gameObject.SetActive(true);
		ShowExtraCoin();
		iTween.MoveTo(gameObject, new Hash { { "y", -0.45f }, { "time", 0.50f }, { "easetype", "EaseOutBack" } });
	}
	
	public override void  OnDisappear()
	{
		// Main menu input is re-enabled as the slide starts, before AfterDisappear deactivates
		// this panel.
		MainMenuNotification.instance.allowTouch = true;
		iTween.MoveTo(gameObject, new Hash { { "y", 10 }, { "time", 0.50f }, { "easetype", "EaseInBack" }, { "oncomplete", "AfterDisappear" } });
	}
	
	public override void  AfterDisappear()
	{
		gameObject.SetActive(false);
	}

	public override void ExitSocialTabbed()
	{
		PlaySound();
		OnDisappear();
	}
	public override void PlaySound()
	{
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
	}
	public override void ValvivexTwitterHit()
	{
		// Each hit handler does nothing while allowTouch is false.
		if (allowTouch)
		{
			// The flag is set before the coins are added, and the page opens even when the reward
			// was already claimed.
			if (!UserData.Instance().GetTwitterClicked())
			{
				UserData.Instance().SetTwitterClicked(true);
				UserData.Instance().BuyCoins(200);
				valvivexTWCoins.SetActive(false);
			}
			PlaySound();
			Application.OpenURL(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://www.studio.example/redirect.php?product=", productCode), "&to=twitter"));
		}
	}
	
	public override void  ValvivexFacebookHit()
	{
		if (allowTouch)
		{
			if (!UserData.Instance().GetFacebookClicked())
			{
				UserData.Instance().SetFacebookClicked(true);
				UserData.Instance().BuyCoins(200);
				valvivexFBCoins.SetActive(false);
			}
			PlaySound();
			Application.OpenURL(RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://www.studio.example/redirect.php?product=", productCode), "&to=facebook"));
		}
	}
	
	public override void  BulkTwitterHit()
	{
		if (allowTouch)
		{
			if (!UserData.Instance().GetBulkTwitterClicked())
			{
				UserData.Instance().SetBulkTwitterClicked(true);
				UserData.Instance().BuyCoins(200);
				bulkTWCoins.SetActive(false);
				Debug.Log("1");
			}
			Debug.Log("2");
			PlaySound();
			Application.OpenURL("https://twitter.com/samplepublisher");
		}
	}
	
	public override void  BulkFacebookHit()
	{
		if (allowTouch)
		{
			if (!UserData.Instance().GetBulkFacebookClicked())
			{
				UserData.Instance().SetBulkFacebookClicked(true);
				UserData.Instance().BuyCoins(200);
				bulkFBCoins.SetActive(false);
			}
			PlaySound();
			Application.OpenURL("https://www.facebook.com/samplepublisher");
		}
	}
	
	public override void  ShowExtraCoin()
	{
		if (UserData.Instance().GetFacebookClicked())
		{
			valvivexFBCoins.SetActive(false);
		}
		if (UserData.Instance().GetTwitterClicked())
		{
			valvivexTWCoins.SetActive(false);
		}
		if (UserData.Instance().GetBulkFacebookClicked())
		{
			bulkFBCoins.SetActive(false);
		}
		if (UserData.Instance().GetBulkTwitterClicked())
		{
			bulkTWCoins.SetActive(false);
		}
	}
	
	/// <summary>
	/// Hides all four badges regardless of the stored flags.
	/// </summary>
	public override void  InitFreeCoins()
	{
		bulkTWCoins.SetActive(false);
		bulkFBCoins.SetActive(false);
		valvivexTWCoins.SetActive(false);
		valvivexFBCoins.SetActive(false);
	}
}
