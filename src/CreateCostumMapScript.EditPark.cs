using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class CreateCostumMapScript : MonoBehaviour
{
	/// <summary>
	/// Loads saved slot val as LoadParkForPlay does, but for editing: the park stays on the edit
	/// layer DeleteAndSpawnPark gives it, the start marker is spawned at the saved spawn, and Save
	/// writes back to the same slot.
	/// </summary>
	public virtual void LoadParkForEdit(int val)
	{
		IDPark = val;
		string text = "Park" + val;
		// Park and surroundings were saved one higher than their index; the ramp material raw.
		CurrentPark = PlayerPrefs.GetInt(text + "Park") - 1;
		CurrentSur = PlayerPrefs.GetInt(text + "Sur") - 1;
		CurrentRampMat = PlayerPrefs.GetInt(text + "RampMat");
		ParkInside = PlayerPrefsX.GetBool(text + "Inside");
		DeleteAndSpawnPark(CurrentPark, ParkInside);
		DeleteAndSpawnTerrain(CurrentSur);
		ChangeSkybox(CurrentSur);
		ChangeLightColor(CurrentSur);
		ChangeRampMat(CurrentRampMat);
		Vector3 spawnPos = PlayerPrefsX.GetVector3(text + "SpawnPos");
		Vector3 spawnEul = PlayerPrefsX.GetVector3(text + "SpawnEul");
		// A zero spawn was never saved: the marker goes where SpawnFirst puts it.
		if (spawnPos == Vector3.zero)
		{
			spawnPos = new Vector3(300, 1, 300);
			spawnEul = new Vector3(0, 180, 0);
		}
		GameObject marker = UnityEngine.Object.Instantiate(StartPosObj, spawnPos, Quaternion.identity);
		marker.transform.eulerAngles = spawnEul;
		int[] kinds = PlayerPrefsX.GetIntArray(text + "Kinds");
		Vector3[] positions = PlayerPrefsX.GetVector3Array(text + "Positions");
		Vector3[] eulerAngles = PlayerPrefsX.GetVector3Array(text + "EulerAngles");
		for (int i = 0; i < kinds.Length; i++)
		{
			GameObject ramp = UnityEngine.Object.Instantiate(Ramps[kinds[i]], positions[i], Quaternion.identity);
			ramp.transform.eulerAngles = eulerAngles[i];
			// Save and DestroyAll find the placed ramps by this tag.
			ramp.tag = "Ramps";
		}
	}

	/// <summary>
	/// Drops the held ramp (it was not accepted yet), spawns Ramps[i] where the view meets the park,
	/// on the whole-unit grid in x and z that Update keeps, and holds it for placing.
	/// </summary>
	public virtual void DeleteAndSpawnRamp(int i)
	{
		DeleteRamp();
		float floor = InstPark.transform.position.y;
		Vector3 point = transform.position + transform.forward * ((floor - transform.position.y) / transform.forward.y);
		GameObject ramp = UnityEngine.Object.Instantiate(Ramps[i], new Vector3(Mathf.Round(point.x), floor, Mathf.Round(point.z)), Quaternion.identity);
		ramp.tag = "Ramps";
		AcceptedPlace = true;
		ReselectRamp(ramp);
	}
}
