using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Sits on the ramp the park editor holds (added by ReselectRamp, removed by AcceptRampSpot) and
/// tells the editor whether the spot can be accepted: not while the ramp overlaps another ramp or
/// the start marker. The park and the terrain, which every ramp stands in, do not count.
/// </summary>
[Serializable]
public class TriggerColRamp : MonoBehaviour
{
	private CreateCostumMapScript MapEditor;
	private int Overlaps;

	public virtual void Awake()
	{
		// A ramp just taken up overlaps nothing yet; the trigger messages report what it meets.
		MapEditor = Object.FindObjectOfType<CreateCostumMapScript>();
		Tell();
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!Blocks(other)) return;
		Overlaps++;
		Tell();
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (!Blocks(other)) return;
		// Never below zero, in case an overlap began before this component was added.
		Overlaps = Mathf.Max(0, Overlaps - 1);
		Tell();
	}

	/// <summary>
	/// Other ramps (tag "Ramps") and the start marker (tag "Respawn", name "StartPos...") block the
	/// spot; the park and the terrain, which carry neither, never do. Judged by the collider's root
	/// object, so child colliders count for their ramp.
	/// </summary>
	public virtual bool Blocks(Collider other)
	{
		Transform root = other.transform.root;
		return root.tag == "Ramps" || root.tag == "Respawn" || root.name.StartsWith("StartPos");
	}

	public virtual void Tell()
	{
		if (MapEditor != null) MapEditor.RampSet(Overlaps == 0);
	}
}
