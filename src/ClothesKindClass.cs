using System;
using UnityEngine;

/// <summary>
/// One kind of clothes or accessory: its types (one object each on the menu character), their
/// names and whether each type carries a logo.
/// </summary>
[Serializable]
public class ClothesKindClass
{
	public string Name;
	public int Price;
	public GameObject[] TextureTypes;
	public string[] TypeNames;
	public bool[] CanHaveLogo;
}
