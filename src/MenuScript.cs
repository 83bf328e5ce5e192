/*
 * Runs a Unity menu scene. Start restores settings from PlayerPrefs (mute, quality, control
 * scheme, camera, on-screen control layout) and first migrates the save held by
 * SaveScript.Singleton. Update turns the character model when the mouse is dragged sideways inside
 * a left screen region, and the region's width depends on which panels are open. StartCamOptions
 * hands the camera to SmoothFollow, and StopCamOptions gives it back and restores the starting
 * pose. The clothing methods share the Current* fields, OwnedInCategory, OwnedShownNumber and
 * OwnThisItem, and they parse bought items stored as semicolon-separated "kind:item:colors:logo"
 * entries.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public partial class MenuScript : MonoBehaviour
{
	public  GameObject  MenuToMapPfb;
	private Transform  Model;
	public Texture2D[]  MapTextures = new Texture2D[2];
	/// <summary>
	/// Map index read from "LastPlayedMap"; PlayerPrefs returns 0 when the key is absent.
	/// </summary>
	private int  ShownMap;
	/// <summary>
	/// Previous pointer sample for drag deltas. The value (0,0) means "no sample yet", so the next
	/// read starts from the current position instead of jumping.
	/// </summary>
	private Vector2  LastMousePos;	
	private Transform  Commercial;
	private bool  ShowLoad;
	/// <summary>
	/// When 1, on-screen slots 6 and 7 are made visible and the default position of slot 1 moves.
	/// </summary>
	private int  ControlWith;
	/// <summary>
	/// 1 silences the AudioSource; any other value plays at 0.9.
	/// </summary>
	private int  Mute;
	private float  CamTargetX;
	private float  CamDistance;
	private float  CamHeight;
	private float  CamDamping;
	private Vector3  CamStartPos;
	private Vector3  CamStartRot;
	private Transform  followobj;
	public Transform  CircleTrans;
	public Transform  BackgroundTrans;
	public string[]  GameModeTitles = new string[3];
	private int  CurrentGameMode;
	public Texture2D[]  PlayGUITextures = new Texture2D[10];
	/// <summary>
	/// Sixteen control slots, each holding a position expressed as fractions of screen width and
	/// height.
	/// </summary>
	private Vector2[]  PlayGUIPositions = new Vector2[16];
	private Vector2[]  PlayGUISizes = new Vector2[16];
	private Vector2[]  PlayGUIStandardPos = new Vector2[16];
	/// <summary>
	/// Cleared to 0 on every mouse release in Update.
	/// </summary>
	private int  DragTexture;
	private Vector2  DragOffset;
	private bool  GUIGrounded = true;
	/// <summary>
	/// Visibility of each of the 16 slots. Entries 6 and 7 of this array and the next are
	/// overwritten in Start from ControlWith.
	/// </summary>
	private bool[]  ShownWhileGrounded = new bool[]{true,false,false,false,true,true,false,false,false,true,true,true,true,true,true,true};
	private bool[]  ShownWhileInAir = new bool[]{true,true,true,true,false,false,false,false,false,true,true,true,true,true,true,true};
	private bool  ShowGUIOptions = true;
	public Color[]  GUIColors = new Color[10];
	private int  ActiveGUIColor;
	private int  ToFlyOut;
	/// <summary>
	/// Saved quality choice: 2 selects quality level 0, 1 selects level 2, and any other value
	/// leaves the current level unchanged.
	/// </summary>
	private int  Quality;
	private int  IsCamFirstPerson;
	private bool  ShowExit;
	private bool  ShowChallenges;
	private int  ShowOptions;
	private int  UpgradeMenu;
	private bool  InUpgradeMenu;
	private int  ShowBuy;
	private int  UpgradeLine;
	private int  HowToPage;
	private int  CurrentClothesPlace;
	private int  CurrentClothesKind;
	private int  CurrentShownItem;
	private int  CurrentShownColor;
	private int  CurrentColorAmounts = 1;
	private string  CurrentColorString = string.Empty;
	private int  CurrentLogo;
	public int  Gender;
	public Transform  MenuPosition;
	public Transform  CustCharacterPosition;
	public Transform  CustFacePosition;
	public Transform  HairPosition;
	public Transform  ShirtPosition;
	public Transform  PantsPosition;
	public Transform  ShoesPosition;
	public Transform  WatchPosition;
	public Transform  CustBikePosition;
	public bool[]  IsThisBought = new bool[30];
	private string  AboutToBuy = string.Empty;
	private int  AboutToBuyPrice;
	/// <summary>
	/// The owned entries for the current place and kind, joined with ';'. For accessories it keeps
	/// the stored trailing ';', and for other places it has none.
	/// </summary>
	private string  OwnedInCategory = string.Empty;
	private int  OwnedInCategoryAmount;
	/// <summary>
	/// 0 means the shown item is not owned, 1 means it is owned, and 2 means it is owned and
	/// matches what the character currently wears.
	/// </summary>
	private int  OwnThisItem;
	/// <summary>
	/// Index of the shown item among the entries of OwnedInCategory.
	/// </summary>
	private int  OwnedShownNumber;
	private int[]  CurrentSkills = new int[5];
	private int[]  CurrentSkillPrices = new int[5];
	private int[]  ChallengeVals = new int[10];
	public bool  HideGUI;
	private float  LastChangeTime;
	private bool  ShowGUIWait;
	/// <summary>
	/// Written into the save as SaveVersion when a migration in LastLoadedVersionCheck runs.
	/// </summary>
	public float  VerCode = 1.02f;
	
	/// <summary>
	/// Unity runs this as a coroutine. All the work happens before the single yield, so everything
	/// is set up in the first frame.
	/// </summary>
	public virtual IEnumerator Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Runs before "Quality" is read below, because the migration may write that key.
		LastLoadedVersionCheck(VerCode);
		CamStartPos = transform.position;
		CamStartRot = transform.eulerAngles;
		MakeSurCamSet();
		// Throws if no object named "AdPfb" exists, because .transform is read on the result of
		// Find.
		Commercial = GameObject.Find("AdPfb").transform;
		Commercial.gameObject.SendMessage("RequestSmartBanner");
		ShownMap = PlayerPrefs.GetInt("LastPlayedMap");
		CurrentGameMode = PlayerPrefs.GetInt("LastPlayedMode");
		Mute = PlayerPrefs.GetInt("Mute");
		if (Mute == 1)
		{
			GetComponent<AudioSource>().volume = 0;
		}
		else
		{
			GetComponent<AudioSource>().volume = 0.9f;
		}
		Quality = PlayerPrefs.GetInt("Quality");
		if (Quality == 2)
		{
			QualitySettings.SetQualityLevel(0);
		}
		else if (Quality == 1)
		{
			QualitySettings.SetQualityLevel(2);
		}
		ToFlyOut = PlayerPrefs.GetInt("ToFlyOut");
		// The root of the first face object's hierarchy. Rotating it in Update turns the whole
		// character.
		Model = transform.GetComponent<CustomizationScript>().AllAppearanceGender[0].Face[0].Obj.root;
		// Must be read before LoadGUI, because LoadDefaultGUI checks it to place slot 1.
		ControlWith = PlayerPrefs.GetInt("ControlWith");
		IsCamFirstPerson = PlayerPrefs.GetInt("IsCamFirstPerson");
		bool showExtraButtons = false;
		if (ControlWith == 1)
		{
			showExtraButtons = true;
		}
		ShownWhileGrounded[6] = showExtraButtons;
		ShownWhileGrounded[7] = showExtraButtons;
		ShownWhileInAir[6] = showExtraButtons;
		ShownWhileInAir[7] = showExtraButtons;
		LoadGUI();
		yield return null;
	}
	
	/// <summary>
	/// Builds one string of "x,y" pairs joined by '-', one pair per slot. For example, default
	/// slots 0 and 1 start "0.02,0.45-0.75,0.4-…". The string starts as null, and += treats null as
	/// empty.
	/// </summary>
	public virtual void  SaveGUI()
	{
		string concatString = null;
		for (int i = 0; i < PlayGUIPositions.Length; i++)
		{
			if (i!=0)
			{
				concatString += "-";
			}
			concatString += PlayGUIPositions[i].x + "," + PlayGUIPositions[i].y;
		}
		PlayerPrefs.SetString("GUIPositions", concatString);
		PlayerPrefs.SetInt("GUIColor", ActiveGUIColor);
	}
	
	/// <summary>
	/// Rebuilds sizes and default positions, then restores only the saved colour index. Positions
	/// always come from the defaults.
	/// </summary>
	public virtual void  LoadGUI()
	{
		LoadGUISizes();
		// LoadDefaultGUI sets ActiveGUIColor back to 0, so the saved colour is read after it.
		LoadDefaultGUI();
		ActiveGUIColor = PlayerPrefs.GetInt("GUIColor", 0);
	}
	
	public virtual void  LoadDefaultGUI()
	{
		ActiveGUIColor = 0;
		// Default screen-fraction positions for the 16 slots, in the same order as PlayGUISizes.
		PlayGUIStandardPos = new Vector2[]{new Vector2(0.02f,0.45f),new Vector2(0.75f,0.4f),new Vector2(0.75f,0.2f),new Vector2(0.75f,0.6f),new Vector2(0.85f,0.3f),new Vector2(0.85f,0.5f),new Vector2(0.65f,0.6f),new Vector2(0.85f,0.6f),new Vector2(0.91f,0.02f),new Vector2(0.32f,0.72f),new Vector2(0f,0.01f),new Vector2(0.4f,0.01f),new Vector2(0.35f,0.5f),new Vector2(0.35f,0.58f),new Vector2(0.35f,0.65f),new Vector2(0.02f,0.38f)};
		if (ControlWith == 1)
		{
			PlayGUIStandardPos[1] = new Vector2(0.8f,0.32f);
		}
		// Assigns the same array object rather than a copy, so changing an element of
		// PlayGUIPositions also changes PlayGUIStandardPos.
		PlayGUIPositions = PlayGUIStandardPos;
	}
	
	public virtual void  LoadGUISizes()
	{
		// Sizes are fractions of the screen. For example, slot 0 is 0.3×0.3 and slot 8 is
		// 0.07×0.07.
		PlayGUISizes = new Vector2[]{new Vector2(0.3f,0.3f),new Vector2(0.1f,0.1f),new Vector2(0.1f,0.1f),new Vector2(0.1f,0.1f),new Vector2(0.1f,0.1f),new Vector2(0.1f,0.1f),new Vector2(0.1f,0.1f),new Vector2(0.1f,0.1f),new Vector2(0.07f,0.07f),new Vector2(0.14f,0.14f),new Vector2(0.3f,0.22f),new Vector2(0.2f,0.08f),new Vector2(0.25f,0.08f),new Vector2(0.25f,0.08f),new Vector2(0.25f,0.08f),new Vector2(0.2f,0.08f)};
	}
	
	/// <summary>
	/// Upgrades old saves in steps. The version is read once at the top, so both checks test the
	/// original value. A save at 1.0 or lower runs both blocks.
	/// </summary>
	public virtual void  LastLoadedVersionCheck(float curVersion)
	{
		// Captured before either block writes SaveVersion, so the second check still sees the old
		// number.
		float version = SaveScript.Singleton.TempData.SaveVersion;
		if (version <= 1.0f)
		{
			PlayerPrefs.SetInt("Quality", 1);
			SaveScript.Singleton.TempData.SaveVersion = curVersion;
			SaveScript.Singleton.SaveFromTempData();
		}
		// Applies to any save below 1.01, including one already bumped by the block above. For
		// example, a 1.0 save with maps 1 and 2 bought gains 4000 + 2000 = 6000 money.
		if (version < 1.01f)
		{
			if (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[1])
			{
				SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money + 4000;
			}
			if (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[2])
			{
				SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money + 2000;
			}
			SaveScript.Singleton.TempData.SaveVersion = curVersion;
			SaveScript.Singleton.SaveFromTempData();
		}
	}
	
	public virtual void  Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackButton();
		}
		if (Input.GetMouseButton(0))
		{
			Vector3 mouseDelta;
			// Free-turn region used when no challenge, option, upgrade or buy panel is open. It
			// cannot be true in the same frame as the next check, because that one needs an
			// upgrade menu open.
			if (!ShowChallenges && ShowOptions == 0 && UpgradeMenu == 0 && !InUpgradeMenu && ShowBuy == 0)
			{
				// Input.mousePosition has its origin at the bottom left. The region is the left
				// 35% of the width and spans 15% to 80% of the height.
				if (new Rect(Screen.width * 0, Screen.height * 0.15f, Screen.width * 0.35f, Screen.height * 0.65f).Contains(Input.mousePosition))
				{
					if (LastMousePos == new Vector2(0, 0))
					{
						LastMousePos = Input.mousePosition;
					}
					mouseDelta = Input.mousePosition - (Vector3)LastMousePos;
					LastMousePos = Input.mousePosition;
					// Turn per frame is horizontal pixels × deltaTime × -30 degrees. For example,
					// a 10 px move at 0.02 s gives -6°.
					Model.Rotate(Vector3.up * Time.deltaTime * mouseDelta.x * -30f);
				}
				else
				{
					// Clearing the sample when the pointer leaves the region stops a jump when it
					// comes back.
					LastMousePos = new Vector2(0, 0);
				}
			}
			// Upgrade screens use a wider region, the left half of the screen, with the same
			// turning rule.
			if (UpgradeMenu > 0 && ShowBuy == 0 || InUpgradeMenu && UpgradeMenu == 0)
			{
				if (new Rect(Screen.width * 0, Screen.height * 0.15f, Screen.width * 0.5f, Screen.height * 0.65f).Contains(Input.mousePosition))
				{
					if (LastMousePos == new Vector2(0, 0))
					{
						LastMousePos = Input.mousePosition;
					}
					mouseDelta = Input.mousePosition - (Vector3)LastMousePos;
					LastMousePos = Input.mousePosition;
					Model.Rotate(Vector3.up * Time.deltaTime * mouseDelta.x * -30f);
				}
				else
				{
					LastMousePos = new Vector2(0, 0);
				}
			}
		}
		// Ends any drag, and makes the next press start from a fresh sample.
		if (Input.GetMouseButtonUp(0))
		{
			DragTexture = 0;
			LastMousePos = new Vector2(0, 0);
		}
	}
	
	/// <summary>
	/// Converts the drag delta to fractions of the screen. For example, 96 px on a 1920-wide screen
	/// gives 0.05.
	/// </summary>
	public virtual Vector2  GetDeltaPercent()
	{
		Vector2 percent = default(Vector2);
		Vector2 delta = this.GetDelta();
		percent.x = delta.x / Screen.width;
		percent.y = delta.y / Screen.height;
		return percent;
	}
	
	/// <summary>
	/// Shares LastMousePos with the rotation code in Update, so each call also advances the drag
	/// sample. The Vector3 result is narrowed to Vector2, which drops z.
	/// </summary>
	public virtual Vector2  GetDelta()
	{
		if (LastMousePos == new Vector2(0, 0))
		{
			LastMousePos = Input.mousePosition;
		}
		Vector3 mouseDelta = Input.mousePosition - (Vector3)LastMousePos;
		LastMousePos = Input.mousePosition;
		return mouseDelta;
	}
	
	/// <summary>
	/// Hands control to CreateCostumMapScript on the same object by enabling it and disabling this
	/// component.
	/// </summary>
	public virtual void  ChangeToCustom()
	{
		GetComponent<CreateCostumMapScript>().enabled = true;
		GetComponent<MenuScript>().enabled = false;
	}
	
	/// <summary>
	/// A stored distance of 0, which is also what GetFloat returns for a missing key, counts as
	/// "not set" and resets all four camera values.
	/// </summary>
	public virtual void  MakeSurCamSet()
	{
		CamDistance = PlayerPrefs.GetFloat("CamDistance");
		if (CamDistance == 0)
		{
			SetCamDefault();
		}
	}
	
	public virtual void  SetCamDefault()
	{
		CamDistance = 2.9f;
		CamHeight = 0.96f;
		CamDamping = 3;
		CamTargetX = 0;
		PlayerPrefs.SetFloat("CamDistance", CamDistance);
		PlayerPrefs.SetFloat("CamHeight", CamHeight);
		PlayerPrefs.SetFloat("CamDamping", CamDamping);
		PlayerPrefs.SetFloat("CamTargetX", CamTargetX);
	}
	
	/// <summary>
	/// Zeroes the model's rotation so the camera follows from a known facing. It then loads the
	/// four camera values and gives them to SmoothFollow.
	/// </summary>
	public virtual void  StartCamOptions()
	{
		Model.eulerAngles = Vector3.zero;
		CamTargetX = PlayerPrefs.GetFloat("CamTargetX");
		CamDistance = PlayerPrefs.GetFloat("CamDistance");
		CamHeight = PlayerPrefs.GetFloat("CamHeight");
		CamDamping = PlayerPrefs.GetFloat("CamDamping");
		// Find returns null when the model has no child named "CamPos", which would leave
		// SmoothFollow without a target.
		followobj = Model.Find("CamPos");
		transform.GetComponent<SmoothFollow>().enabled = true;
		transform.GetComponent<SmoothFollow>().target = followobj;
		transform.GetComponent<SmoothFollow>().distance = CamDistance;
		transform.GetComponent<SmoothFollow>().height = CamHeight;
		transform.GetComponent<SmoothFollow>().heightDamping = CamDamping;
		// The one damping value drives both height and rotation damping.
		transform.GetComponent<SmoothFollow>().rotationDamping = CamDamping;
	}
	
	/// <summary>
	/// When save is false, PlayerPrefs keep their old values, but the Cam* fields still hold
	/// whatever was edited.
	/// </summary>
	public virtual void  StopCamOptions(bool save)
	{
		CircleTrans.gameObject.SetActive(false);
		BackgroundTrans.gameObject.SetActive(true);
		if (save)
		{
			PlayerPrefs.SetFloat("CamTargetX", CamTargetX);
			PlayerPrefs.SetFloat("CamDistance", CamDistance);
			PlayerPrefs.SetFloat("CamHeight", CamHeight);
			PlayerPrefs.SetFloat("CamDamping", CamDamping);
		}
		transform.GetComponent<SmoothFollow>().enabled = false;
		transform.position = CamStartPos;
		transform.eulerAngles = CamStartRot;
		// Puts the model back at a 180° yaw instead of the zero set in StartCamOptions.
		Model.eulerAngles = new Vector3(0f, 180f, 0f);
	}
	
	/// <summary>
	/// Fills OwnedInCategory and OwnedInCategoryAmount. The branch tests the CurrentClothesPlace
	/// field, not the place argument, so that field must be set first. Accessories (place 4) are
	/// stored per kind. Other places are stored per place and filtered by the "kind:" prefix.
	/// </summary>
	public virtual void  LoadBoughtClothing(int place, int kind)
	{
		OwnedInCategory = string.Empty;
		string boughtClothing;
		if (CurrentClothesPlace == 4)
		{
			boughtClothing = SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtAccessories[kind];
			// No accessory bought for this kind means an empty category, and the split is skipped.
			if (boughtClothing == "")
			{
				OwnedInCategory = string.Empty;
				OwnedInCategoryAmount = 0;
				return;
			}
		}
		else
		{
			boughtClothing = SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtClothing[place];
		}
		string[] seperateString = boughtClothing.Split(new char[]{';'});
		if (CurrentClothesPlace == 4)
		{
			OwnedInCategory = boughtClothing;
			// The last split element is dropped from the count, so a stored "a;b;" counts as 2.
			OwnedInCategoryAmount = seperateString.Length - 1;
		}
		else
		{
			int curInCat = 0;
			// The loop stops before the final split element, which is the empty piece after the
			// trailing ';'. For example, "0:3:a:0;1:2:b:0;0:5:c:1;" with kind 0 gives
			// "0:3:a:0;0:5:c:1" and an amount of 2.
			for (int i = 0; i < seperateString.Length - 1; i++)
			{
				string searchString = kind.ToString() + ":";
				if (seperateString[i].StartsWith(searchString))
				{
					if (OwnedInCategory != string.Empty)
					{
						OwnedInCategory += ";";
					}
					OwnedInCategory += seperateString[i];
					curInCat++;
				}
			}
			OwnedInCategoryAmount = curInCat;
		}
	}
	
	/// <summary>
	/// Chooses what to show: 0 is the item currently worn, 1 is the last owned entry in the
	/// category, and 2 is the unowned default item with standard colours.
	/// </summary>
	public virtual void  ChangeToSaved(int wearing)
	{
		// This branch only sets state from the saved appearance. It makes no CustomizationScript
		// calls.
		if (wearing == 0)
		{
			// Only shirts carry a logo; place 1 reads it below.
			CurrentLogo = 0;
			if (CurrentClothesPlace == 0)
			{
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Hat;
				CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatColors;
			}
			if (CurrentClothesPlace == 1)
			{
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shirt;
				CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtColors;
				CurrentLogo = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtLogo;
			}
			if (CurrentClothesPlace == 2)
			{
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Pants;
				CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsColors;
			}
			if (CurrentClothesPlace == 3)
			{
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shoes;
				CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesColors;
			}
			if (CurrentClothesPlace == 4)
			{
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
				CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
			}
			GetAmountOfMaterials();
			if (CurrentColorString == string.Empty)
			{
				Debug.Log("This should never happen!");
				GetStandardColors();
			}
			OwnThisItem = 2;
			GetOwnedShownNumber();
		}
		// Needs at least one entry in OwnedInCategory. With none, the split has no item fields and
		// the index into splitItem fails.
		if (wearing == 1)
		{
			string[] splitData = OwnedInCategory.Split(new char[]{';'});
			string splitItemSearch;
			if (CurrentClothesPlace == 4)
			{
				// The accessory list keeps its trailing ';', so its last real entry is at Length -
				// 2. Other places have no trailing ';', so theirs is at Length - 1.
				splitItemSearch = splitData[splitData.Length - 2];
			}
			else
			{
				splitItemSearch = splitData[splitData.Length - 1];
			}
			string[] splitItem = splitItemSearch.Split(new char[]{':'});
			CurrentShownItem = UnityBuiltins.parseInt(splitItem[1]);
			CurrentColorString = splitItem[2];
			CurrentLogo = UnityBuiltins.parseInt(splitItem[3]);
			GetAmountOfMaterials();
			GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
			GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
			GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);
			OwnThisItem = 1;
			GetOwnedShownNumber();
		}
		if (wearing == 2)
		{
			CurrentShownItem = 0;
			// For accessories the default item is 1; for every other place it is 0.
			if (CurrentClothesPlace == 4)
			{
				CurrentShownItem = 1;
			}
			GetAmountOfMaterials();
			GetStandardColors();
			CurrentLogo = 0;
			GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
			GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
			GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);
			OwnThisItem = 0;
		}
	}
	
	/// <summary>
	/// Builds the "kind:item:colors:logo" key of the shown item and looks it up in the bought list.
	/// It then compares the item with the current appearance to set OwnThisItem to 2. For
	/// accessories only item and colours are compared.
	/// </summary>
	public virtual void  CheckIfOwned()
	{
		OwnThisItem = 0;
		string concatString;
		if (CurrentClothesPlace != 4)
		{
			concatString = CurrentClothesKind + ":" + CurrentShownItem + ":" + CurrentColorString + ":" + CurrentLogo;
			if (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtClothing[CurrentClothesPlace].Contains(concatString))
			{
				OwnThisItem = 1;
				GetOwnedShownNumber();
				// The worn values stay at 0 or null if the place is not 0 to 3. In that case only
				// a shown item that matches those values could reach 2.
				int wornKind = 0;
				int wornItem = 0;
				string wornColorString = null;
				int wornLogo = 0;
				if (CurrentClothesPlace == 0)
				{
					wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatKind;
					wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Hat;
					wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatColors;
					wornLogo = 0;
				}
				if (CurrentClothesPlace == 1)
				{
					wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtKind;
					wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shirt;
					wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtColors;
					wornLogo = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtLogo;
				}
				if (CurrentClothesPlace == 2)
				{
					wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsKind;
					wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Pants;
					wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsColors;
					wornLogo = 0;
				}
				if (CurrentClothesPlace == 3)
				{
					wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesKind;
					wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shoes;
					wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesColors;
					wornLogo = 0;
				}
				if (CurrentClothesKind == wornKind && CurrentShownItem == wornItem && CurrentColorString == wornColorString && CurrentLogo == wornLogo)
				{
					OwnThisItem = 2;
				}
			}
			else
			{
				OwnThisItem = 0;
			}
		}
		else
		{
			concatString = CurrentClothesKind + ":" + CurrentShownItem + ":" + CurrentColorString + ":" + CurrentLogo;
			if (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtAccessories[CurrentClothesKind].Contains(concatString))
			{
				OwnThisItem = 1;
				GetOwnedShownNumber();
				int curAccItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
				string curAccColorstring = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
				if (CurrentShownItem == curAccItem && CurrentColorString == curAccColorstring)
				{
					OwnThisItem = 2;
				}
			}
			else
			{
				OwnThisItem = 0;
			}
		}
	}
	
	/// <summary>
	/// Finds where the shown key sits among entries with the same kind prefix. This matches the
	/// index order of OwnedInCategory built for clothes. For example, in "0:3:a:0;1:2:b:0;0:5:c:1",
	/// key "0:5:c:1" gets index 1. If there is no exact match, the old value stays.
	/// </summary>
	public virtual void  GetOwnedShownNumber()
	{
		if (OwnThisItem == 0)
		{
			return;
		}
		string concatString = CurrentClothesKind + ":" + CurrentShownItem + ":" + CurrentColorString + ":" + CurrentLogo;
		string contString;
		if (CurrentClothesPlace != 4)
		{
			contString = SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtClothing[CurrentClothesPlace];
		}
		else
		{
			contString = SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtAccessories[CurrentClothesKind];
		}
		if (contString.Contains(concatString))
		{
			string[] seperateString = contString.Split(new char[]{';'});
			int curInCat = 0;
			for (int i = 0; i < seperateString.Length; i++)
			{
				if (seperateString[i].StartsWith(CurrentClothesKind + ":"))
				{
					if (seperateString[i] == concatString)
					{
						OwnedShownNumber = curInCat;
						break;
					}
					curInCat++;
				}
			}
		}
	}
	
	/// <summary>
	/// Steps through the owned entries with wrap-around. For example, with 3 entries, index 2 and
	/// dir 1 go to 0, and index 0 with any other dir goes to 2.
	/// </summary>
	public virtual void  ChangeToNext(int dir)
	{
		if (OwnThisItem == 0)
		{
			// When an unowned item is shown, this jumps to the owned entry at the current index
			// without stepping.
			if (OwnedInCategoryAmount > 0)
			{
				ChangeApp();
			}
		}
		else
		{
			if (dir == 1)
			{
				OwnedShownNumber++;
				if (OwnedShownNumber >= OwnedInCategoryAmount)
				{
					OwnedShownNumber = 0;
				}
			}
			else
			{
				OwnedShownNumber--;
				if (OwnedShownNumber < 0)
				{
					OwnedShownNumber = OwnedInCategoryAmount - 1;
				}
			}
			ChangeApp();
		}
		GetAmountOfMaterials();
	}
	
	/// <summary>
	/// Applies the entry at OwnedShownNumber to the character, including the kind it stores. It
	/// then sets OwnThisItem to 1, or to 2 when the entry equals the worn appearance.
	/// </summary>
	public virtual void  ChangeApp()
	{
		string[] splitData = OwnedInCategory.Split(new char[]{';'});
		// OwnedShownNumber must be within the entries of OwnedInCategory; ChangeToNext keeps it
		// between 0 and OwnedInCategoryAmount - 1.
		string splitItemSearch = splitData[OwnedShownNumber];
		string[] splitItem = splitItemSearch.Split(new char[]{':'});
		CurrentClothesKind = UnityBuiltins.parseInt(splitItem[0]);
		CurrentShownItem = UnityBuiltins.parseInt(splitItem[1]);
		CurrentColorString = splitItem[2];
		CurrentLogo = UnityBuiltins.parseInt(splitItem[3]);
		GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
		GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
		GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);
		OwnThisItem = 1;
		int wornKind = 0;
		int wornItem = 0;
		string wornColorString = null;
		int wornLogo = 0;
		if (CurrentClothesPlace == 0)
		{
			wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatKind;
			wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Hat;
			wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatColors;
			wornLogo = 0;
		}
		if (CurrentClothesPlace == 1)
		{
			wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtKind;
			wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shirt;
			wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtColors;
			wornLogo = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtLogo;
		}
		if (CurrentClothesPlace == 2)
		{
			wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsKind;
			wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Pants;
			wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsColors;
			wornLogo = 0;
		}
		if (CurrentClothesPlace == 3)
		{
			wornKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesKind;
			wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shoes;
			wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesColors;
			wornLogo = 0;
		}
		// Accessories compare against the worn item and colours for the same kind. Their worn logo
		// is 0, so only entries with logo 0 can reach 2.
		if (CurrentClothesPlace == 4)
		{
			wornKind = CurrentClothesKind;
			wornItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
			wornColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
			wornLogo = 0;
		}
		if (CurrentClothesKind == wornKind && CurrentShownItem == wornItem && CurrentColorString == wornColorString && CurrentLogo == wornLogo)
		{
			OwnThisItem = 2;
		}
	}
}
