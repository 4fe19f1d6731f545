using UnityEngine;

// A shop panel built as the ball style panel (BuyDecorateballNotification) is: its rows come from a row
// view on open, a tap on a row reaches ReceiveButton, and on close the data is saved and the rows removed.
public class ShopListNotification : CGMMenuShop
{
	public UI_window window;
	public ShopTabItem[] shopItem;
	protected string title;

	protected float xPos = 0.05f;
	protected float yStart = 2f;
	protected float ySize = 1f;
	protected int i = 0;

	protected GameObject temp;

	public override void OnAppear()
	{
		gameObject.SetActiveRecursively(true);
		window.gameObject.SetActiveRecursively(true);
		AddAllItem();
		window.SetText(title);
	}

	public override void OnDisappear()
	{
		UserData.Instance().Save();
		window.gameObject.SetActiveRecursively(false);
		base.OnDisappear();
		DeleteAllItem();
	}

	public override void AddTemp()
	{
		temp = new GameObject("Temp");
		temp.transform.parent = transform;
	}

	public override void DeleteAllItem()
	{
		i = 0;
		if (temp) Object.Destroy(temp);
	}

	// A row from the row view at path, placed below the last one.
	public virtual ShopTabItem AddRow(string path)
	{
		GameObject temObj = (GameObject)Object.Instantiate(Resources.Load(path), new Vector3(xPos, yStart + (transform.localPosition.y - (ySize * i)), 0), Quaternion.identity);
		temObj.transform.parent = temp.transform;
		ShopTabItem tem = (ShopTabItem)temObj.GetComponent(typeof(ShopTabItem));
		shopItem[i] = tem;
		tem.SetMenu(this);
		i++;
		return tem;
	}

	// Spends the price when the coins cover it; else the shop opens its coin panel.
	public virtual bool Pay(int price)
	{
		if (UserData.Instance().GetCoins() >= price)
		{
			UserData.Instance().AddCoins(-price);
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[35];
			MainAudioSource.mainAudioSource.Play();
			return true;
		}
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[36];
		MainAudioSource.mainAudioSource.Play();
		GameObject.Find("ShopNotification").SendMessage("GotCoins");
		return false;
	}
}
