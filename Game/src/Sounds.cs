/*
 * Applies the saved Sound preference to this object's audio source: it is muted on enable when the
 * preference is OFF, and paused or played when SoundSettings is called.
 */
using System;
using UnityEngine;

public class Sounds : MonoBehaviour
{

    public void OnEnable()
    {
        if (PlayerPrefs.GetString("Sound").Equals("OFF"))
            this.audio.mute = true;
        else
            this.audio.mute = false;
    }
    public void SoundSettings()
    {
        Debug.Log("Sound Settings");
        if (PlayerPrefs.GetString("Sound").Equals("OFF"))
            this.audio.Pause();
        else
            this.audio.Play();
    }
}
