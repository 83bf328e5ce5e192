// The scenes and prefabs of the start, built as the engine player would load them: only the objects and
// Inspector values that the scripts look up, with blank placeholder textures, skins and small data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the prefabs and scene builders that the scripts look up. BuildPrefabs fills the static
/// fields once, and the menu and park editor builders read them later, so Register must run before
/// any scene loads.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These prefabs are built once per run and shared by every load of every scene; MenuScript and
	/// the park editor are given references to them, not copies.
	/// </summary>
	static GameObject menuToMapPfb, playerPfb, mainCamPfb, adPfb, startPosPfb;
	/// <summary>
	/// Ramps keep the order of rampNames, so their indices are what RampCategories picks and what a
	/// saved park's "Kinds" array stores. Parks and parksIndoor hold three sizes each; terrains
	/// holds the two surroundings.
	/// </summary>
	static GameObject[] ramps, parks, parksIndoor, terrains;
	// The two materials every ramp is drawn with; the park editor changes their textures.
	static Material ramp1Mat, ramp2Mat;
	// Every item the menu character can wear: the player prefab's model holds one child of each name.
	static readonly List<string> itemNames = new List<string>();

	/// <summary>
	/// Prefabs are made at once, but each scene is registered as a builder, so every load of a
	/// scene builds fresh objects.
	/// </summary>
	public static void Register()
	{
		BuildPrefabs();
		Host.RegisterScene(0, BuildMenu);
		for (int map = 1; map <= 3; map++)
		{
			// Copies the loop variable so each lambda keeps its own map number. Capturing map
			// itself would leave all three builders reading its final value, 4.
			int m = map;
			Host.RegisterScene(m, () => BuildMap(m));
		}
		// Scene 4 gets only the spawn point, one light and the GUI: no skate spots and no
		// secondary light.
		Host.RegisterScene(4, () => { SpawnPos(); Light("Directional light"); Gui(); });
	}

	static Texture2D Tex(string name)
	{
		// A blank 2x2 texture; only its name tells placeholders apart.
		return new Texture2D(2, 2) { name = name };
	}

	static Texture2D[] Texs(params string[] names)
	{
		return names.Select(Tex).ToArray();
	}

	static Material Mat(string name)
	{
		return new Material { name = name };
	}

	/// <summary>
	/// The parent is set before the position, so position is a world position, not one relative to
	/// the parent.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return (T)go.AddComponent(typeof(T));
	}

	/// <summary>
	/// Gives every unset Texture2D field a placeholder named after the field, and every GUISkin field a
	/// blank skin, as the Inspector would hold them.
	/// </summary>
	static void Fill(object component)
	{
		// Only public instance fields are touched. A Texture2D field that already holds a value
		// keeps it, while a GUISkin field is always replaced.
		foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(Texture2D) && f.GetValue(component) == null)
				f.SetValue(component, Tex(f.Name));
			if (f.FieldType == typeof(GUISkin))
				f.SetValue(component, new GUISkin());
		}
	}

	/// <summary>
	/// Returns the same object so calls can be chained, as in Box(Obj(...)).
	/// </summary>
	static GameObject Box(GameObject go, Vector3 size, Vector3 center = default(Vector3))
	{
		BoxCollider box = Add<BoxCollider>(go);
		box.size = size;
		box.center = center;
		return go;
	}

	/// <summary>
	/// A wearable item: a renderer whose materials are the recolourable ones plus the named fixed ones.
	/// </summary>
	static GameObject Item(Transform parent, string name, params string[] materials)
	{
		// Items start inactive until CustomizationScript shows one. Material names are the item
		// name plus a suffix, for example "CapClassic" plus "stitch", and ChangeItemColor skips
		// names containing Logo, Body or stitch.
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		Add<MeshRenderer>(go).sharedMaterials = materials.Select(m => Mat(name + m)).ToArray();
		itemNames.Add(name);
		return go;
	}

	/// <summary>
	/// Each types row is a type name followed by its material suffixes. The object is named kind
	/// plus type without spaces, so "T-Shirt" and "Plain" give "T-ShirtPlain". With noneFirst,
	/// index 0 is a null "None" entry, which ItemObj treats as no accessory.
	/// </summary>
	static ClothesKindClass Kind(Transform parent, string name, int price, bool noneFirst, string[][] types, bool[] logo)
	{
		ClothesKindClass kind = new ClothesKindClass { Name = name, Price = price, CanHaveLogo = logo };
		List<GameObject> objs = new List<GameObject>();
		List<string> names = new List<string>();
		if (noneFirst)
		{
			objs.Add(null);
			names.Add("None");
		}
		for (int i = 0; i < types.Length; i++)
		{
			objs.Add(Item(parent, (name + types[i][0]).Replace(" ", ""), types[i].Skip(1).ToArray()));
			names.Add(types[i][0]);
		}
		kind.TextureTypes = objs.ToArray();
		kind.TypeNames = names.ToArray();
		return kind;
	}

	/// <summary>
	/// Only shortens the writing of string arrays in the tables below.
	/// </summary>
	static string[] T(params string[] s)
	{
		return s;
	}

	/// <summary>
	/// playerPfb, mainCamPfb and adPfb are made before menuToMapPfb because MenuToMap is given
	/// references to all three.
	/// </summary>
	static void BuildPrefabs()
	{
		adPfb = Host.MakePrefab("AdPfb");
		Add<AdStandIn>(adPfb);

		mainCamPfb = Host.MakePrefab("MainCamPfb");
		mainCamPfb.tag = "MainCamera";
		Add<Camera>(mainCamPfb);
		Add<SmoothFollow>(mainCamPfb);

		startPosPfb = Host.MakePrefab("StartPosPfb");
		startPosPfb.tag = "Respawn";
		Box(startPosPfb, new Vector3(1, 2, 1));

		string[] rampNames = { "QuarterPipe", "Kicker", "Bank", "FunBox", "Spine", "GrindRail" };
		ramp1Mat = Mat("Ramp1Mat");
		ramp2Mat = Mat("Ramp2Mat");
		// Every ramp shares the same two material instances, so one texture change by the park
		// editor shows on all ramps.
		ramps = rampNames.Select(n =>
		{
			GameObject r = Host.MakePrefab(n);
			r.tag = "Ramps";
			Add<MeshRenderer>(r).sharedMaterials = new[] { ramp1Mat, ramp2Mat };
			return Box(r, new Vector3(4, 2, 4), new Vector3(0, 1, 0));
		}).ToArray();
		float[] sizes = { 40, 60, 80 };
		// Park i is a thin floor 40, 60 or 80 units square, named Park0 to Park2.
		parks = sizes.Select((s, i) => Box(Host.MakePrefab("Park" + i), new Vector3(s, 0.2f, s))).ToArray();
		parksIndoor = sizes.Select((s, i) => Box(Host.MakePrefab("ParkIndoor" + i), new Vector3(s, 0.2f, s))).ToArray();
		terrains = new[] { "TerrainGrass", "TerrainDesert" }.Select(n => Box(Host.MakePrefab(n), new Vector3(400, 0.02f, 400))).ToArray();

		playerPfb = Host.MakePrefab("PlayerPfb");
		Add<Rigidbody>(playerPfb);
		Box(playerPfb, new Vector3(1, 2, 2), new Vector3(0, 1, 0));
		GameObject sounds = Obj("Sounds", playerPfb.transform);
		Add<SoundScript>(sounds);
		Add<AudioSource>(sounds);
		// Nests LandAngleObj, then SaltoObj, then bmxPlayerModel; BuildCharacter finds the model
		// by this same path.
		GameObject model = Obj("bmxPlayerModel", Obj("SaltoObj", Obj("LandAngleObj", playerPfb.transform).transform).transform);
		Add<Animator>(model);
		Add<PlayerScript>(playerPfb).Model = model.transform;

		menuToMapPfb = Host.MakePrefab("MenuToMapPfb");
		MenuToMap mtm = Add<MenuToMap>(menuToMapPfb);
		mtm.PlayerPfb = playerPfb;
		mtm.MainCamPfb = mainCamPfb;
		mtm.AdPfb = adPfb;
		// Fill runs after the GameObject fields are set and leaves them alone, adding only
		// textures and skins.
		Fill(mtm);
	}

	static void Light(string name)
	{
		Add<Light>(Obj(name)).color = Color.white;
	}

	static void Gui()
	{
		Fill(Add<GUIScript>(Obj("GUI")));
	}

	static Transform SpawnPos()
	{
		return Obj("SpawnPos").transform;
	}

	/// <summary>
	/// Maps 1 to 3 all get the four skate spots; only map 1 gets the rail and the drop-in.
	/// </summary>
	static void BuildMap(int map)
	{
		SpawnPos();
		Light("Directional light");
		Light("LightSecondary");
		Gui();
		// Four spots of five tricks each, named as the rider's controls name them.
		string[][] tricks =
		{
			T("Flip Forward", "", ""), T("Star Trick", "", ""), T("Flip Backward", "", ""),
			T("Star Trick", "Flip Forward", ""), T("Flip Forward", "Flip Backward", ""),
		};
		GameObject parent = Obj("SKATE-Parent");
		SkateParentScript spots = Add<SkateParentScript>(parent);
		spots.SkateSpots = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Spots lie 20 units apart along x, at 0, 20, 40 and 60.
			GameObject spot = Obj("Spot" + (i + 1), parent.transform, new Vector3(20 * i, 0, 0));
			// Spot i starts the trick list at row i, so spot 2 (i = 1) gets rows 1, 2, 3, 4, 0.
			// Each row is cloned, so changing one spot's rows leaves the other spots unchanged.
			Add<SKATEScript>(spot).AllTricks = tricks.Skip(i).Concat(tricks.Take(i)).Select(t => (string[])t.Clone()).ToArray();
			spots.SkateSpots[i] = spot.transform;
		}
		if (map == 1)
		{
			Box(Obj("Rail", null, new Vector3(0, 0, 15)), new Vector3(1, 1, 10), new Vector3(0, 0.5f, 0));
			Add<DropInScript>(Box(Obj("DropIn", null, new Vector3(0, 0, 80)), new Vector3(6, 4, 2), new Vector3(0, 1, 0)));
		}
	}

	/// <summary>
	/// The Save object is made before the camera, whose CustomizationScript reads
	/// SaveScript.Singleton in its Start.
	/// </summary>
	static void BuildMenu()
	{
		Light("Directional light");
		Gui();
		Add<SaveScript>(Obj("Save"));
		Add<AdStandIn>(Obj("AdPfb"));
		BuildChallenges();

		Transform positions = Obj("MenuPositions").transform;
		// Places a child of MenuPositions at p, turned yaw degrees about the y axis.
		Func<string, Vector3, float, Transform> pos = (n, p, yaw) =>
		{
			Transform t = Obj(n, positions, p).transform;
			t.eulerAngles = new Vector3(0, yaw, 0);
			return t;
		};
		Transform circle = Obj("Circle").transform;
		circle.gameObject.SetActive(false);
		GameObject background = Obj("Background");

		// The camera stays inactive while its components are added and their fields set, and is
		// activated only at the end. In the engine, Awake on an inactive object waits until
		// activation, so the scripts see every field already set.
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 1.5f, -5));
		cam.SetActive(false);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		Add<SmoothFollow>(cam).enabled = false;
		MenuScript menu = Add<MenuScript>(cam);
		menu.MenuToMapPfb = menuToMapPfb;
		menu.MapTextures = Texs("Map1", "Map2", "Map3");
		menu.GameModeTitles = new[] { "Timed Run", "S.K.A.T.E.", "Free Ride" };
		menu.PlayGUITextures = Enumerable.Range(0, 10).Select(i => Tex("Control" + i)).ToArray();
		menu.GUIColors = new[] { Color.white, Color.yellow, Color.red, Color.green, Color.blue, Color.black, Color.gray, new Color(1, 0.5f, 0), new Color(0.5f, 0, 1), new Color(0, 1, 1) };
		menu.CircleTrans = circle;
		menu.BackgroundTrans = background.transform;
		menu.MenuPosition = pos("MenuPosition", new Vector3(-1.5f, 0, 0), 180);
		menu.CustCharacterPosition = pos("CustCharacterPosition", new Vector3(-1, 0, 0), 160);
		menu.CustFacePosition = pos("CustFacePosition", new Vector3(-1, -1, 2), 180);
		menu.HairPosition = pos("HairPosition", new Vector3(-1, -1, 2), 180);
		menu.ShirtPosition = pos("ShirtPosition", new Vector3(-1, -0.5f, 1.5f), 180);
		menu.PantsPosition = pos("PantsPosition", new Vector3(-1, 0.2f, 1.5f), 180);
		menu.ShoesPosition = pos("ShoesPosition", new Vector3(-1, 0.6f, 2), 180);
		menu.WatchPosition = pos("WatchPosition", new Vector3(-1, -0.5f, 2), 120);
		menu.CustBikePosition = pos("CustBikePosition", new Vector3(0, 0, 0), 90);
		// The menu character stands where the menu position is.
		BuildCharacter(Add<CustomizationScript>(cam), menu.MenuPosition);
		BuildParkEditor(Add<CreateCostumMapScript>(cam), background);
		cam.SetActive(true);
	}

	static void BuildChallenges()
	{
		string[] texts =
		{
			"Finish xxx timed runs", "Complete S.K.A.T.E. xxx times", "Land xxx tricks", "Star Trick for xxx minutes",
			"Ride for xxx minutes", "Grind for xxx minutes", "Manual for xxx minutes", "Flip for xxx minutes",
			"Score xxx points in timed runs", "Earn xxx dollars",
		};
		int[][] numbers =
		{
			new[] { 1, 5, 10, 25, 50 }, new[] { 1, 3, 5, 10, 20 }, new[] { 1, 50, 100, 500, 1000 }, new[] { 1, 2, 5, 10, 20 },
			new[] { 5, 10, 30, 60, 120 }, new[] { 1, 2, 5, 10, 20 }, new[] { 1, 2, 5, 10, 20 }, new[] { 1, 2, 5, 10, 20 },
			new[] { 1000, 5000, 20000, 50000, 100000 }, new[] { 1000, 5000, 10000, 50000, 100000 },
		};
		ChallengesScript challenges = Add<ChallengesScript>(Obj("Challenges"));
		// Challenge i takes numbers[i], so texts and numbers must stay the same length. Every
		// challenge has five steps and the same five prices.
		challenges.AllDifferentChallenges = texts.Select((t, i) => new DifferentChallenges
		{
			Text = t,
			Numbers = numbers[i],
			Price = new[] { 100, 200, 500, 1000, 2000 },
		}).ToArray();
	}

	static void BuildCharacter(CustomizationScript cust, Transform at)
	{
		// BuildMenu runs on every load of scene 0, so the list is emptied before Item adds this
		// build's names again.
		itemNames.Clear();
		GameObject character = Obj("MenuCharacter", null, at.position);
		character.transform.rotation = at.rotation;
		Add<Animator>(character);
		Transform c = character.transform;
		// The camera spot sits 0.85 units above the character.
		Obj("CamPos", c, at.position + new Vector3(0, 0.85f, 0));
		GameObject face = Obj("Face", c);
		Add<MeshRenderer>(face).sharedMaterials = new[] { Mat("FaceBody") };

		// CanHaveLogo needs one entry per type name. Accessories add a "None" entry in front of
		// their two types, so they need three.
		bool[] no2 = { false, false }, no3 = { false, false, false };
		GenderAppearance look = new GenderAppearance();
		look.Face = new[] { new FaceObj { Obj = face.transform } };
		// The order of places is hats, shirts, pants and shoes, matching CustomizationScript
		// places 0 to 3. The hat place starts with "No Hat", whose only type is a null object.
		look.ClothesPlaces = new[]
		{
			new ClothesPlace { ClothesKinds = new[] {
				new ClothesKindClass { Name = "No Hat", Price = 0, TextureTypes = new GameObject[1], TypeNames = new[] { "None" }, CanHaveLogo = new[] { false } },
				Kind(c, "Cap", 300, false, new[] { T("Classic", "Main", "stitch"), T("Snapback", "Main", "Second") }, no2),
				Kind(c, "Beanie", 250, false, new[] { T("Plain", "Main"), T("Striped", "Main", "Second") }, no2) } },
			new ClothesPlace { ClothesKinds = new[] {
				Kind(c, "T-Shirt", 200, false, new[] { T("Plain", "Main", "Logo"), T("Pocket", "Main", "Second", "Logo") }, new[] { true, true }),
				Kind(c, "Hoodie", 500, false, new[] { T("Zip", "Main", "Second", "Logo"), T("Pullover", "Main", "stitch") }, new[] { true, false }) } },
			new ClothesPlace { ClothesKinds = new[] {
				Kind(c, "Jeans", 300, false, new[] { T("Slim", "Main"), T("Baggy", "Main", "Second") }, no2),
				Kind(c, "Shorts", 200, false, new[] { T("Cargo", "Main", "Second"), T("Board", "Main") }, no2) } },
			new ClothesPlace { ClothesKinds = new[] {
				Kind(c, "Sneakers", 350, false, new[] { T("Low", "Main", "Body"), T("High", "Main", "Second", "stitch") }, no2),
				Kind(c, "Boots", 400, false, new[] { T("Work", "Main"), T("Skate", "Main", "Second") }, no2) } },
		};
		// Five kinds, matching CustomizationScript's five accessory entries in this order.
		look.AccessoriesPlaces = new[]
		{
			Kind(c, "Glasses", 150, true, new[] { T("Round", "Main"), T("Shades", "Main", "Second") }, no3),
			Kind(c, "Earrings", 100, true, new[] { T("Stud", "Main"), T("Ring", "Main") }, no3),
			Kind(c, "Watch", 250, true, new[] { T("Sport", "Main", "Second"), T("Digital", "Main") }, no3),
			Kind(c, "Necklace", 200, true, new[] { T("Chain", "Main"), T("Beads", "Main", "Second") }, no3),
			Kind(c, "Wristband", 80, true, new[] { T("Sweat", "Main"), T("Rubber", "Main") }, no3),
		};
		string[] cuts = { "Short", "Long", "Mohawk" };
		int[] cutPrices = { 0, 500, 800 };
		// Each cut is one item, such as "HairShort", with a single "Hair" material.
		// ChangeHairColor textures every material of every cut.
		look.HairCut = cuts.Select((n, i) => new HairCutClass { Name = n, Price = cutPrices[i], Obj = Item(c, "Hair" + n, "Hair") }).ToArray();
		cust.AllAppearanceGender = new[] { look };

		// Part types 0 to 2 are steer, front tube and main tube, each with three variants such as
		// "FrontTube2". A variant's only material, "Paint", is not one of BikeMainMats, so
		// ChangeBikeColor paints it.
		string[] types = { "Handlebar", "Front Tube", "Main Tube" };
		cust.AllBikeParts = new BikePartsHolder
		{
			BikeParts = types.Select(t => new BikePartType
			{
				TypeName = t,
				BikeObj = Enumerable.Range(1, 3).Select(i => Item(c, t.Replace(" ", "") + i, "Paint")).ToArray(),
				Prices = new[] { 0, 400, 600 },
			}).ToArray(),
		};
		// These eight areas are what BikeMainMatsColors[0..7] stand for. The "Bike" object wears
		// these same material instances, so colour changes show on it.
		string[] areas = { "Pegs", "SeatGrips", "SpokesChain", "Pedals", "CrankHubs", "Stem", "Tires", "Rims" };
		cust.BikeMainMats = areas.Select(Mat).ToArray();
		Add<MeshRenderer>(Obj("Bike", c)).sharedMaterials = cust.BikeMainMats;
		cust.AllColorTextures = Enumerable.Range(0, 10).Select(i => Tex("Color" + i)).ToArray();
		cust.AllColorPrices = new[] { 100, 100, 150, 150, 200, 200, 250, 250, 300, 300 };
		cust.ShirtLogos = Texs("Logo0", "Logo1", "Logo2");
		cust.ShirtLogoMiniatures = Texs("LogoMini0", "LogoMini1", "LogoMini2");
		cust.AllHairColorTextures = Texs("HairBlack", "HairBrown", "HairBlond", "HairRed", "HairBlue");
		cust.HairColorPrices = new[] { 0, 200, 200, 300, 300 };

		// The rider in the level wears the same items, found by name under its model.
		Transform model = playerPfb.transform.Find("LandAngleObj/SaltoObj/bmxPlayerModel");
		// playerPfb is built once per run, but this method runs on every menu load. The check
		// keeps a reload from adding a second set of children with the same names.
		if (model.childCount == 0)
			foreach (string n in itemNames)
				Obj(n, model).SetActive(false);
	}

	static void BuildParkEditor(CreateCostumMapScript editor, GameObject background)
	{
		// A disabled Behaviour gets no Update calls until something enables it.
		editor.enabled = false;
		Fill(editor);
		editor.MenuSkybox = Mat("MenuSky");
		editor.LightColors = new[] { Color.white, new Color(0.6f, 0.6f, 0.8f) };
		editor.SkyboxMaterials = new[] { Mat("SkyDay"), Mat("SkyDesert") };
		editor.Terrains = terrains;
		editor.Parks = parks;
		editor.ParksIndoor = parksIndoor;
		editor.Ramps = ramps;
		editor.Ramp1Mat = ramp1Mat;
		editor.Ramp2Mat = ramp2Mat;
		editor.RampTextures = Enumerable.Range(0, 6).Select(i => Tex("RampTex" + i)).ToArray();
		// The park view looks 45 degrees down at the park centre (300, 0, 300) from 40 units back.
		editor.ShowParkTrans = Obj("ShowParkPos", null, new Vector3(300, 40, 260)).transform;
		editor.ShowParkTrans.eulerAngles = new Vector3(45, 0, 0);
		// This view sits 80 units up and 80 back at the same 45 degrees, so it also aims at the
		// park centre (300, 0, 300).
		editor.ShowSurroundTrans = Obj("ShowSurroundPos", null, new Vector3(300, 80, 220)).transform;
		editor.ShowSurroundTrans.eulerAngles = new Vector3(45, 0, 0);
		// ~0 sets every bit, so the mask covers all layers.
		editor.Raycastmask = ~0;
		// One entry per park size, matching the three parks.
		editor.ParkLimitsX = new[] { 20, 30, 40 };
		editor.ParkLimitsZ = new[] { 45, 55, 65 };
		// The indices follow rampNames: 0 to 2 are QuarterPipe, Kicker and Bank, 3 and 4 are
		// FunBox and Spine, and 5 is GrindRail.
		editor.RampCategories = new[]
		{
			new RampCats { RampCatName = "Ramps", RampsInCat = new[] { ramps[0], ramps[1], ramps[2] } },
			new RampCats { RampCatName = "Boxes", RampsInCat = new[] { ramps[3], ramps[4] } },
			new RampCats { RampCatName = "Rails", RampsInCat = new[] { ramps[5] } },
		};
		foreach (RampCats cat in editor.RampCategories)
			cat.PicsInCat = cat.RampsInCat.Select(r => Tex("Pic" + r.name)).ToArray();
		editor.RampCatPics = Texs("CatRamps", "CatBoxes", "CatRails");
		editor.Menu1Icons = Texs("IconRamps", "IconSelectRamp", "IconIndoor", "IconSurroundings", "IconParkSize", "IconRampMaterial");
		editor.SurroundingsPics = Texs("SurroundGrass", "SurroundDesert");
		editor.ParkSizePics = Texs("ParkSmall", "ParkMedium", "ParkLarge");
		editor.RampMaterialPics = Texs("RampMaterial0", "RampMaterial1", "RampMaterial2");
		// The "Respawn"-tagged prefab that LoadParkForEdit places as the start marker.
		editor.StartPosObj = startPosPfb;
		editor.BackGround = background;
	}
}
