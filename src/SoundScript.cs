using System;
using UnityEngine;

/// <summary>
/// Sits on the rider's "Sounds" child: it starts the rider's sounds (the AudioSources under it) and
/// pauses or resumes them when the game is paused or over.
/// </summary>
[Serializable]
public class SoundScript : MonoBehaviour
{
	public virtual void Start ()
	{
		foreach (AudioSource source in GetComponentsInChildren<AudioSource> (true))
			source.Play ();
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
