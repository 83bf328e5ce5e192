using System;
using UnityEngine;

/// <summary>
/// Sits on the rider's "Sounds" child: it silences the rider's sounds (the AudioSources under it)
/// when the saved "Mute" is 1, and pauses or resumes them when the game is paused or over.
/// </summary>
[Serializable]
public class SoundScript : MonoBehaviour
{
	public virtual void Start ()
	{
		if (PlayerPrefs.GetInt ("Mute") == 1)
			foreach (AudioSource source in GetComponentsInChildren<AudioSource> (true))
				source.volume = 0;
	}

	public virtual void GamePaused (bool paused)
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource> (true)) {
			if (paused)
				source.Pause ();
			else
				source.UnPause ();
		}
	}
}
