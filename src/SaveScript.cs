using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Keeps the player's progress. The first instance loads TempData from save.xml under
/// Application.persistentDataPath (or starts a new one); SaveFromTempData writes it back.
/// </summary>
[Serializable]
public class SaveScript : MonoBehaviour
{
	[NonSerialized]
	public static SaveScript Singleton;
	public SaveData TempData;

	public virtual void Awake()
	{
		// Same rule as GUIScript: the first instance wins; a destroyed one counts as null.
		if (Singleton != (Object)null) return;
		Singleton = this;
		if (File.Exists(SavePath()))
		{
			using (FileStream file = File.OpenRead(SavePath()))
				TempData = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(file);
		}
		else TempData = new SaveData();
	}

	public virtual string SavePath()
	{
		return Path.Combine(Application.persistentDataPath, "save.xml");
	}

	public virtual void SaveFromTempData()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream file = File.Create(SavePath()))
			new XmlSerializer(typeof(SaveData)).Serialize(file, TempData);
	}
}

// The data classes below are written by XmlSerializer. It replaces arrays on reading (it only
// appends to Lists), so the pre-sized arrays here are defaults, never doubled; fields missing
// from an older file keep these defaults.
[Serializable]
public class SaveData
{
	public float SaveVersion;
	public SavedCharacter[] AllSavedCharacters = new SavedCharacter[] { new SavedCharacter() };
}

[Serializable]
public class SavedCharacter
{
	public string Name = "Rider";
	public int Money;
	public int[] Skills = new int[5];
	public float[] Challenges = new float[10];
	public bool[] BoughtMaps = new bool[] { true, false, false };
	// "kind:item:colours:logo;" entries, per clothes place (hats, shirts, pants, shoes).
	public string[] BoughtClothing = new string[] { "", "", "", "" };
	// The same entries per accessory kind.
	public string[] BoughtAccessories = new string[] { "", "", "", "", "" };
	// "place-item;" entries.
	public string BoughtBikeParts = "";
	public Appearance CurrentAppearance = new Appearance();
	public BikeSetup CurrentBike = new BikeSetup();
}

[Serializable]
public class Appearance
{
	public int Hat;
	public int HatKind;
	public string HatColors = "1";
	public int Shirt;
	public int ShirtKind;
	public string ShirtColors = "1";
	public int ShirtLogo;
	public int Pants;
	public int PantsKind;
	public string PantsColors = "1";
	public int Shoes;
	public int ShoesKind;
	public string ShoesColors = "1";
	// Item per accessory kind, 0 = none.
	public int[] AccessoriesEnabled = new int[5];
	public string[] AccessoriesColors = new string[] { "1", "1", "1", "1", "1" };
	public int HairCut;
	public int HairColor;
}

[Serializable]
public class BikeSetup
{
	public int BikeSteer;
	public int BikeFrontTube;
	public int BikeMainTube;
	public int BikeSteerColor;
	public int BikeMainTubeColor;
	// Pegs, seat & grips, spokes & chain, pedals, crank & hubs, stem, tires, rims.
	public int[] BikeMainMatsColors = new int[8];
}
