using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Dresses the menu character and its bike. Places 0-3 are hats, shirts, pants and shoes, place 4
/// is the accessories (one per kind). What is shown is remembered, so SaveAppearance can store it.
/// Shown objects are active and tagged "EnabledItem" (the names MenuScript hands to the level);
/// hidden ones are inactive.
/// </summary>
[Serializable]
public class CustomizationScript : MonoBehaviour
{
	public GenderAppearance[] AllAppearanceGender;
	public BikePartsHolder AllBikeParts;
	public Texture2D[] AllColorTextures;
	public int[] AllColorPrices;
	public Texture2D[] ShirtLogos;
	public Texture2D[] ShirtLogoMiniatures;
	public Texture2D[] AllHairColorTextures;
	public int[] HairColorPrices;
	// The 8 bike areas that BikeMainMatsColors[0..7] stand for.
	public Material[] BikeMainMats;

	// What is shown now: per clothes place, per accessory kind, hair, bike parts, bike colours
	// (0 steer, 1 frame, 2-9 BikeMainMats).
	private int[] kind = new int[4];
	private int[] item = new int[4];
	private string[] colors = new string[] { "1", "1", "1", "1" };
	private int[] logo = new int[4];
	private int[] accItem = new int[5];
	private string[] accColors = new string[] { "1", "1", "1", "1", "1" };
	private int hairCut;
	private int hairColor;
	private int[] bikePart = new int[3];
	private int[] bikeColor = new int[10];

	/// <summary>
	/// Not Awake: SaveScript loads the save in its Awake. Shows the saved appearance and bike.
	/// </summary>
	public virtual void Start()
	{
		SavedCharacter c = SaveScript.Singleton.TempData.AllSavedCharacters[0];
		Appearance a = c.CurrentAppearance;
		ShowSaved(0, a.HatKind, a.Hat, a.HatColors, 0);
		ShowSaved(1, a.ShirtKind, a.Shirt, a.ShirtColors, a.ShirtLogo);
		ShowSaved(2, a.PantsKind, a.Pants, a.PantsColors, 0);
		ShowSaved(3, a.ShoesKind, a.Shoes, a.ShoesColors, 0);
		for (int k = 0; k < accItem.Length; k++) ShowSaved(4, k, a.AccessoriesEnabled[k], a.AccessoriesColors[k], 0);
		ChangeHairCut(a.HairCut);
		ChangeHairColor(a.HairColor);
		BikeSetup b = c.CurrentBike;
		ChangeBikePart(0, b.BikeSteer);
		ChangeBikePart(1, b.BikeFrontTube);
		ChangeBikePart(2, b.BikeMainTube);
		ChangeBikeColor(0, b.BikeSteerColor);
		ChangeBikeColor(1, b.BikeMainTubeColor);
		for (int i = 0; i < 8; i++) ChangeBikeColor(i + 2, b.BikeMainMatsColors[i]);
	}

	public virtual void ShowSaved(int place, int kind, int item, string colors, int logo)
	{
		ChangeItem(place, kind, item);
		ChangeItemColor(place, kind, item, colors);
		ChangeLogo(place, logo);
	}

	/// <summary>
	/// Places 0-3: shows that type of that kind and hides every other object of the place. Place
	/// 4: accessory kind `kind`, item 0 is none; hides the others of that kind only.
	/// </summary>
	public virtual void ChangeItem(int place, int kind, int item)
	{
		if (place == 4)
		{
			accItem[kind] = item;
			ShowOnly(ItemObj(4, kind, item), Look().AccessoriesPlaces[kind].TextureTypes);
			return;
		}
		this.kind[place] = kind;
		this.item[place] = item;
		ClothesKindClass[] kinds = Look().ClothesPlaces[place].ClothesKinds;
		GameObject[][] sets = new GameObject[kinds.Length][];
		for (int i = 0; i < kinds.Length; i++) sets[i] = kinds[i].TextureTypes;
		ShowOnly(ItemObj(place, kind, item), sets);
	}

	/// <summary>
	/// "3,12" puts AllColorTextures[3] and [12], in order, on the item's recolourable materials
	/// (those MenuScript.GetAmountOfMaterials counts).
	/// </summary>
	public virtual void ChangeItemColor(int place, int kind, int item, string colorString)
	{
		if (place == 4) accColors[kind] = colorString; else colors[place] = colorString;
		GameObject obj = ItemObj(place, kind, item);
		Renderer rend = obj == null ? null : obj.GetComponent<Renderer>();
		if (rend == null) return;
		string[] split = colorString.Split(',');
		int n = 0;
		foreach (Material mat in rend.sharedMaterials)
		{
			if (mat.name.Contains("Logo") || mat.name.Contains("Body") || (place != 0 && place != 3 && mat.name.Contains("stitch"))) continue;
			if (n < split.Length) mat.mainTexture = AllColorTextures[int.Parse(split[n])];
			n++;
		}
	}

	/// <summary>
	/// ShirtLogos[logo] on the Logo material(s) of the item shown at that place. Accessories keep
	/// no logo.
	/// </summary>
	public virtual void ChangeLogo(int place, int logo)
	{
		if (place == 4) return;
		this.logo[place] = logo;
		PutTexture(ShirtLogos[logo], mat => mat.name.Contains("Logo"), ItemObj(place, kind[place], item[place]));
	}

	public virtual void ChangeHairCut(int cut)
	{
		hairCut = cut;
		GameObject[] cuts = HairObjs();
		ShowOnly(cuts[cut], cuts);
	}

	/// <summary>
	/// The colour goes on every cut, so a cut shown later wears it too.
	/// </summary>
	public virtual void ChangeHairColor(int color)
	{
		hairColor = color;
		PutTexture(AllHairColorTextures[color], mat => true, HairObjs());
	}

	/// <summary>
	/// Place 0 steer, 1 front tube, 2 main tube.
	/// </summary>
	public virtual void ChangeBikePart(int place, int part)
	{
		bikePart[place] = part;
		BikePartType type = AllBikeParts.BikeParts[place];
		ShowOnly(type.BikeObj[part], type.BikeObj);
	}

	/// <summary>
	/// Place 0 paints the steer objects, 1 the frame (front and main tube objects), 2-9
	/// BikeMainMats[place - 2]. Steer and frame materials that are one of BikeMainMats belong to
	/// that area and are left alone.
	/// </summary>
	public virtual void ChangeBikeColor(int place, int color)
	{
		bikeColor[place] = color;
		Texture2D tex = AllColorTextures[color];
		if (place >= 2)
		{
			BikeMainMats[place - 2].mainTexture = tex;
			return;
		}
		// Place 0 takes part 0; place 1 takes parts 1 and 2.
		for (int p = place; p <= place * 2; p++)
			PutTexture(tex, mat => Array.IndexOf(BikeMainMats, mat) < 0, AllBikeParts.BikeParts[p].BikeObj);
	}

	/// <summary>
	/// Writes what is shown now into the saved appearance and bike, and saves.
	/// </summary>
	public virtual void SaveAppearance()
	{
		SavedCharacter c = SaveScript.Singleton.TempData.AllSavedCharacters[0];
		Appearance a = c.CurrentAppearance;
		a.HatKind = kind[0]; a.Hat = item[0]; a.HatColors = colors[0];
		a.ShirtKind = kind[1]; a.Shirt = item[1]; a.ShirtColors = colors[1]; a.ShirtLogo = logo[1];
		a.PantsKind = kind[2]; a.Pants = item[2]; a.PantsColors = colors[2];
		a.ShoesKind = kind[3]; a.Shoes = item[3]; a.ShoesColors = colors[3];
		a.AccessoriesEnabled = (int[])accItem.Clone();
		a.AccessoriesColors = (string[])accColors.Clone();
		a.HairCut = hairCut;
		a.HairColor = hairColor;
		BikeSetup b = c.CurrentBike;
		b.BikeSteer = bikePart[0]; b.BikeFrontTube = bikePart[1]; b.BikeMainTube = bikePart[2];
		b.BikeSteerColor = bikeColor[0]; b.BikeMainTubeColor = bikeColor[1];
		b.BikeMainMatsColors = new int[8];
		Array.Copy(bikeColor, 2, b.BikeMainMatsColors, 0, 8);
		SaveScript.Singleton.SaveFromTempData();
	}

	/// <summary>
	/// The catalogue of the gender MenuScript uses.
	/// </summary>
	public virtual GenderAppearance Look()
	{
		return AllAppearanceGender[GetComponent<MenuScript>().Gender];
	}

	/// <summary>
	/// The object of that type (null for none: an accessory's item 0, or an empty entry).
	/// </summary>
	public virtual GameObject ItemObj(int place, int kind, int item)
	{
		ClothesKindClass k = place == 4 ? Look().AccessoriesPlaces[kind] : Look().ClothesPlaces[place].ClothesKinds[kind];
		return place == 4 && item == 0 ? null : k.TextureTypes[item];
	}

	public virtual GameObject[] HairObjs()
	{
		HairCutClass[] cuts = Look().HairCut;
		GameObject[] objs = new GameObject[cuts.Length];
		for (int i = 0; i < cuts.Length; i++) objs[i] = cuts[i].Obj;
		return objs;
	}

	/// <summary>
	/// Hides every object of the sets but `shown`, then shows `shown` (if any) as a worn item.
	/// </summary>
	public virtual void ShowOnly(GameObject shown, params GameObject[][] sets)
	{
		foreach (GameObject[] set in sets)
			foreach (GameObject obj in set) if (obj != null && obj != shown) obj.SetActive(false);
		if (shown == null) return;
		shown.SetActive(true);
		shown.tag = "EnabledItem";
	}

	/// <summary>
	/// Puts tex on the materials of the objects' renderers that pick takes.
	/// </summary>
	public virtual void PutTexture(Texture2D tex, Predicate<Material> pick, params GameObject[] objs)
	{
		foreach (GameObject obj in objs)
		{
			Renderer rend = obj == null ? null : obj.GetComponent<Renderer>();
			if (rend != null) foreach (Material mat in rend.sharedMaterials) if (pick(mat)) mat.mainTexture = tex;
		}
	}
}

[Serializable]
public class GenderAppearance
{
	public FaceObj[] Face;
	public ClothesPlace[] ClothesPlaces;
	public ClothesKindClass[] AccessoriesPlaces;
	public HairCutClass[] HairCut;
}

[Serializable]
public class FaceObj
{
	public Transform Obj;
}

[Serializable]
public class ClothesPlace
{
	public ClothesKindClass[] ClothesKinds;
}

[Serializable]
public class HairCutClass
{
	public string Name;
	public int Price;
	public GameObject Obj;
}

[Serializable]
public class BikePartsHolder
{
	public BikePartType[] BikeParts;
}

[Serializable]
public class BikePartType
{
	public string TypeName;
	public GameObject[] BikeObj;
	public int[] Prices;
}
