using UnityEngine;

public class LoadScreen : MonoBehaviour
{
	public static LoadScreen instance;
	public GameObject loading;	// the loading overlay
	public GameObject fade;		// the overlay that fades the splash out

	public virtual void Awake() { instance = this; }

	public virtual void Show() { loading.SetActive(true); }

	public virtual void Hide() { loading.SetActive(false); }

	public virtual void FadeOut(float time)
	{
		fade.SetActive(true);
		iTween.FadeTo(fade, 1f, time);
	}

	public virtual void DestroyFadeOut() { Destroy(fade); }
}
