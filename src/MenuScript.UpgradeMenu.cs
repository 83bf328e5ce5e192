/*
 * Runs the upgrade menu with Unity's immediate-mode GUI, driven by the integer UpgradeMenu, whose
 * decimal digits record the path taken: each submenu appends a digit, as in 1, 11, 111, 1111.
 * GUIUpgradeMenu draws the buttons for the current state and moves the state forward, and
 * BackButton moves it back one level. When a preview page is left, BackButton rereads the first
 * saved character's appearance or bike from SaveScript and reapplies it through
 * CustomizationScript, which undoes the preview. ShowBikePartTypes lists bike part types in a
 * five-row window scrolled by UpgradeLine and forms the next state by appending the part index
 * plus one. UpgradeLine, CurrentShownItem, CurrentClothesPlace, CurrentClothesKind,
 * CurrentShownColor and CurrentColorString are shared between these methods.
 */
using UnityEngine;

public partial class MenuScript : MonoBehaviour 
{
	/// <summary>
	/// Steps back one level, checking in priority order: purchase dialog, challenges, options,
	/// how-to page, and only then the upgrade menu itself. The else-if chain closes exactly one
	/// layer per call, so with a purchase and options both open the first press closes only the
	/// purchase.
	/// </summary>
	public virtual void BackButton()
	{
		// This test runs before the chain below, so when nothing is open the exit prompt toggles
		// and the final else branch still runs too, which at UpgradeMenu 0 only sets InUpgradeMenu
		// false.
		if (UpgradeMenu == 0 && InUpgradeMenu == false && ShowChallenges == false && ShowOptions == 0 && HowToPage == 0 && ShowBuy == 0) ShowExit = !ShowExit; //ha nincs benne semmilyen ablak
		
		if (ShowBuy > 0) ShowBuy = 0; //ha van vasarlas, abban visszalep is
		else if (ShowChallenges == true) {ShowChallenges = false; CurrentShownItem = 0;}
		else if (ShowOptions != 0) {if (ShowOptions == 31) StopCamOptions(true); ShowOptions = 0;} //Ha a beállítások közt vagyunk hátha a betöltős oldalon, lépjük ki
		else if (HowToPage > 0) HowToPage = 0;
		else
		{
			// State 0 is the top upgrade page, so going back from it leaves the upgrade menu
			// altogether.
			if (UpgradeMenu == 0) InUpgradeMenu = false;
			else if (UpgradeMenu == 1 || UpgradeMenu == 2 || UpgradeMenu == 3) {Model.position = MenuPosition.position; Model.rotation = MenuPosition.rotation;Model.GetComponent<Animator>().Play("Sit"); UpgradeMenu = 0;} 
			else if (UpgradeMenu == 11 || UpgradeMenu == 12 || UpgradeMenu == 13) {Model.position = CustCharacterPosition.position; Model.rotation = CustCharacterPosition.rotation; UpgradeMenu = 1;} //karakter customization menü
			else if (UpgradeMenu == 111 || UpgradeMenu == 112 || UpgradeMenu == 113 || UpgradeMenu == 114 ||UpgradeMenu == 115) {UpgradeLine = 0; Model.position = CustCharacterPosition.position; Model.rotation = CustCharacterPosition.rotation; UpgradeMenu = 11;} //vÃ¡lasztási mnüpontok
			else if (UpgradeMenu == 1111 || UpgradeMenu == 1121 || UpgradeMenu == 1131 || UpgradeMenu == 1141) 
			{
				// The four ifs cannot cascade, because each sets UpgradeMenu to a three-digit
				// value that none of the later tests match, for example 1111 becomes 111. Each
				// restores the saved item, kind and colours of character 0 and drops the previewed
				// ones. CurrentClothesPlace still holds the 0 to 3 set when the clothing list was
				// entered.
				if (UpgradeMenu == 1111) {UpgradeMenu = 111;CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Hat; CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatKind; CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatColors;
				// The item is swapped before its colour is set, so the colour string applies to
				// the restored item and not to the preview.
				GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem); GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString); CurrentShownColor = 0;}
				if (UpgradeMenu == 1121) {UpgradeMenu = 112; 
				// Shirts carry a logo as well, so the shirt branch also reads ShirtLogo and
				// reapplies it with ChangeLogo.
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shirt; CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtKind; CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtColors; CurrentLogo = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtLogo;
				GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem); GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString); GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);CurrentShownColor = 0;}
				if (UpgradeMenu == 1131) {UpgradeMenu = 113;CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Pants; CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsKind; CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsColors;
				GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem); GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString); CurrentShownColor = 0;}
				if (UpgradeMenu == 1141) {UpgradeMenu = 114;CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.Shoes; CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesKind; CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesColors;
				GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem); GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);CurrentShownColor = 0;}
				// Resetting UpgradeLine scrolls the clothing list back to its top for whichever of
				// the four branches ran.
				UpgradeLine = 0;
			}
			else if (UpgradeMenu == 121 || UpgradeMenu == 122) {CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairCut; GetComponent<CustomizationScript>().ChangeHairCut(CurrentShownItem);CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairColor; GetComponent<CustomizationScript>().ChangeHairColor(CurrentShownItem);UpgradeMenu = 12;  UpgradeLine = 0; CurrentShownColor = 0;} //hajvaltozokbol visszalepes
			else if (UpgradeMenu == 131 || UpgradeMenu == 132) {UpgradeMenu = 13; UpgradeLine = 0;} 
			else if (UpgradeMenu == 1151) {CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind]; CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
			// Accessories always use place 4, and CurrentClothesKind indexes the
			// AccessoriesEnabled and AccessoriesColors arrays. The colour is reapplied only when
			// the restored item is nonzero.
			GetComponent<CustomizationScript>().ChangeItem(4, CurrentClothesKind, CurrentShownItem); if (CurrentShownItem != 0) GetComponent<CustomizationScript>().ChangeItemColor(4, CurrentClothesKind, CurrentShownItem, CurrentColorString);
			// CurrentClothesKind is cleared only after it has served as the array index above, so
			// these two lines must keep this order.
			CurrentClothesKind = 0; Model.position = CustCharacterPosition.position; Model.rotation = CustCharacterPosition.rotation; UpgradeMenu = 115;  UpgradeLine = 0;} //kiegeszito menu
			else if (UpgradeMenu == 21) UpgradeMenu = 2;
			else if (UpgradeMenu == 22) UpgradeMenu = 2;
			else if (UpgradeMenu == 211) {CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteer; GetComponent<CustomizationScript>().ChangeBikePart(0, CurrentShownItem); UpgradeMenu = 21;}
			else if (UpgradeMenu == 212) {CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeFrontTube; GetComponent<CustomizationScript>().ChangeBikePart(1, CurrentShownItem); UpgradeMenu = 21;}
			else if (UpgradeMenu == 213) {CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTube; GetComponent<CustomizationScript>().ChangeBikePart(2, CurrentShownItem); UpgradeMenu = 21;}
			else if (UpgradeMenu == 220) {UpgradeMenu = 22; 
			// Places 0 and 1 have their own saved fields, and places 2 to 9 read
			// BikeMainMatsColors at place minus 2; for example place 5, Pedals, reads index 3. The
			// mapping matches the Paint Bike buttons in GUIUpgradeMenu.
			if (CurrentClothesPlace == 0) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteerColor;
			if (CurrentClothesPlace == 1) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTubeColor;
			if (CurrentClothesPlace == 2) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[0];
			if (CurrentClothesPlace == 3) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[1];
			if (CurrentClothesPlace == 4) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[2];
			if (CurrentClothesPlace == 5) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[3];
			if (CurrentClothesPlace == 6) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[4];
			if (CurrentClothesPlace == 7) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[5];
			if (CurrentClothesPlace == 8) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[6];
			if (CurrentClothesPlace == 9) CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[7];
			// The saved colour is reapplied to undo the preview, and then both the colour and the
			// place are cleared for the next paint choice.
			GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace, CurrentShownColor); CurrentShownColor = 0; CurrentClothesPlace = 0;}
			// Runs after whichever upgrade branch matched, including state 0 and any value that no
			// branch lists.
			UpgradeLine = 0;
		}
	}
		
		
	/// <summary>
	/// Draws the frame and close button, then tests UpgradeMenu with separate ifs rather than
	/// else-ifs. A click that changes the state can therefore draw the next page in the same pass;
	/// for example, clicking Bike Parts at state 2 sets 21, and ShowBikePartTypes is drawn further
	/// down right away.
	/// </summary>
	public virtual void GUIUpgradeMenu()
	{
		// While a purchase is shown, every control below is greyed out and ignores clicks;
		// GUI.enabled is turned back on at the end of the method.
		if (ShowBuy > 0) GUI.enabled = false;
		GUIConstantFrame("Upgrade");
		// The close icon goes back one level through BackButton; it does not leave the menu in one
		// step.
		if (GUI.Button(new Rect(Screen.width * 0.87f, Screen.height * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), GUIScript.Singleton.YellowClose, GUIStyle.none)) BackButton();
		if (UpgradeMenu == 0) // Opciók
		{
			// Button rectangles are fractions of the screen size, so the layout scales with
			// resolution.
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.08f), "Character"))
			{
				UpgradeMenu = 1;
				Model.position = CustCharacterPosition.position;
				Model.rotation = CustCharacterPosition.rotation;		
				// Entering a submenu plays "Stand"; BackButton moves the model back to
				// MenuPosition and plays "Sit" when it returns to state 0.
				Model.GetComponent<Animator>().Play("Stand");
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.08f), "Bike"))
			{
				Model.position = CustBikePosition.position;
				Model.rotation = CustBikePosition.rotation;
				Model.GetComponent<Animator>().Play("Stand");
				UpgradeMenu = 2;
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.08f), "Skills"))
			{
				GetSkillsInfo(true);
				UpgradeMenu = 3;
			}
		}
		if (UpgradeMenu == 1) //karakter option
		{
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.08f), "Clothing")) UpgradeMenu = 11;
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.08f), "Hair"))
			{
				Model.position = HairPosition.position;
				Model.rotation = HairPosition.rotation;
				UpgradeMenu = 12;
			}
		}
		if (UpgradeMenu == 11) //ruhak option
		{
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.08f), "Hats"))
			{
				UpgradeMenu = 111;
				Model.position = HairPosition.position;
				Model.rotation = HairPosition.rotation;
				// CurrentClothesPlace is set to 0 to 3 for hats, shirts, pants and shoes;
				// GUICreateItem and BackButton pass it on to CustomizationScript.
				CurrentClothesPlace = 0;
				
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.4f, Screen.width * 0.3f, Screen.height * 0.08f), "Shirts"))
			{
				UpgradeMenu = 112;
				Model.position = ShirtPosition.position;
				Model.rotation = ShirtPosition.rotation;
				CurrentClothesPlace = 1;
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.08f), "Pants"))
			{
				UpgradeMenu = 113;
				Model.position = PantsPosition.position;
				Model.rotation = PantsPosition.rotation;
				CurrentClothesPlace = 2;
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.6f, Screen.width * 0.3f, Screen.height * 0.08f), "Shoes"))
			{
				UpgradeMenu = 114;
				Model.position = ShoesPosition.position;
				Model.rotation = ShoesPosition.rotation;
				CurrentClothesPlace = 3;
			}
			
			// Accessories neither moves the model nor sets a place here; place 4 is set each pass
			// once state 1151 is reached.
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.7f, Screen.width * 0.3f, Screen.height * 0.08f), "Accessories")) UpgradeMenu = 115;
		}
		
		// States 111 to 114 share one list view, and CurrentClothesPlace set above tells them
		// apart.
		if (UpgradeMenu == 111) ShowDifferentClothesTypes();
		if (UpgradeMenu == 112) ShowDifferentClothesTypes();
		if (UpgradeMenu == 113) ShowDifferentClothesTypes();
		if (UpgradeMenu == 114) ShowDifferentClothesTypes();
		if (UpgradeMenu == 115) ShowDifferentAccessoriesTypes();
		// CurrentClothesPlace is forced to 4 on every pass, before the item editor is drawn.
		if (UpgradeMenu == 1151) {CurrentClothesPlace = 4; GUICreateItem();}
		if (UpgradeMenu == 1111) GUICreateItem();
		if (UpgradeMenu == 1121) GUICreateItem();
		if (UpgradeMenu == 1131) GUICreateItem();
		if (UpgradeMenu == 1141) GUICreateItem();
		
		if (UpgradeMenu == 12) //haj
		{
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.08f), "Hair Cut"))
			{
				// The list is scrolled so that the current haircut sits four rows below the first
				// row shown.
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairCut;
				// For example, haircut 7 gives UpgradeLine 3; haircut 2 gives minus 2, which is
				// clamped to 0.
				UpgradeLine = CurrentShownItem - 4; 
				if (UpgradeLine < 0) UpgradeLine = 0;
				UpgradeMenu = 121;
				
			}
			
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.08f), "Hair Color")) 
			{
				CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairColor;
				UpgradeMenu = 122;
				
			}
		}
		
		if (UpgradeMenu == 121) ShowHairKinds();
		if (UpgradeMenu == 122) ShowHairColors();
		if (UpgradeMenu == 2) //robogtathato dolgok meno
		{
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.08f), "Bike Parts"))UpgradeMenu = 21;
			if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.5f, Screen.width * 0.3f, Screen.height * 0.08f), "Paint Bike")) UpgradeMenu = 22;
		}
		if (UpgradeMenu == 21) ShowBikePartTypes();
		if (UpgradeMenu == 22) //bicikli vÃ¡lasztÃ¡sa
		{
			if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.30f, Screen.width * 0.22f, Screen.height * 0.08f), "Handlebar & Forks"))
			{
				// Each paint button records a place from 0 to 9 and loads that part's saved colour
				// as the start value for GUIPaintBike.
				CurrentClothesPlace = 0;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteerColor;
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.40f, Screen.width * 0.22f, Screen.height * 0.08f), "Frame")) 
			{
				CurrentClothesPlace = 1;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTubeColor;
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.50f, Screen.width * 0.22f, Screen.height * 0.08f), "Pegs")) 
			{
				CurrentClothesPlace = 2;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[0];
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.60f, Screen.width * 0.22f, Screen.height * 0.08f), "Seat & Grips")) 
			{
				CurrentClothesPlace = 3;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[1];
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.52f, Screen.height * 0.70f, Screen.width * 0.22f, Screen.height * 0.08f), "Spokes & Chain")) 
			{
				CurrentClothesPlace = 4;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[2];
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.76f, Screen.height * 0.30f, Screen.width * 0.22f, Screen.height * 0.08f), "Pedals")) 
			{
				CurrentClothesPlace = 5;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[3];
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.76f, Screen.height * 0.40f, Screen.width * 0.22f, Screen.height * 0.08f), "Crank & Hubs")) 
			{
				CurrentClothesPlace = 6;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[4];
				
			}
			if (GUI.Button(new Rect(Screen.width * 0.76f, Screen.height * 0.50f, Screen.width * 0.22f, Screen.height * 0.08f), "Stem")) 
			{
				CurrentClothesPlace = 7;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[5];
			}
			if (GUI.Button(new Rect(Screen.width * 0.76f, Screen.height * 0.60f, Screen.width * 0.22f, Screen.height * 0.08f), "Tires")) 
			{
				CurrentClothesPlace = 8;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[6];
			}
			if (GUI.Button(new Rect(Screen.width * 0.76f, Screen.height * 0.70f, Screen.width * 0.22f, Screen.height * 0.08f), "Rims")) 
			{
				CurrentClothesPlace = 9;
				UpgradeMenu = 220;
				CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[7];
			}
		}
		// State 220 covers all ten paintable parts, and CurrentClothesPlace says which one is
		// being painted.
		if (UpgradeMenu == 220) GUIPaintBike();
		if (UpgradeMenu == 211 || UpgradeMenu == 212 || UpgradeMenu == 213) ShowBikeParts();
		if (UpgradeMenu == 3) GUISkaterSkills();
		
		// GUI is re-enabled so that drawing after this method is not left greyed out by the
		// purchase check.
		GUI.enabled = true;
		
	}
	
	/// <summary>
	/// Draws a background box, up and down arrows, and at most five part-type buttons starting at
	/// UpgradeLine. Choosing one moves UpgradeMenu from 21 to 211, 212 or 213.
	/// </summary>
	public virtual void ShowBikePartTypes()
	{
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Box(new Rect(Screen.width * 0.61f, Screen.height * 0.25f, Screen.width * 0.32f, Screen.height * 0.6f),"");
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		// The button call comes first in the condition, so the arrow is always drawn, and the
		// bound is checked only on a click; UpgradeLine never goes below 0.
		if (GUI.Button(new Rect(Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.25f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteUp, GUIStyle.none) && UpgradeLine > 0) UpgradeLine--;
		// The upper bound is Length minus 5, so the last scroll position shows the final five
		// types; with 7 types UpgradeLine stops at 2 and shows rows 2 to 6. With fewer than five
		// types the bound is negative and the arrow never moves.
		if (GUI.Button(new Rect(Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.77f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteDown, GUIStyle.none) && UpgradeLine < GetComponent<CustomizationScript>().AllBikeParts.BikeParts.Length-5) UpgradeLine++;
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		float yPos = Screen.height * 0.33f;
		
		
		// The window covers indices UpgradeLine to UpgradeLine plus 4.
		for (int i = UpgradeLine; i < UpgradeLine + 5; i++)
		{
			// Stops early when fewer than five types remain after UpgradeLine.
			if (i >= GetComponent<CustomizationScript>().AllBikeParts.BikeParts.Length) break;
			if (GUI.Button(new Rect(Screen.width * 0.63f, yPos, Screen.width * 0.28f, Screen.height * 0.08f), GetComponent<CustomizationScript>().AllBikeParts.BikeParts[i].TypeName))
			{
				LoadBoughtBikeParts(i.ToString());
				// The index plus one is appended as a decimal digit; for example state 21 with i
				// equal to 2 becomes 213, which BackButton and ShowBikeParts handle.
				UpgradeMenu = int.Parse(UpgradeMenu.ToString() + (i+1).ToString());
				// Only indices 0 to 2 load a saved part here; any other index leaves
				// CurrentShownItem at its previous value.
				if (i == 0) CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteer;
				if (i == 1) CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeFrontTube;
				if (i == 2) CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTube;
				// The same scrolling rule as for haircuts: saved part 6 gives UpgradeLine 2, and
				// anything below 4 gives 0.
				UpgradeLine = CurrentShownItem - 4; 
				if (UpgradeLine < 0) UpgradeLine = 0;
				// The index is kept in CurrentClothesPlace, and BackButton passes it as
				// ChangeBikePart's first argument (0, 1 or 2).
				CurrentClothesPlace = i;
			}
			// Rows are spaced 0.08 of the screen height apart from 0.33, so the fifth row spans
			// 0.65 to 0.73, clear of the down arrow at 0.77.
			yPos += Screen.height * (0.08f);
		}
		
		// The default skin is restored so that GUI drawn later in the same pass does not inherit
		// MyGUISkin5.
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
	}
}
