/*
 * Averages the per-frame rate over intervals of updateInterval seconds, 0.5 by default, and
 * publishes each average in FPS for other code to read.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class FPSScript : MonoBehaviour
{
	public float updateInterval;
	private float accum;
	private int frames;
	private float timeleft;
	public float FPS;

	public FPSScript()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Dividing timeScale by the scaled deltaTime gives frames per unscaled second; a 0.02 s
		// frame at scale 1 adds 50.
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		// Interval ended - store the average and start new interval 
		if ( !( timeleft > 0 ) )
		{
			FPS = accum / frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void Main()
	{
	}

}
