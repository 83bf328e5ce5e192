using System;
using UnityEngine;

/// <summary>
/// Sits on the rider's "Sounds" child and pauses or resumes every AudioSource under it.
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
