/*
 * Computes the same interval-averaged frame rate and formats it with two decimals. Each GUI pass
 * draws it in a bottom-centre box, next to two three-line watermark labels at the left and right
 * edges.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class FpsScriptold : MonoBehaviour
{
	public float updateInterval;
	private float accum;
	private int frames;
	private float timeleft;
	/// <summary>
	/// Stays null until the first interval ends, so the box shows no number at first.
	/// </summary>
	private string fps;

	public FpsScriptold()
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
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		// Interval ended - update GUI text and start new interval 
		if ( !( timeleft > 0 ) )
		{
			// display two fractional digits (f2 format) 
			fps = (accum / frames).ToString( "f2" );
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}

	public virtual void OnGUI()
	{
		GUI.Label(new Rect(0, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.3f), "TEST VERSION" + "\r\n" + "TEST VERSION " + "\r\n" + "TEST VERSION");
		GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.3f), "TEST VERSION" + "\r\n" + "TEST VERSION " + "\r\n" + "TEST VERSION");
		// The shared box style's font size is set to 2.5% of screen width and restored after
		// drawing, so other GUI.Box calls keep their own size.
		int backup = GUI.skin.box.fontSize;
		GUI.skin.box.fontSize = (Int32)( Screen.width * 0.025f );
		GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.9f, Screen.width * 0.3f, Screen.height * 0.1f), "Test Version - FPS: " + fps);
		GUI.skin.box.fontSize = backup;
	}

	public virtual void Main()
	{
	}

}
