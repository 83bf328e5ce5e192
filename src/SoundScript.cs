using System;
using UnityEngine;

/// <summary>
/// Sits on the rider's "Sounds" child: it pauses or resumes the rider's sounds (the AudioSources
/// under it) when the game is paused or over.
/// </summary>
[Serializable]
public class SoundScript : MonoBehaviour
{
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
