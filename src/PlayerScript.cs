using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The rider. It rides forward at Speed and draws its controls: Jump, Speed Up, Slow Down and
/// Manual (held) on the ground, the three tricks in the air. Tricks finished in the air make a
/// line that is handed to MenuToMap on landing; landing in the middle of a trick is a bail.
/// </summary>
[Serializable]
public class PlayerScript : MonoBehaviour
{
	public Vector2[] GUIPositions = new Vector2[16];
	public Color GUIColor = Color.white;
	public Vector2[] GUISizes = new Vector2[16];
	public Transform Model;
	public float Speed;
	public bool Grounded = true;
	public bool PointsLabel;
	// Speed Up and Slow Down change Speed by SpeedStep units per second within 0..MaxSpeed. A jump
	// lasts AirTime seconds and a trick TrickTime seconds, so up to three tricks fit in one jump.
	// Trick i is drawn as control i + 1 and is worth TrickValues[i] points.
	[NonSerialized]
	static float SpeedStep = 2;
	[NonSerialized]
	static float MaxSpeed = 10;
	[NonSerialized]
	static float AirTime = 2.5f;
	[NonSerialized]
	static float TrickTime = 0.5f;
	[NonSerialized]
	static string[] TrickNames = new string[]{"Star Trick", "Flip Forward", "Flip Backward"};
	[NonSerialized]
	static int[] TrickValues = new int[]{250, 500, 400};
	float AirLeft;
	int Trick = -1;
	float TrickLeft;
	int LineValue;
	int LineTricks;
	float GrabTime;
	float RailTime;
	float ManualTime;
	bool ManualHeld;
	bool OnRail;
	string AnimState;
	MenuToMap Level;

	public virtual void Update ()
	{
		float dt = Time.deltaTime;
		transform.position += transform.forward * (Speed * dt);
		if (OnRail)
			RailTime += dt;
		if (Grounded) {
			// ManualHeld was set by the Manual control in the last OnGUI.
			if (ManualHeld)
				ManualTime += dt;
			Anim (ManualHeld ? "Manual" : "Ride");
			ManualHeld = false;
			return;
		}
		if (Trick >= 0) {
			if (Trick == 0)
				GrabTime += dt;
			TrickLeft -= dt;
			if (TrickLeft <= 0) {
				if (FindLevel ())
					Level.TrickNameReleased (TrickNames [Trick]);
				LineValue += TrickValues [Trick];
				LineTricks++;
				Trick = -1;
				Anim ("Jump");
			}
		}
		AirLeft -= dt;
		if (AirLeft <= 0)
			Land ();
	}

	/// <summary>
	/// A trick still running is a bail. Otherwise a line with tricks is scored and cleared.
	/// </summary>
	public virtual void Land ()
	{
		Grounded = true;
		Anim ("Ride");
		if (Trick >= 0) {
			StartCoroutine (Fall (true));
			return;
		}
		if (LineTricks > 0) {
			if (FindLevel ()) {
				Level.AddPoints (LineValue, LineTricks);
				Level.NewTrick (LineTricks, GrabTime, RailTime, ManualTime);
			}
			ClearLine ();
		}
	}

	public virtual void OnGUI ()
	{
		GUI.color = GUIColor;
		if (Grounded) {
			if (GUI.Button (ControlRect (0), "Jump")) {
				Grounded = false;
				AirLeft = AirTime;
				Anim ("Jump");
			}
			if (GUI.Button (ControlRect (4), "Speed Up"))
				Speed = Mathf.Min (Speed + SpeedStep, MaxSpeed);
			if (GUI.Button (ControlRect (5), "Slow Down"))
				Speed = Mathf.Max (Speed - SpeedStep, 0);
			if (GUI.RepeatButton (ControlRect (9), "Manual"))
				ManualHeld = true;
		} else {
			// One trick at a time: the trick controls are off while one runs.
			GUI.enabled = Trick < 0;
			for (int i = 0; i < TrickNames.Length; i++) {
				if (GUI.Button (ControlRect (i + 1), TrickNames [i])) {
					Trick = i;
					TrickLeft = TrickTime;
					PointsLabel = true;
					Anim (TrickNames [i]);
				}
			}
			GUI.enabled = true;
		}
	}

	public virtual Rect ControlRect (int i)
	{
		return new Rect (GUIPositions [i].x * Screen.width, GUIPositions [i].y * Screen.height, GUISizes [i].x * Screen.width, GUISizes [i].y * Screen.width);
	}

	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.name == "Rail")
			OnRail = true;
	}

	public virtual void OnTriggerExit (Collider other)
	{
		if (other.name == "Rail")
			OnRail = false;
	}

	/// <summary>
	/// A bail tells MenuToMap first (it reads where the rider fell). Both kinds put the rider back
	/// at SpawnPos, stopped.
	/// </summary>
	public virtual IEnumerator Fall (bool bail)
	{
		if (bail && FindLevel ())
			Level.Fallen ();
		GameObject spawn = GameObject.Find ("SpawnPos");
		if (spawn) {
			transform.position = spawn.transform.position;
			transform.rotation = spawn.transform.rotation;
		}
		ResetPlayer ();
		yield break;
	}

	public virtual void ResetPlayer ()
	{
		Speed = 0;
		Grounded = true;
		AirLeft = 0;
		Trick = -1;
		ManualHeld = false;
		ClearLine ();
		Anim ("Ride");
	}

	public virtual void ClearLine ()
	{
		LineValue = 0;
		LineTricks = 0;
		GrabTime = 0;
		RailTime = 0;
		ManualTime = 0;
		PointsLabel = false;
	}

	public virtual void Anim (string state)
	{
		if (state == AnimState || !Model)
			return;
		AnimState = state;
		Animator animator = Model.GetComponent<Animator> ();
		if (animator)
			animator.Play (state);
	}

	public virtual bool FindLevel ()
	{
		if (!Level)
			Level = Object.FindObjectOfType<MenuToMap> ();
		return Level;
	}
}
