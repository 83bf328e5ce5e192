/*
 * Draws the immediate-mode menu panels for choosing and buying bike parts, painting bike parts,
 * picking clothing types and paging through the how-to screens, plus helpers that count
 * recolorable materials and build a comma-separated colour string. Every panel is rebuilt on each
 * GUI pass, and clicks only change shared MenuScript fields such as UpgradeLine (scroll offset),
 * CurrentShownItem, CurrentShownColor, UpgradeMenu and HowToPage, or record a pending purchase in
 * AboutToBuy, AboutToBuyPrice and ShowBuy. Catalogue data comes from the CustomizationScript on
 * the same object, and owned or equipped state comes from the first saved character in
 * SaveScript.Singleton.TempData. Each panel switches skins with ChangeSkin before each group of
 * controls and ends on MyGUISkin. GetAmountOfMaterials sets CurrentColorAmounts, which
 * GetStandardColors and ChangeColorString both read, so it has to run before them.
 */
using UnityEngine;
using System;

public partial class MenuScript : MonoBehaviour {

	/// <summary>
	/// Lists the parts for slot CurrentClothesPlace five at a time in a scrolling column, marks
	/// each part as priced, owned or equipped, and draws one action button for the selected part.
	/// </summary>
	public virtual void ShowBikeParts() {
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Box(new Rect(Screen.width*0.61f, Screen.height*0.25f, Screen.width*0.32f, Screen.height*0.6f), string.Empty);
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		// The up arrow moves the five-row window back one row and stops at row 0.
		if (GUI.Button (new Rect (Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.25f, Screen.height*0.08f, Screen.height*0.08f), GUIScript.Singleton.WhiteUp, GUIStyle.none)) if (UpgradeLine > 0) UpgradeLine--;
		// The down arrow only scrolls while UpgradeLine < Length - 5, so the last window ends on
		// the last part. With 8 parts, UpgradeLine stops at 3 and the window shows parts 3 to 7.
		// With fewer than 5 parts the limit is negative and the list never scrolls.
		if (GUI.Button (new Rect (Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.77f, Screen.height*0.08f, Screen.height*0.08f), GUIScript.Singleton.WhiteDown, GUIStyle.none)) if (UpgradeLine < GetComponent<CustomizationScript>().AllBikeParts.BikeParts[CurrentClothesPlace].BikeObj.Length - 5) UpgradeLine++;

		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.022f);
		float yPos = Screen.height * 0.33f;
		int Length = GetComponent<CustomizationScript>().AllBikeParts.BikeParts[CurrentClothesPlace].BikeObj.Length;

		// Rows begin at 0.33 of screen height and move down 0.08 each, so five rows fill the boxed
		// area down to the down arrow.
		for (int i = UpgradeLine; i < UpgradeLine+5; i++) { //makes 5 option buttons
			if (i >= Length) break; //won't make buttons for more than exists
			// The selected row is drawn with MyGUISkin4. The skin goes back to MyGUISkin5 at the
			// end of every row, so only this row is highlighted.
			if (CurrentShownItem == i) ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.022f);
			// Labels are numbered from 1, so part index 0 shows as "TypeName 1".
			string clothname = GetComponent<CustomizationScript>().AllBikeParts.BikeParts[CurrentClothesPlace].TypeName + " " + (i+1);
			GUI.skin.button.alignment = TextAnchor.MiddleLeft;
		if (GUI.Button (new Rect (Screen.width * 0.63f, yPos, Screen.width * 0.28f, Screen.height*0.08f), clothname)) {
			// A click previews the part on the bike and selects it. Ownership and money are not
			// touched here.
			GetComponent<CustomizationScript>().ChangeBikePart(CurrentClothesPlace, i);
				CurrentShownItem = i;
			}
			
			// IsThisBought is indexed by part index, so it needs at least Length entries for the
			// current slot.
			if (!IsThisBought[i]) {
			if (CurrentShownItem == i) { //the selected one
				// For the selected unowned part, the yellow coin and its price label use
				// MyGUISkin. Other rows use the white coin and keep MyGUISkin5.
				ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
					GUI.DrawTexture(new Rect(Screen.width*0.92f - Screen.height*0.073f, yPos + Screen.height*0.01f, Screen.height*0.06f, Screen.height*0.06f), GUIScript.Singleton.YellowMoneyIcon);
				} else GUI.DrawTexture(new Rect(Screen.width*0.92f - Screen.height*0.073f, yPos + Screen.height*0.01f, Screen.height*0.06f, Screen.height*0.06f), GUIScript.Singleton.WhiteMoneyIcon);
				GUI.Label (new Rect (Screen.width * 0.8f, yPos + Screen.height*0.02f, Screen.width*0.1f, Screen.height*0.08f), GetComponent<CustomizationScript>().AllBikeParts.BikeParts[CurrentClothesPlace].Prices[i].ToString());
			} else { //already bought
				Texture2D ActiveSign = null;
				// Reads the equipped index for this slot: BikeSteer for slot 0, BikeFrontTube for
				// 1 and BikeMainTube for 2. Any other slot falls back to BikeSteer.
				int EquippedBikePart = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteer;
				if (CurrentClothesPlace == 1) EquippedBikePart = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeFrontTube;
				if (CurrentClothesPlace == 2) EquippedBikePart = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTube;

				// Picks one of four icons. Yellow or white depends on whether the row is selected,
				// and Check or Check2 depends on whether this part is the equipped one.
				if (CurrentShownItem == i) if (i == EquippedBikePart) ActiveSign = GUIScript.Singleton.YellowCheck; else ActiveSign = GUIScript.Singleton.YellowCheck2; else if (i == EquippedBikePart) ActiveSign = GUIScript.Singleton.WhiteCheck; else ActiveSign = GUIScript.Singleton.WhiteCheck2;
				GUI.DrawTexture(new Rect(Screen.width*0.92f - Screen.height*0.073f, yPos + Screen.height*0.01f, Screen.height*0.06f, Screen.height*0.06f), ActiveSign);
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.022f);
			yPos += Screen.height*0.08f;
		}

		// The action label is "Equip" for an owned part and "Buy" otherwise. If the part is
		// unowned and the first character's money is below its price, CanAfford turns false and
		// MyGUISkin6 is used.
		ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		string ButtonsDisplay = "Buy";
		bool CanAfford = true;
		// A negative CurrentShownItem means nothing is selected, and then no action button is
		// drawn.
		if (CurrentShownItem >= 0) {
			if (IsThisBought[CurrentShownItem]) ButtonsDisplay = "Equip"; 
			else if (SaveScript.Singleton.TempData.AllSavedCharacters [0].Money < GetComponent<CustomizationScript> ().AllBikeParts.BikeParts [CurrentClothesPlace].Prices [CurrentShownItem]) {
				CanAfford = false;
				ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
			}
		// With "Buy", a click does nothing unless the part is affordable. "Equip" calls
		// SaveAppearance on the CustomizationScript.
		if (GUI.Button (new Rect (Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), ButtonsDisplay)) {
			if (ButtonsDisplay == "Buy") {
				if (CanAfford) {
					// AboutToBuy encodes slot and part as "slot-index", for example "2-4" for slot
					// 2 part 4. ShowBuy is set to 20, and no money is spent in this method.
					AboutToBuy = CurrentClothesPlace + "-" + CurrentShownItem;
					AboutToBuyPrice = GetComponent<CustomizationScript>().AllBikeParts.BikeParts[CurrentClothesPlace].Prices[CurrentShownItem];
					ShowBuy = 20;
				}
			}
			else GetComponent<CustomizationScript>().SaveAppearance();
				}
		} else ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);

		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
	}

	/// <summary>
	/// Shows a paint panel for the part slot in CurrentClothesPlace: a title, a wrapping carousel
	/// of colour swatches, the price, and a Paint button.
	/// </summary>
	public virtual void GUIPaintBike() {
		GUI.Box(new Rect(Screen.width*0.45f, Screen.height*0.3f, Screen.width*0.52f, Screen.height*0.45f), string.Empty);
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
		// Each slot scales the base price of the shown colour. With a base of 100: handlebar and
		// frame cost 300, pegs 200, seat and pedals 75, stem 50. Slots 4, 6, 8 and 9 keep 100. The
		// int cast truncates, so a base of 5 at 0.75 gives 3.
		int Price = GetComponent<CustomizationScript>().AllColorPrices[CurrentShownColor];
		string title = "Change color of ";
		int CurrentSet = 0;

		if (CurrentClothesPlace == 0) {
			title += "Handlebar & Forks";
			Price = (int)(Price*3);
			// CurrentSet holds the colour already saved for this slot. The Paint button compares
			// it with the shown colour further down.
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteerColor;
		} else if (CurrentClothesPlace == 1) {
			title += "Frame";
			Price = (int)(Price*3);
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTubeColor;
		} else if (CurrentClothesPlace == 2) {
			title += "Pegs";
			Price = (int)(Price*2);
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[0];
		} else if (CurrentClothesPlace == 3) {
			title += "Seat & Grips";
			Price = (int)(Price*0.75f);
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[1];
		} else if (CurrentClothesPlace == 4) {
			title += "Spokes & Chain";
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[2];
		} else if (CurrentClothesPlace == 5) {
			title += "Pedals";
			Price = (int)(Price*0.75f);
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[3];
		} else if (CurrentClothesPlace == 6) {
			title += "Crank & Hubs";
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[4];
		} else if (CurrentClothesPlace == 7) {
			title += "Stem";
			Price = (int)(Price*0.5f);
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[5];
		} else if (CurrentClothesPlace == 8) {
			title += "Tires";
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[6];
		} else if (CurrentClothesPlace == 9) {
			title += "Rims";
			CurrentSet = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[7];
		}
		GUI.Label(new Rect(Screen.width*0.5f, Screen.height*0.35f, Screen.width*0.45f, Screen.height*0.2f), title);

		// RepeatButton reports true on every pass while held, so the 0.2 s check on LastChangeTime
		// limits held arrows to about five steps a second. Stepping below 0 wraps to the last
		// colour.
		if (GUI.RepeatButton (new Rect (Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none)) { if (Time.time > LastChangeTime + 0.2f) { LastChangeTime = Time.time; CurrentShownColor--; if (CurrentShownColor < 0) CurrentShownColor += GetComponent<CustomizationScript>().AllColorTextures.Length; GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace, CurrentShownColor); }}
		// Stepping past the last colour wraps to 0. Each step also previews the colour on the
		// bike.
		if (GUI.RepeatButton (new Rect (Screen.width * 0.92f, Screen.height * 0.5f, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none)) { if (Time.time > LastChangeTime + 0.2f) { LastChangeTime = Time.time; CurrentShownColor++; if (CurrentShownColor >= GetComponent<CustomizationScript>().AllColorTextures.Length) CurrentShownColor -= GetComponent<CustomizationScript>().AllColorTextures.Length; GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace, CurrentShownColor); }}

		// AllColorTextures[0] is drawn as a frame behind the middle swatch. Slot 3 starts at 0.51
		// + 3 × 0.05857 = 0.68571 of screen width. This texture starts 0.005 earlier and is 0.01
		// wider, so it sticks out 0.005 on each side.
		GUI.DrawTexture(new Rect(Screen.width*0.68071f, Screen.height*0.5f - Screen.width*0.005f, Screen.width*0.05857f, Screen.width*0.05857f), GetComponent<CustomizationScript>().AllColorTextures[0]);
		float xPos = Screen.width * 0.51f;
		for (int i = 0; i < 7; i++) { //color buttons
			float size = Screen.width * 0.04857f; 
			// Slot 3 is the current colour, and slots 0 to 6 show offsets -3 to +3. One add or
			// subtract of the length wraps the index, which needs at least three textures. With 10
			// colours and CurrentShownColor 1, slot 0 gives -2, which wraps to 8.
			int index = CurrentShownColor + i - 3;
			if (index >= GetComponent<CustomizationScript>().AllColorTextures.Length) index -= GetComponent<CustomizationScript>().AllColorTextures.Length;
			else if (index < 0) index += GetComponent<CustomizationScript>().AllColorTextures.Length;
			
			// An invisible button over each swatch jumps straight to that colour and previews it.
			if (GUI.Button(new Rect(xPos, Screen.height*0.5f, size, size), string.Empty, GUIStyle.none)) {
				CurrentShownColor = index;
				GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace, CurrentShownColor);
			}

			GUI.DrawTexture(new Rect(xPos, Screen.height*0.5f, size, size), GetComponent<CustomizationScript>().AllColorTextures[index]);
			xPos += size + Screen.width * 0.01f;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		
		// The cost shows in red with a minus sign. The "n0" format groups thousands, so 1500 shows
		// as "-1,500" in an English culture. Label alignment and GUI colour are put back
		// afterwards.
		if (Price > 0) {
			Color MyCol = GUI.color;
			GUI.color = Color.red;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label(new Rect(Screen.width*0.555f, Screen.height*0.13f, Screen.width*0.15f, Screen.height*0.08f), "-"+ Price.ToString("n0"));
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.color = MyCol;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		// Paint is greyed out when the first character cannot afford it or when the shown colour
		// is already the saved one. GUI.enabled is reset right after the button so later controls
		// stay active.
		if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < Price || CurrentSet == CurrentShownColor) {
			ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
			GUI.enabled = false;
		}
		if (GUI.Button (new Rect (Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), "Paint")) {
			// ShowBuy is set to 220 here, not the 20 used for parts.
			AboutToBuyPrice = Price;
			ShowBuy = 220;
		}
		GUI.enabled = true;
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
	}

	public virtual void ShowDifferentClothesTypes() {//display type of clothes in a tier
		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Box(new Rect(Screen.width*0.61f, Screen.height*0.25f, Screen.width*0.32f, Screen.height*0.6f), string.Empty);
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		//scrolling up and down
		if (GUI.Button (new Rect (Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.25f, Screen.height*0.08f, Screen.height*0.08f), GUIScript.Singleton.WhiteUp, GUIStyle.none)) if (UpgradeLine > 0) UpgradeLine--;
		// Same scroll limit as the bike parts list, applied to the clothing kinds for the current
		// gender and slot.
		if (GUI.Button (new Rect (Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.77f, Screen.height*0.08f, Screen.height*0.08f), GUIScript.Singleton.WhiteDown, GUIStyle.none)) if (UpgradeLine < GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds.Length - 5) UpgradeLine++;

		ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		float yPos = Screen.height * 0.33f;
		for (int i = UpgradeLine; i < UpgradeLine+5; i++) { //makes 5 option buttons
			if (i >= GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds.Length) break; //won't make buttons for more than exists
			// Each row's label is the kind's Name. A click is handled by the if/else below.
			if (GUI.Button (new Rect (Screen.width * 0.63f, yPos, Screen.width * 0.28f, Screen.height*0.08f), GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[i].Name)) 
				if (CurrentClothesPlace == 0 && i == 0) {
					// Slot 0 kind 0 is a special case. It calls ChangeItem(0, 0, 0), saves the
					// appearance at once and opens no sub-menu.
					GetComponent<CustomizationScript>().ChangeItem(0, 0, 0);
					GetComponent<CustomizationScript>().SaveAppearance();
				} else {
					// Any other kind becomes CurrentClothesKind and its ownership is loaded.
					// OwnedInCategoryAmount is read after this call.
					CurrentClothesKind = i;
					LoadBoughtClothing(CurrentClothesPlace, CurrentClothesKind);

					// Reads the worn kind for this slot: hat for 0, shirt for 1, pants for 2,
					// shoes for 3. Other slots fall back to HatKind.
					int CurrentMainClothes = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HatKind;
					if (CurrentClothesPlace == 1) CurrentMainClothes = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShirtKind;
					if (CurrentClothesPlace == 2) CurrentMainClothes = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.PantsKind;
					if (CurrentClothesPlace == 3) CurrentMainClothes = SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.ShoesKind;

					// ChangeToSaved gets 0 if this kind is the one worn, 1 if anything in the
					// category is owned, and 2 otherwise.
					if (i == CurrentMainClothes) ChangeToSaved(0);
					else if (OwnedInCategoryAmount > 0) ChangeToSaved(1);
					else ChangeToSaved(2);
					// Appends the digit 1 to UpgradeMenu, so 3 becomes 31. The menu depth is held
					// as a string of digits.
					UpgradeMenu = int.Parse(UpgradeMenu.ToString() + "1");
				}
			yPos += Screen.height*0.08f;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
	}

	/// <summary>
	/// Replaces entry spot in the comma-separated CurrentColorString and rebuilds it from its first
	/// CurrentColorAmounts entries. ","[0] is the char ','. With "1,2,3", spot 1 and newcol 7, the
	/// result is "1,7,3". A spot outside the range leaves the values unchanged, and entries beyond
	/// CurrentColorAmounts are dropped.
	/// </summary>
	public virtual void ChangeColorString(int spot, int newcol) {
		string[] splitColor = CurrentColorString.Split(","[0]);
		CurrentColorString = string.Empty;
		for (int i = 0; i < CurrentColorAmounts; i++) {
			if (i == spot) splitColor[i] = newcol.ToString();
			// A comma goes before every entry except the first, so there is no leading or trailing
			// comma.
			if (i != 0) CurrentColorString += ",";
			CurrentColorString += splitColor[i].ToString();
		} 
	}

	/// <summary>
	/// Counts how many materials on the shown clothing item can be recoloured and stores the count
	/// in CurrentColorAmounts.
	/// </summary>
	public virtual void GetAmountOfMaterials() {
		Renderer AllRendererLocal;
		// Slot 4 takes its item from AccessoriesPlaces indexed by CurrentClothesKind, and the
		// other slots take it from ClothesPlaces. Both pick the variant with CurrentShownItem.
		if (CurrentClothesPlace!=4) AllRendererLocal = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes[CurrentShownItem].GetComponent<Renderer>(); //get all renderers of clothing
		else AllRendererLocal = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes[CurrentShownItem].GetComponent<Renderer>();
		
		int length = AllRendererLocal.sharedMaterials.Length;
		int PureMat = 0;
		for (int i = 0; i < length; i++) { //go through each material
			string name = AllRendererLocal.sharedMaterials[i].name;
			// Names containing "Logo" or "Body" never count. Names containing "stitch" are skipped
			// except in slots 0 and 3, where they count. The matching is case-sensitive. For
			// materials Body, Shirt and stitch, slot 1 gives 1 and slot 0 gives 2.
			if (name.Contains("Logo") || name.Contains("Body") || (CurrentClothesPlace != 0 && CurrentClothesPlace != 3 && name.Contains("stitch"))) continue;
			PureMat++;//checking for nonrecolorable materials
		}

		CurrentColorAmounts = PureMat;
	}

	/// <summary>
	/// Builds the default colour string with one ascending entry per recolourable material, up to
	/// four. A count of 0 or 1 gives "1", 3 gives "1,2,3", and anything above 4 still gives
	/// "1,2,3,4".
	/// </summary>
	public virtual void GetStandardColors() {
		CurrentColorString = "1";
		if (CurrentColorAmounts > 1) CurrentColorString += ",2";
		if (CurrentColorAmounts > 2) CurrentColorString += ",3";
		if (CurrentColorAmounts > 3) CurrentColorString += ",4";
	}



	/// <summary>
	/// Draws one of four how-to pages, picked by HowToPage. A value of 0 means the overlay is
	/// closed.
	/// </summary>
	public virtual void GUIHowToPage() { //how-to pages
		// GUI.enabled is reset first, so a disabled state left by another panel does not grey out
		// this overlay.
		GUI.enabled = true;
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.03f);
		GUI.Box (new Rect (Screen.width * 0.05f, Screen.height * 0.12f, Screen.width * 0.9f, Screen.height * 0.86f), string.Empty);
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.022f);
		// Centres the caption boxes that pages 1 and 2 place over their pictures. This alignment
		// is not reset at the end.
		GUI.skin.box.alignment = TextAnchor.MiddleCenter;
		// The close button sets HowToPage to 0. The arrows step between pages 1 and 4 and stop at
		// either end.
		if (GUI.Button (new Rect (Screen.width * 0.92f, Screen.height * 0.09f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
			HowToPage = 0; 
		if (GUI.Button (new Rect (Screen.width * 0.06f, Screen.height * 0.49f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none))
			if (HowToPage > 1) HowToPage--; 
		if (GUI.Button (new Rect (Screen.width * 0.94f - Screen.height * 0.09f, Screen.height * 0.49f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none))
			if (HowToPage < 4) HowToPage++;

		// Four page dots are spaced 0.044 of screen height apart around the centre, and the
		// current page's dot is yellow.
		Texture2D pageDot = GUIScript.Singleton.CirclePageGrey;
		if (HowToPage == 1) pageDot = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect (Screen.width * 0.5f + Screen.height * -0.078f, Screen.height * 0.93f, Screen.height * 0.023f, Screen.height * 0.023f), pageDot);
		pageDot = GUIScript.Singleton.CirclePageGrey;
		if (HowToPage == 2) pageDot = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect (Screen.width * 0.5f + Screen.height * -0.034f, Screen.height * 0.93f, Screen.height * 0.023f, Screen.height * 0.023f), pageDot);
		pageDot = GUIScript.Singleton.CirclePageGrey;
		if (HowToPage == 3) pageDot = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect (Screen.width * 0.5f + Screen.height * 0.01f, Screen.height * 0.93f, Screen.height * 0.023f, Screen.height * 0.023f), pageDot);
		pageDot = GUIScript.Singleton.CirclePageGrey;
		if (HowToPage == 4) pageDot = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect (Screen.width * 0.5f + Screen.height * 0.054f, Screen.height * 0.93f, Screen.height * 0.023f, Screen.height * 0.023f), pageDot);

		// Pages 1 and 2 lay labelled boxes over the picture to name the controls. Pages 3 and 4
		// are just images.
		if (HowToPage == 1) {
			GUI.DrawTexture(new Rect (Screen.width * 0.12f, Screen.height * 0.14f, Screen.width * 0.76f, Screen.height * 0.76f), GUIScript.Singleton.HowToPage1);
			GUI.Box(new Rect (Screen.width * 0.13f, Screen.height * 0.22f, Screen.width * 0.15f, Screen.height * 0.08f), "Time Left");
			GUI.Box(new Rect (Screen.width * 0.425f, Screen.height * 0.22f, Screen.width * 0.15f, Screen.height * 0.08f), "Score");
			GUI.Box(new Rect (Screen.width * 0.72f, Screen.height * 0.22f, Screen.width * 0.15f, Screen.height * 0.08f), "Pause/Menu");

			GUI.Box(new Rect (Screen.width * 0.17f, Screen.height * 0.5f, Screen.width * 0.15f, Screen.height * 0.08f), "Jump");
			GUI.Box(new Rect (Screen.width * 0.6f, Screen.height * 0.4f, Screen.width * 0.15f, Screen.height * 0.08f), "Speed Up");
			GUI.Box(new Rect (Screen.width * 0.6f, Screen.height * 0.54f, Screen.width * 0.15f, Screen.height * 0.08f), "Slow Down");

			GUI.Box(new Rect (Screen.width * 0.485f, Screen.height * 0.69f, Screen.width * 0.15f, Screen.height * 0.08f), "Nose Manaul");
			GUI.Box(new Rect (Screen.width * 0.485f, Screen.height * 0.79f, Screen.width * 0.15f, Screen.height * 0.08f), "Manual");
		}
		if (HowToPage == 2) {
			GUI.DrawTexture(new Rect (Screen.width * 0.12f, Screen.height * 0.14f, Screen.width * 0.76f, Screen.height * 0.76f), GUIScript.Singleton.HowToPage2);
			GUI.Box(new Rect (Screen.width * 0.175f, Screen.height * 0.39f, Screen.width * 0.15f, Screen.height * 0.08f), "Tricks");
			GUI.Box(new Rect (Screen.width * 0.53f, Screen.height * 0.32f, Screen.width * 0.15f, Screen.height * 0.08f), "Flip Forward");
			GUI.Box(new Rect (Screen.width * 0.53f, Screen.height * 0.47f, Screen.width * 0.15f, Screen.height * 0.08f), "Star Tricks");
			GUI.Box(new Rect (Screen.width * 0.53f, Screen.height * 0.62f, Screen.width * 0.15f, Screen.height * 0.08f), "Flip Backward");
		}
		if (HowToPage == 3) GUI.DrawTexture(new Rect (Screen.width * 0.12f, Screen.height * 0.14f, Screen.width * 0.76f, Screen.height * 0.76f), GUIScript.Singleton.TrickList);
		if (HowToPage == 4) GUI.DrawTexture(new Rect (Screen.width * 0.12f, Screen.height * 0.14f, Screen.width * 0.76f, Screen.height * 0.76f), GUIScript.Singleton.GrindList);
	}


}
