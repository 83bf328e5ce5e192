/*
 * Draws the immediate-mode GUI for editing one clothing or accessory item in a shop-style
 * customization screen. GUICreateItem finds the selected kind and turns CurrentColorString into
 * per-channel color indices. It then draws arrows to switch kind and texture type, one swatch row
 * per color channel, an optional logo row, and a Buy/Equip/Unequip button. Each change is pushed
 * to the CustomizationScript on the same object and followed by CheckIfOwned. Most changes return
 * at once, because later drawing in the pass would use the old state. ShowPrice and CantBuyBox are
 * small helpers for the price label and the refusal dialog.
 */
#pragma warning disable 0219
#pragma warning disable 0162
using UnityEngine;
using System;

public partial class MenuScript : MonoBehaviour
{
    public virtual void GUICreateItem()
    {
        // Saved so the kind arrows can be greyed out when nothing in the category is owned, then
        // restored at the start of the panel drawing.
        bool lastEnabled = GUI.enabled;

        ClothesKindClass nowClothesKind;
        // Place 4 means accessories, whose kinds sit directly in AccessoriesPlaces indexed by
        // CurrentClothesKind instead of under a ClothesKinds level.
        if (CurrentClothesPlace != 4)
            nowClothesKind = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind];
        else
            nowClothesKind = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind];

        // The method only logs here and goes on; splitting an empty string gives one empty entry,
        // and int.Parse throws a FormatException on it.
        if (CurrentColorString == String.Empty)
            Debug.Log("Current color is nothing, thats a problem");

        // ","[0] is the char ','; for example "3,12" becomes {3, 12}, each an index into
        // AllColorTextures.
        string[] splitColor = CurrentColorString.Split(","[0]);

        int[] nowColors = new int[splitColor.Length];

        for (int i = 0; i < splitColor.Length; i++)
            nowColors[i] = int.Parse(splitColor[i]);

        // ChangeToNext(-1) and ChangeToNext(1) switch the kind; when one is clicked the rest of
        // the panel is skipped for this pass.
        if (OwnedInCategoryAmount == 0)
            GUI.enabled = false;

        if (GUI.Button(new Rect(Screen.width * 0.01f, Screen.height * 0.5f, Screen.width * 0.08f, Screen.width * 0.08f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none))
            ChangeToNext(-1);
        else if (GUI.Button(new Rect(Screen.width * 0.37f, Screen.height * 0.5f, Screen.width * 0.08f, Screen.width * 0.08f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none))
            ChangeToNext(1);
        else
        {
            GUI.enabled = lastEnabled;

            int typeLength;
            if (CurrentClothesPlace != 4)
                typeLength = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes.Length;
            else
            {
                // Accessory type 0 is what Unequip selects and the type arrows never land on, so
                // it is left out of the count that decides whether the type selector is shown.
                typeLength = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes.Length;
                typeLength--;
            }

            // Layout of the background box: with a type selector row the box starts higher and is
            // 0.1 screen heights taller.
            float posy = Screen.height * 0.32f;
            float spacey = Screen.height * 0.04f;

            if (typeLength > 1)
            {
                posy = Screen.height * 0.22f;
                spacey += Screen.height * 0.1f;
            }

            int rowCount = CurrentColorAmounts;

            if (nowClothesKind.CanHaveLogo[CurrentShownItem])
                rowCount++;

            // Each color or logo row adds 0.13h, less 0.03h overall; for example typeLength 1, two
            // colors and a logo give 0.04+0.39-0.03 = 0.40h.
            spacey += Screen.height * 0.13f * rowCount;
            spacey -= Screen.height * 0.03f;

            GUI.Box(new Rect(Screen.width * 0.45f, posy, Screen.width * 0.52f, spacey), string.Empty);

            if (typeLength > 1)
            {
                ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);

                GUI.Label(new Rect(Screen.width * 0.53f, Screen.height * 0.23f, Screen.width * 0.36f, Screen.height * 0.08f), nowClothesKind.TypeNames[CurrentShownItem]);

                ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);

                // Left arrow wraps from the first selectable type to the last; for an accessory
                // with 4 texture types it cycles 3, 2, 1, 3.
                if (GUI.Button(new Rect(Screen.width * 0.53f, Screen.height * 0.23f, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none))
                {
                    int firstType = 0;
                    if (CurrentClothesPlace == 4)
                        firstType = 1;

                    if (CurrentShownItem <= firstType)
                    {
                        int lastType;
                        if (CurrentClothesPlace != 4)
                            lastType = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes.Length - 1;
                        else
                            lastType = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes.Length - 1;

                        CurrentShownItem = lastType;
                    }
                    else
                        CurrentShownItem -= 1;

                    // ChangeItem runs first so the material count and standard colors refreshed
                    // next belong to the new type. ChangeItemColor then applies CurrentColorString
                    // as those calls left it. The logo is reset to 0, and the return stops the
                    // pass, because nowColors still holds the old parse.
                    GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    GetAmountOfMaterials();
                    GetStandardColors();

                    GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);

                    CurrentLogo = 0;

                    GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);

                    CheckIfOwned();
                    return;
                }
                else if (GUI.Button(new Rect(Screen.width * 0.84f, Screen.height * 0.23f, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none))
                {
                    int lastType;
                    if (CurrentClothesPlace != 4)
                        lastType = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes.Length - 1;
                    else
                        lastType = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes.Length - 1;

                    // Right arrow wraps past the last type back to 0, or to 1 for accessories,
                    // skipping the unequip slot.
                    if (CurrentShownItem < lastType)
                        CurrentShownItem += 1;
                    else
                    {
                        int firstType = 0;
                        if (CurrentClothesPlace == 4)
                            firstType = 1;

                        CurrentShownItem = firstType;
                    }

                    GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    GetAmountOfMaterials();
                    GetStandardColors();

                    GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);

                    CurrentLogo = 0;

                    GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);

                    CheckIfOwned();
                    return;
                }
            }

            // Any positive ownership state makes the item free, so the price label and the money
            // check below only affect unowned items.
            int price;
            if (OwnThisItem > 0)
                price = 0;
            else
            {
                if (CurrentClothesPlace != 4)
                    price = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].Price;
                else
                    price = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].Price;
            }

            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);

            // Color rows always start at 0.35h, whatever the box position chosen above.
            spacey = Screen.height * 0.35f;

            for (int i = 0; i < CurrentColorAmounts; i++)
            {
                // RepeatButton reports true on every pass while held, so the 0.2 second check
                // against LastChangeTime limits holding an arrow to one step per 0.2 s.
                if (GUI.RepeatButton(new Rect(Screen.width * 0.45f, spacey, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none)
                    && !(Time.time <= LastChangeTime + 0.2f))
                {
                    LastChangeTime = Time.time;
                    nowColors[i]--;

                    // Wraps below zero; with 20 color textures, 0 minus 1 becomes 19.
                    if (nowColors[i] < 0)
                        nowColors[i] += GetComponent<CustomizationScript>().AllColorTextures.Length;

                    ChangeColorString(i, nowColors[i]);
                    GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);

                    CheckIfOwned();
                    // Return because the remaining rows would be drawn from the old color string.
                    return;
                }
                else if (GUI.RepeatButton(new Rect(Screen.width * 0.92f, spacey, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none)
                    && !(Time.time <= LastChangeTime + 0.2f))
                {
                    LastChangeTime = Time.time;
                    nowColors[i]++;

                    if (nowColors[i] >= GetComponent<CustomizationScript>().AllColorTextures.Length)
                        nowColors[i] -= GetComponent<CustomizationScript>().AllColorTextures.Length;

                    ChangeColorString(i, nowColors[i]);
                    GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);

                    CheckIfOwned();
                    return;
                }

                // Swatches are 0.04857w wide with a 0.01w gap, so the middle one (ia = 3) sits at
                // 0.51w + 3 × 0.05857w = 0.68571w. Texture 0 drawn 0.005w further left and 0.01w
                // larger frames that current selection.
                GUI.DrawTexture(new Rect(Screen.width * 0.68071f, spacey - Screen.width * 0.005f, Screen.width * 0.05857f, Screen.width * 0.05857f), GetComponent<CustomizationScript>().AllColorTextures[0]);

                float curx = Screen.width * 0.51f;

                for (int ia = 0; ia < 7; ia++)
                {
                    float curdim = Screen.width * 0.04857f;

                    // Seven swatches centered on the current index, wrapped once each way; with 20
                    // textures and current 1 they show 18, 19, 0, 1, 2, 3, 4.
                    int index = nowColors[i] + ia - 3;
                    if (index >= GetComponent<CustomizationScript>().AllColorTextures.Length)
                        index -= GetComponent<CustomizationScript>().AllColorTextures.Length;
                    else if (index < 0)
                        index += GetComponent<CustomizationScript>().AllColorTextures.Length;

                    // Clicking a swatch selects it without returning, so the remaining swatches of
                    // this row are positioned from the new selection in the same pass.
                    if (GUI.Button(new Rect(curx, spacey, curdim, curdim), string.Empty, GUIStyle.none))
                    {
                        nowColors[i] = index;
                        ChangeColorString(i, nowColors[i]);
                        GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);

                        CheckIfOwned();
                    }

                    GUI.DrawTexture(new Rect(curx, spacey, curdim, curdim), GetComponent<CustomizationScript>().AllColorTextures[index]);

                    curx += curdim + Screen.width * 0.01f;
                }

                // Advances by the same 0.13h per row that was reserved in the box height.
                spacey += Screen.height * 0.13f;
            }

            // Only shown when this type allows a logo. The arrows wrap CurrentLogo against
            // ShirtLogos.Length, while the thumbnails wrap against ShirtLogoMiniatures.Length.
            if (nowClothesKind.CanHaveLogo[CurrentShownItem])
            {
                if (GUI.RepeatButton(new Rect(Screen.width * 0.45f, spacey, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none)
                    && !(Time.time <= LastChangeTime + 0.2f))
                {
                    LastChangeTime = Time.time;
                    CurrentLogo--;

                    if (CurrentLogo < 0)
                        CurrentLogo = GetComponent<CustomizationScript>().ShirtLogos.Length - 1;

                    GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);

                    CheckIfOwned();
                }
                // Not an else-if, but after the left arrow fires LastChangeTime equals Time.time,
                // so the throttle stops this one in the same pass.
                if (GUI.RepeatButton(new Rect(Screen.width * 0.92f, spacey, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none)
                    && !(Time.time <= LastChangeTime + 0.2f))
                {
                    LastChangeTime = Time.time;
                    CurrentLogo++;

                    if (CurrentLogo >= GetComponent<CustomizationScript>().ShirtLogos.Length)
                        CurrentLogo = 0;

                    GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);

                    CheckIfOwned();
                }

                // Same highlight frame behind the middle thumbnail as in the color rows.
                GUI.DrawTexture(new Rect(Screen.width * 0.68071f, spacey - Screen.width * 0.005f, Screen.width * 0.05857f, Screen.width * 0.05857f), GetComponent<CustomizationScript>().AllColorTextures[0]);

                float curx = Screen.width * 0.51f;

                for (int ia = 0; ia < 7; ia++)
                {
                    float curdim = Screen.width * 0.04857f;

                    int index = CurrentLogo + ia - 3;
                    if (index >= GetComponent<CustomizationScript>().ShirtLogoMiniatures.Length)
                        index -= GetComponent<CustomizationScript>().ShirtLogoMiniatures.Length;
                    else if (index < 0)
                        index += GetComponent<CustomizationScript>().ShirtLogoMiniatures.Length;

                    if (GUI.Button(new Rect(curx, spacey, curdim, curdim), string.Empty, GUIStyle.none))
                    {
                        CurrentLogo = index;

                        GetComponent<CustomizationScript>().ChangeLogo(CurrentClothesPlace, CurrentLogo);

                        CheckIfOwned();
                    }

                    GUI.DrawTexture(new Rect(curx, spacey, curdim, curdim), GetComponent<CustomizationScript>().ShirtLogoMiniatures[index]);

                    curx += curdim + Screen.width * 0.01f;
                }

                spacey += Screen.height * 0.13f;
            }

            ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);

            // Uses the money of the first saved character. Owned items cost 0, so only unowned
            // items are greyed out here.
            if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < price)
            {
                ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
                GUI.enabled = false;
            }

            // The button text also selects the action below. An owned non-accessory in state 2
            // keeps the "Buy" label but is disabled.
            string chosenbut = "Buy";

            if (OwnThisItem == 1)
                chosenbut = "Equip";

            if (OwnThisItem == 2 && CurrentClothesPlace == 4)
                chosenbut = "Unequip";

            if (OwnThisItem == 2 && CurrentClothesPlace != 4)
                GUI.enabled = false;

            if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), chosenbut))
                if (chosenbut == "Buy")
                {
                    // Nothing is bought here. The price and a "kind:type:colors:logo" string (for
                    // example "2:1:3,12:0") are stored, and ShowBuy is set to 2 for accessories or
                    // 1 otherwise.
                    AboutToBuyPrice = price;

                    AboutToBuy = CurrentClothesKind + ":" + CurrentShownItem + ":" + CurrentColorString + ":" + CurrentLogo;

                    if (CurrentClothesPlace == 4)
                        ShowBuy = 2;
                    else
                        ShowBuy = 1;
                }
                else if (chosenbut == "Equip")
                {
                    // Reapplies the item and its colors, saves the appearance, then returns to
                    // menu 115 for accessories or 11 otherwise, putting the model back at
                    // CustCharacterPosition.
                    GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    GetComponent<CustomizationScript>().ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);

                    GetComponent<CustomizationScript>().SaveAppearance();

                    if (CurrentClothesPlace == 4)
                        UpgradeMenu = 115;
                    else
                        UpgradeMenu = 11;

                    Model.position = CustCharacterPosition.position;
                    Model.rotation = CustCharacterPosition.rotation;
                }
                else if (chosenbut == "Unequip")
                {
                    // "Unequip" is only offered for accessories; selecting type 0 there and saving
                    // removes the accessory.
                    if (CurrentClothesPlace == 4)
                    {
                        CurrentShownItem = 0;

                        GetComponent<CustomizationScript>().ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);

                        GetComponent<CustomizationScript>().SaveAppearance();
                    }

                    if (CurrentClothesPlace == 4)
                        UpgradeMenu = 115;
                    else
                        UpgradeMenu = 11;

                    Model.position = CustCharacterPosition.position;
                    Model.rotation = CustCharacterPosition.rotation;
                }

            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);

            ShowPrice(price);

            // Enabled is forced back to true rather than to the value saved at the start, undoing
            // the greying applied for an unaffordable item.
            GUI.enabled = true;
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        }
    }

    /// <summary>
    /// Draws the cost in red as a negative number and draws nothing when the price is 0, i.e. when
    /// the item is owned. GUI.enabled is forced on so the label is not greyed when the buy button
    /// is disabled. The caller's skin and enabled state are restored afterwards.
    /// </summary>
    public virtual void ShowPrice(int price)
    {
        bool lastEnabled = GUI.enabled;
        GUISkin prevskin = GUI.skin;

        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);

        GUI.enabled = true;

        if (price > 0)
        {
            Color prevcol = GUI.color;

            GUI.color = Color.red;

            GUI.skin.label.alignment = TextAnchor.UpperLeft;

            // "n0" adds group separators and no decimals, so 1500 shows as "-1,500" under a
            // culture using commas.
            GUI.Label(new Rect(Screen.width * 0.555f, Screen.height * 0.13f, Screen.width * 0.15f, Screen.height * 0.08f), "-" + price.ToString("n0"));

            // The shared skin's label style is set back to UpperCenter, not to whatever it was
            // before.
            GUI.skin.label.alignment = TextAnchor.UpperCenter;

            GUI.color = prevcol;
        }

        GUI.skin = prevskin;
        GUI.enabled = lastEnabled;
    }

    /// <summary>
    /// Shows a "Cant Buy" title and the given reason; Okay sets ShowBuy to 0, which closes the
    /// dialog.
    /// </summary>
    public virtual void CantBuyBox(string str)
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);

        GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Cant Buy");

        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);

        GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.49f, Screen.width * 0.26f, Screen.height * 0.41f), str);

        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);

        if (GUI.Button(new Rect(Screen.width * 0.405f, Screen.height * 0.68f, Screen.width * 0.19f, Screen.height * 0.08f), "Okay"))
            ShowBuy = 0;
    }
}
