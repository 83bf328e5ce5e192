using System;
using UnityEngine;

/// <summary>
/// Holds the SKATE spots of a map in order. Each spot carries a SKATEScript with its tricks, and
/// MenuToMap puts the rider at the current spot's position and rotation.
/// </summary>
[Serializable]
public class SkateParentScript : MonoBehaviour
{
	public Transform[] SkateSpots;
}
