/*
 * Controls the background music's AudioSource: it mutes on enable when Music is OFF, and pauses or
 * plays when MusicSettings is called. Start also requests a banner ad.
 */
using System;
using UnityEngine;

[Serializable]
public class Music : MonoBehaviour
{
	public virtual void Start()
	{
		AdsManager.SharedObject().ShowBanner();
	}

	public virtual void OnEnable()
	{
		if (PlayerPrefs.GetString("Music").Equals("OFF"))
		{
			audio.mute = true;
		}
		else
		{
			audio.mute = false;
		}
	}

	public virtual void MusicSettings()
	{
		Debug.Log("Music Settings");
		// Only the exact value OFF pauses. An empty or any other value resumes playback.
		if (PlayerPrefs.GetString("Music").Equals("OFF"))
		{
			audio.Pause();
		}
		else
		{
			audio.Play();
		}
	}
}
