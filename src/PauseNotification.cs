/*
 * Resuming plays a sound, clears Control.pause, sets time scale back to 1 and hides this menu.
 */
using UnityEngine;

public class PauseNotification : CGMMenu
{
	// Undoes IngameMenuNotification.PauseTabbed.
	public virtual void ResumeTabbed()
	{
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[38];
		MainAudioSource.mainAudioSource.Play();
		Control.pause = false;
		Time.timeScale = 1;
		OnDisappear();
	}
}
