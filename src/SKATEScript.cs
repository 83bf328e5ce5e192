using System;
using UnityEngine;

/// <summary>
/// The tricks of one SKATE spot, one string[3] per trick. Each string is a trick name as the rider
/// releases it (e.g. "Flip Forward"); slots 1 and 2 may be "" for a trick line of one or two tricks.
/// </summary>
[Serializable]
public class SKATEScript : MonoBehaviour
{
	public string[][] AllTricks;
}
