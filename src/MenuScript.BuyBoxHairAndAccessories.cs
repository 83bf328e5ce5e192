/*
 * Draws Unity immediate-mode GUI screens for a customization shop, plus the purchase confirmation
 * dialog they open, and redraws them on every GUI pass. The hair-cut and hair-color screens let
 * the player preview items through CustomizationScript. A purchase request is made by setting
 * AboutToBuyPrice and a numeric ShowBuy code. ShowBuyBox then reads that code, and on "Yes" it
 * takes the money from the saved character at index 0, records the purchase and sets ShowBuy back
 * to 0. The screens share their selection state through MenuScript fields such as
 * CurrentShownItem, CurrentClothesPlace, CurrentClothesKind and UpgradeLine. GetSkillsInfo sets
 * skill prices from skill levels.
 */
using System;

using UnityEngine;
using UnityScript.Lang;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Modal dialog driven by ShowBuy: 1 clothing, 2 accessory, 3 hair cut, 4 hair color, 10
    /// skills, 11 map, 20 bike part, 220 bike paint. It reads AboutToBuyPrice, plus AboutToBuy for
    /// codes 1, 2 and 20.
    /// </summary>
    public virtual void ShowBuyBox()
    {
        // Enables input even when the caller left GUI disabled, so the dialog's buttons can still
        // be clicked.
        GUI.enabled = true;
        // Covers the whole screen with a gray overlay behind the dialog box.
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.5f), string.Empty);
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // The close button is sized from screen height on both axes, so it stays square. Setting
        // ShowBuy to 0 closes the dialog from the next pass; the rest of this pass still draws.
        if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.27f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
        {
            this.ShowBuy = 0;
        }
        // A map can be bought only if the map one index lower is already bought. Map 1 is exempt.
        // Example: ShownMap 3 needs BoughtMaps[2], and a "Yes" sets BoughtMaps[3].
        if (this.ShowBuy == 11 && !SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[this.ShownMap - 1] && this.ShownMap != 1)
        {
            this.CantBuyBox("You need to buy the previous map before you can buy this");
        }
        else
        {
            // Of the purchase kinds, only maps get a money check here. The hair-cut and hair-color
            // screens below block the request themselves when money is short.
            if (this.ShowBuy == 11 && SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < this.AboutToBuyPrice)
            {
                this.CantBuyBox("You do not have enough money to buy this map");
            }
            else
            {
                this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
                GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Confirm");
                // "kkk" is a placeholder that the branches below swap for the item wording. Code
                // 220 replaces the whole sentence instead.
                string str = "Are you sure you want to buy kkk for " + this.AboutToBuyPrice + " dollars?";
                if (this.ShowBuy == 1)
                {
                    str = str.Replace("kkk", "this clothing item");
                }
                if (this.ShowBuy == 2)
                {
                    str = str.Replace("kkk", "this accessory");
                }
                if (this.ShowBuy == 3)
                {
                    str = str.Replace("kkk", "this hair cut");
                }
                if (this.ShowBuy == 4)
                {
                    str = str.Replace("kkk", "this hair color");
                }
                if (this.ShowBuy == 10)
                {
                    str = str.Replace("kkk", "these skills");
                }
                if (this.ShowBuy == 11)
                {
                    str = str.Replace("kkk", "this map");
                }
                if (this.ShowBuy == 20)
                {
                    // The wording comes from the TypeName of the bike part slot at
                    // CurrentClothesPlace.
                    str = str.Replace("kkk", "this " + this.GetComponent<CustomizationScript>().AllBikeParts.BikeParts[this.CurrentClothesPlace].TypeName);
                }
                if (this.ShowBuy == 220)
                {
                    str = "Are you sure you want paint this bike part for " + this.AboutToBuyPrice + " dollars?";
                }
                this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
                GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.49f, Screen.width * 0.26f, Screen.height * 0.41f), str);
                this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
                if (GUI.Button(new Rect(Screen.width * 0.405f, Screen.height * 0.68f, Screen.width * 0.19f, Screen.height * 0.08f), "Yes"))
                {
                    // Clothing is recorded by adding AboutToBuy plus ";" to the
                    // semicolon-separated list for slot CurrentClothesPlace. The ownership state
                    // is then reloaded, so the screen shows the item as owned.
                    if (this.ShowBuy == 1)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtClothing[this.CurrentClothesPlace] = (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtClothing[this.CurrentClothesPlace] + (this.AboutToBuy + ";"));
                        this.GetComponent<CustomizationScript>().SaveAppearance();
                        this.LoadBoughtClothing(this.CurrentClothesPlace, this.CurrentClothesKind);
                        this.CheckIfOwned();
                        this.GetOwnedShownNumber();
                    }
                    if (this.ShowBuy == 2)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        // Accessories use the same list format, but the list is keyed by
                        // CurrentClothesKind rather than by place.
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtAccessories[this.CurrentClothesKind] = (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtAccessories[this.CurrentClothesKind] + (this.AboutToBuy + ";"));
                        this.GetComponent<CustomizationScript>().SaveAppearance();
                        this.LoadBoughtClothing(this.CurrentClothesPlace, this.CurrentClothesKind);
                        this.CheckIfOwned();
                        this.GetOwnedShownNumber();
                    }
                    // For hair, only the money is taken. The previewed look already on the
                    // character is then kept through SaveAppearance.
                    if (this.ShowBuy == 3 || this.ShowBuy == 4)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        this.GetComponent<CustomizationScript>().SaveAppearance();
                    }
                    if (this.ShowBuy == 10)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        // Copies the edited skill levels into the save and writes it out. It then
                        // resets the pending price and calls GetSkillsInfo(true), which reloads
                        // CurrentSkills from the saved values.
                        for (int i = 0; i < this.CurrentSkills.Length; i++)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[i] = this.CurrentSkills[i];
                        }
                        SaveScript.Singleton.SaveFromTempData();
                        this.AboutToBuyPrice = 0;
                        this.GetSkillsInfo(true);
                    }
                    if (this.ShowBuy == 11)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[this.ShownMap] = true;
                        SaveScript.Singleton.SaveFromTempData();
                    }
                    if (this.ShowBuy == 20)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        // Bike parts use one shared semicolon-separated list. IsThisBought is set
                        // at once, so the list shows the part as owned without reloading.
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtBikeParts = (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtBikeParts + (this.AboutToBuy + ";"));
                        this.IsThisBought[this.CurrentShownItem] = true;
                        this.GetComponent<CustomizationScript>().ChangeBikePart(this.CurrentClothesPlace, this.CurrentShownItem);
                        this.GetComponent<CustomizationScript>().SaveAppearance();
                    }
                    if (this.ShowBuy == 220)
                    {
                        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = SaveScript.Singleton.TempData.AllSavedCharacters[0].Money - this.AboutToBuyPrice;
                        // Place 0 paints the steer and place 1 the main tube. Places 2 to 9 map to
                        // BikeMainMatsColors[place - 2]; for example, place 5 writes index 3. Any
                        // other place value changes no color.
                        if (this.CurrentClothesPlace == 0)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeSteerColor = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 1)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainTubeColor = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 2)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[0] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 3)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[1] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 4)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[2] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 5)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[3] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 6)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[4] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 7)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[5] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 8)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[6] = this.CurrentShownColor;
                        }
                        if (this.CurrentClothesPlace == 9)
                        {
                            SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentBike.BikeMainMatsColors[7] = this.CurrentShownColor;
                        }
                        SaveScript.Singleton.SaveFromTempData();
                    }
                    // Any "Yes" closes the dialog, whatever the code was.
                    this.ShowBuy = 0;
                }
            }
        }
    }

    /// <summary>
    /// Scrolling list of the accessory kinds for the current gender, five rows at a time. Picking a
    /// row loads that kind and moves the model.
    /// </summary>
    public virtual void ShowDifferentAccessoriesTypes()
    {
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Box(new Rect(Screen.width * 0.61f, Screen.height * 0.25f, Screen.width * 0.32f, Screen.height * 0.6f), string.Empty);
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // The up arrow scrolls only while UpgradeLine is above 0.
        if (GUI.Button(new Rect(Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.25f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteUp, GUIStyle.none) && this.UpgradeLine > 0)
        {
            this.UpgradeLine--;
        }
        // The down arrow stops at length - 5, so the last window shows the final five kinds.
        // Example: with 8 kinds, UpgradeLine tops out at 3 and the rows show kinds 3 to 7.
        if (GUI.Button(new Rect(Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.77f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteDown, GUIStyle.none) && this.UpgradeLine < this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].AccessoriesPlaces.Length - 5)
        {
            this.UpgradeLine++;
        }
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        float yPos = Screen.height * 0.33f;
        for (int i = this.UpgradeLine; i < this.UpgradeLine + 5; i++)
        {
            // Stops early when there are fewer than five kinds left to show.
            if (i >= this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].AccessoriesPlaces.Length)
            {
                break;
            }
            if (GUI.Button(new Rect(Screen.width * 0.63f, yPos, Screen.width * 0.28f, Screen.height * 0.08f), this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].AccessoriesPlaces[i].Name))
            {
                this.CurrentClothesKind = i;
                // Accessory kinds always load with place 4, and the row index i is the kind.
                this.CurrentClothesPlace = 4;
                this.LoadBoughtClothing(this.CurrentClothesPlace, this.CurrentClothesKind);
                // ChangeToSaved gets 0 if the accessory is enabled in the saved appearance. It
                // gets 1 if the category has owned items and 2 otherwise. OwnedInCategoryAmount is
                // read only after LoadBoughtClothing has run for the new kind.
                if (SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.AccessoriesEnabled[i] > 0)
                {
                    this.ChangeToSaved(0);
                }
                else
                {
                    if (this.OwnedInCategoryAmount > 0)
                    {
                        this.ChangeToSaved(1);
                    }
                    else
                    {
                        this.ChangeToSaved(2);
                    }
                }
                // Adds a digit 1 to the menu number, so menu 4 becomes 41.
                this.UpgradeMenu = int.Parse(this.UpgradeMenu.ToString() + "1");
                // Kinds 0, 1 and 3 move the model to HairPosition, and kinds 2 and 4 move it to
                // WatchPosition. Any other kind leaves the model where it is.
                switch (i)
                {
                    case 0:
                    case 1:
                    case 3:

                        {
                            this.Model.position = this.HairPosition.position;
                            this.Model.rotation = this.HairPosition.rotation;
                            break;
                        }
                    default: 
                        {
                            if (i == 2 || i == 4)
                            {
                                this.Model.position = this.WatchPosition.position;
                                this.Model.rotation = this.WatchPosition.rotation;
                            }
                            break;
                        }
                }
            }
            // The step equals the button height, so the rows stack with no gap.
            yPos += Screen.height * 0.08f;
        }
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
    }

    /// <summary>
    /// Hair-cut list in the same five-row scroll window. Clicking a row previews the cut and
    /// selects it. Each row's icon shows whether it is the saved cut, and the bottom button buys or
    /// equips the selection.
    /// </summary>
    public virtual void ShowHairKinds()
    {
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Box(new Rect(Screen.width * 0.61f, Screen.height * 0.25f, Screen.width * 0.32f, Screen.height * 0.6f), string.Empty);
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.25f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteUp, GUIStyle.none) && this.UpgradeLine > 0)
        {
            this.UpgradeLine--;
        }
        if (GUI.Button(new Rect(Screen.width * 0.77f - Screen.height * 0.04f, Screen.height * 0.77f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteDown, GUIStyle.none) && this.UpgradeLine < this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].HairCut.Length - 5)
        {
            this.UpgradeLine++;
        }
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.022f);
        float yPos = Screen.height * 0.33f;
        // The length is read once and used as the loop's bound.
        int length = this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].HairCut.Length;
        for (int i = this.UpgradeLine; i < this.UpgradeLine + 5; i++)
        {
            if (i >= length)
            {
                break;
            }
            // The selected row is drawn with MyGUISkin4. The skin goes back to MyGUISkin5 at the
            // end of each row, so the highlight does not carry over to the next row.
            if (this.CurrentShownItem == i)
            {
                this.ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.022f);
            }
            // Alignment is set after any skin change, because each skin has its own button style.
            GUI.skin.button.alignment = TextAnchor.MiddleLeft;
            if (GUI.Button(new Rect(Screen.width * 0.63f, yPos, Screen.width * 0.28f, Screen.height * 0.08f), this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].HairCut[i].Name))
            {
                // Only previews the cut. Nothing is saved or charged until the bottom button is
                // used.
                this.GetComponent<CustomizationScript>().ChangeHairCut(i);
                this.CurrentShownItem = i;
            }
            // A row other than the saved cut shows a money icon and its price. The saved cut shows
            // a check. Yellow marks the selected row and white the others.
            if (i != SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairCut)
            {
                if (this.CurrentShownItem == i)
                {
                    this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
                    GUI.DrawTexture(new Rect(Screen.width * 0.92f - Screen.height * 0.073f, yPos + Screen.height * 0.01f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.YellowMoneyIcon);
                }
                else
                {
                    GUI.DrawTexture(new Rect(Screen.width * 0.92f - Screen.height * 0.073f, yPos + Screen.height * 0.01f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.WhiteMoneyIcon);
                }
                GUI.Label(new Rect(Screen.width * 0.8f, yPos + Screen.height * 0.02f, Screen.width * 0.1f, Screen.height * 0.08f), this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].HairCut[i].Price.ToString());
            }
            else
            {
                if (this.CurrentShownItem == i)
                {
                    GUI.DrawTexture(new Rect(Screen.width * 0.92f - Screen.height * 0.073f, yPos + Screen.height * 0.01f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.YellowCheck);
                }
                else
                {
                    GUI.DrawTexture(new Rect(Screen.width * 0.92f - Screen.height * 0.073f, yPos + Screen.height * 0.01f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.WhiteCheck);
                }
            }
            this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.022f);
            yPos += Screen.height * 0.08f;
        }
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        string ButtonsDisplay = "Buy";
        bool CanAfford = true;
        // A negative CurrentShownItem means no selection, so no bottom button is drawn.
        if (this.CurrentShownItem >= 0)
        {
            // Selecting the saved cut turns the button into "Equip", which only saves the
            // appearance and charges nothing.
            if (this.CurrentShownItem == SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairCut)
            {
                ButtonsDisplay = "Equip";
            }
            else
            {
                // When money is short, the button is drawn with the greyed MyGUISkin6.
                if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].HairCut[this.CurrentShownItem].Price)
                {
                    CanAfford = false;
                    this.ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
                }
            }
            if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), ButtonsDisplay))
            {
                if (ButtonsDisplay == "Buy")
                {
                    // When money is short, the button is greyed but can still be pressed. CanAfford
                    // makes that press do nothing.
                    if (CanAfford)
                    {
                        this.AboutToBuyPrice = this.GetComponent<CustomizationScript>().AllAppearanceGender[this.Gender].HairCut[this.CurrentShownItem].Price;
                        // Opens the confirmation dialog as a hair-cut purchase.
                        this.ShowBuy = 3;
                    }
                }
                else
                {
                    this.GetComponent<CustomizationScript>().SaveAppearance();
                }
            }
        }
        else
        {
            this.ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        }
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
    }

    /// <summary>
    /// Hair-color carousel with seven swatches centred on CurrentShownItem. The arrows and swatches
    /// preview a color, and the "Color" button opens the confirmation dialog with code 4.
    /// </summary>
    public virtual void ShowHairColors()
    {
        GUI.Box(new Rect(Screen.width * 0.45f, Screen.height * 0.3f, Screen.width * 0.52f, Screen.height * 0.45f), string.Empty);
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
        // The price is read once per pass, before the arrows or swatches can change the selection.
        // A changed selection shows its new price on the next pass.
        int price = this.GetComponent<CustomizationScript>().HairColorPrices[this.CurrentShownItem];
        GUI.Label(new Rect(Screen.width * 0.5f, Screen.height * 0.35f, Screen.width * 0.45f, Screen.height * 0.2f), "Change hair color");
        // RepeatButton fires on every pass while held. The 0.2 s check on LastChangeTime limits a
        // held arrow to one step per 0.2 s. Both arrows share that timer.
        if (GUI.RepeatButton(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none) && !(Time.time <= this.LastChangeTime + 0.2f))
        {
            this.LastChangeTime = Time.time;
            this.CurrentShownItem--;
            // Going left past the first color wraps to the last one.
            if (this.CurrentShownItem < 0)
            {
                this.CurrentShownItem = this.GetComponent<CustomizationScript>().AllHairColorTextures.Length - 1;
            }
            this.GetComponent<CustomizationScript>().ChangeHairColor(this.CurrentShownItem);
        }
        if (GUI.RepeatButton(new Rect(Screen.width * 0.92f, Screen.height * 0.5f, Screen.width * 0.05f, Screen.width * 0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none) && !(Time.time <= this.LastChangeTime + 0.2f))
        {
            this.LastChangeTime = Time.time;
            this.CurrentShownItem++;
            // Going right past the last color wraps to 0.
            if (this.CurrentShownItem >= this.GetComponent<CustomizationScript>().AllHairColorTextures.Length)
            {
                this.CurrentShownItem = 0;
            }
            this.GetComponent<CustomizationScript>().ChangeHairColor(this.CurrentShownItem);
        }
        // Draws a frame behind the centre swatch. Slot 3 starts at 0.51 + 3 × 0.05857 = 0.68571 of
        // the width. The frame starts 0.005 to the left of it and is 0.05857 wide, 0.01 larger
        // than a swatch, which leaves a 0.005 border on each side.
        GUI.DrawTexture(new Rect(Screen.width * 0.68071f, Screen.height * 0.5f - Screen.width * 0.005f, Screen.width * 0.05857f, Screen.width * 0.05857f), this.GetComponent<CustomizationScript>().AllColorTextures[0]);
        float xPos = Screen.width * 0.51f;
        for (int i = 0; i < 7; i++)
        {
            float size = Screen.width * 0.04857f;
            // Slot i shows the color at offset i - 3, so slot 3 is the current color. A single add
            // or subtract of the length wraps the index, which stays in range when there are at
            // least three colors. Example: with 10 colors and current 1, slot 0 is 1 - 3 = -2,
            // which wraps to 8.
            int index = this.CurrentShownItem + i - 3;
            if (index >= this.GetComponent<CustomizationScript>().AllHairColorTextures.Length)
            {
                index -= this.GetComponent<CustomizationScript>().AllHairColorTextures.Length;
            }
            else
            {
                if (index < 0)
                {
                    index += this.GetComponent<CustomizationScript>().AllHairColorTextures.Length;
                }
            }
            // An invisible button under each swatch texture makes the swatch clickable and selects
            // that color.
            if (GUI.Button(new Rect(xPos, Screen.height * 0.5f, size, size), string.Empty, GUIStyle.none))
            {
                this.CurrentShownItem = index;
                this.GetComponent<CustomizationScript>().ChangeHairColor(this.CurrentShownItem);
            }
            GUI.DrawTexture(new Rect(xPos, Screen.height * 0.5f, size, size), this.GetComponent<CustomizationScript>().AllHairColorTextures[index]);
            xPos += size + Screen.width * 0.01f;
        }
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        // The button is disabled when money is short or when the shown color is already the saved
        // color.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < price || SaveScript.Singleton.TempData.AllSavedCharacters[0].CurrentAppearance.HairColor == this.CurrentShownItem)
        {
            this.ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
            GUI.enabled = false;
        }
        if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), "Color"))
        {
            this.AboutToBuyPrice = price;
            this.ShowBuy = 4;
        }
        this.ShowPrice(price);
        // GUI is enabled again after the price is drawn, so later GUI calls are not left disabled.
        GUI.enabled = true;
        this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
    }

    /// <summary>
    /// Fills CurrentSkillPrices from CurrentSkills. With changeCurSkill true, it first reloads each
    /// level from the save and clears the pending price. With false, it keeps unsaved skill edits
    /// and only reprices them.
    /// </summary>
    public virtual void GetSkillsInfo(bool changeCurSkill)
    {
        // The loop is bounded by the price array, so CurrentSkills and the saved Skills must be at
        // least that long.
        for (int i = 0; i < this.CurrentSkillPrices.Length; i++)
        {
            if (changeCurSkill)
            {
                this.AboutToBuyPrice = 0;
                this.CurrentSkills[i] = SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[i];
            }
            // Prices rise in bands of ten levels: 200 + 50 × (level / 10), capped at 650 from
            // level 90 up. Example: level 37 costs 350 and level 95 costs 650. Negative levels
            // fall into the first band and cost 200.
            if (this.CurrentSkills[i] < 10)
            {
                this.CurrentSkillPrices[i] = 200;
            }
            else
            {
                if (this.CurrentSkills[i] < 20)
                {
                    this.CurrentSkillPrices[i] = 250;
                }
                else
                {
                    if (this.CurrentSkills[i] < 30)
                    {
                        this.CurrentSkillPrices[i] = 300;
                    }
                    else
                    {
                        if (this.CurrentSkills[i] < 40)
                        {
                            this.CurrentSkillPrices[i] = 350;
                        }
                        else
                        {
                            if (this.CurrentSkills[i] < 50)
                            {
                                this.CurrentSkillPrices[i] = 400;
                            }
                            else
                            {
                                if (this.CurrentSkills[i] < 60)
                                {
                                    this.CurrentSkillPrices[i] = 450;
                                }
                                else
                                {
                                    if (this.CurrentSkills[i] < 70)
                                    {
                                        this.CurrentSkillPrices[i] = 500;
                                    }
                                    else
                                    {
                                        if (this.CurrentSkills[i] < 80)
                                        {
                                            this.CurrentSkillPrices[i] = 550;
                                        }
                                        else
                                        {
                                            if (this.CurrentSkills[i] < 90)
                                            {
                                                this.CurrentSkillPrices[i] = 600;
                                            }
                                            else
                                            {
                                                this.CurrentSkillPrices[i] = 650;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
