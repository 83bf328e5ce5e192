/*
 * Draws the main menu with Unity's immediate-mode GUI, rebuilding every control on each OnGUI call
 * from the fields shared across the partial class. OnGUI chooses the third-person options screen,
 * the main menu or the upgrade menu, then layers the buy box and loading overlay on top. Popups
 * such as challenges, options, help and exit are flagged by fields and drawn at the end of
 * GUIMainMenu so they sit above the menu. ChangeSkin runs before each group of controls because
 * GUI.skin and its font sizes are global and carry over to whatever is drawn next.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

public partial class MenuScript : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the IsThisBought flags for one part slot from the saved character's ';'-separated
	/// bought-parts string. For example, with spot "Wheel" the entry "Wheel-3" splits on '-' into
	/// ["Wheel","3"] and sets IsThisBought[3]. A non-numeric suffix makes int.Parse throw, and an
	/// index past the array's end throws as well.
	/// </summary>
	public virtual void  LoadBoughtBikeParts( string spot  )
	{
		int i = 0;
		for (; i < IsThisBought.Length; i++)
		{
			IsThisBought[i] = false;
		}
		// Index 0 is marked bought before the null check, so the default part stays available even
		// when nothing has been saved.
		IsThisBought[0] = true;
		if (SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtBikeParts == null)
		{
			Debug.Log("return");
			return ;
		}
		string[] splitBought = SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtBikeParts.Split(new char[]{';'});
		i = 0;
		for (; i < splitBought.Length; i++)
		{
			if (splitBought[i].StartsWith(spot))
			{
				string[] splitSpottedPart = splitBought[i].Split(new char[]{'-'});
				int nr = int.Parse(splitSpottedPart[1]);
				IsThisBought[nr] = true;
			}
		}
		IsThisBought[0] = true;
	}
	/// <summary>
	/// Unity can call this several times per frame, once for each GUI event, so every draw here
	/// must be repeatable and keep no state of its own. A ShowOptions value of 31 replaces the
	/// whole menu and skips the buy box and loading overlay.
	/// </summary>
	public virtual void  OnGUI()
	{
		GUI.skin = GUIScript.Singleton.MyGUISkin;
		if (this.HideGUI)
		{
			// This disables every control drawn after it until GUI.enabled is set back to true.
			GUI.enabled = false;
		}
		if (this.ShowOptions == 31)
		{
			this.GUIThirdPersonOptions();
		}
		else
		{
			if (!this.InUpgradeMenu)
			{
				this.GUIMainMenu();
			}
			else
			{
				this.GUIUpgradeMenu();
			}
			// The buy box is drawn after the menu so it renders above it.
			if (this.ShowBuy > 0)
			{
				this.ShowBuyBox();
			}
			// Controls are re-enabled here so the loading overlay is not greyed out by HideGUI or
			// by a popup that disabled the menu.
			GUI.enabled = true;
			if (this.ShowLoad)
			{
				// The full-screen empty box covers the menu while a map loads.
				GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
				this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.04f);
				GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.2f), "Loading... Get ready!");
			}
		}
	}
	/// <summary>
	/// Font sizes scale with screen width. For example, a width of 1920 and a size of 0.025 gives
	/// 48. The change is made on the skin's shared styles, so it lasts until the next ChangeSkin
	/// call.
	/// </summary>
	public virtual void  ChangeSkin( GUISkin skin , float size  )
	{
		GUI.skin = skin;
		GUI.skin.button.fontSize = UnityBuiltins.parseInt(Screen.width * size);
		GUI.skin.label.fontSize = UnityBuiltins.parseInt(Screen.width * size);
		GUI.skin.box.fontSize = UnityBuiltins.parseInt(Screen.width * size);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.button.alignment = TextAnchor.MiddleCenter;
	}
	/// <summary>
	/// Draws the header and footer bars that frame each menu page, with the title, the player name
	/// and the money total. It leaves the primary skin at size 0.025 active when it returns.
	/// </summary>
	public virtual void  GUIConstantFrame( string menutitle  )
	{
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height * 0.2f), GUIScript.Singleton.DarkGray);
		GUI.Label(new Rect(Screen.width * 0.07f, Screen.height * 0.13f, Screen.width * 0.2f, Screen.height * 0.1f), menutitle);
		GUI.DrawTexture(new Rect(0, Screen.height * 0.9f, Screen.width, Screen.height * 0.1f), GUIScript.Singleton.DarkGray);
		GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.85f, Screen.width * 0.23f, Screen.height * 0.1f), string.Empty);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		GUI.Label(new Rect(Screen.width * 0.05f, Screen.height * 0.88f, Screen.width * 0.23f, Screen.height * 0.1f), SaveScript.Singleton.TempData.AllSavedCharacters[0].Name);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		// The money icon is drawn as a styleless button only to show the texture. Its click result
		// is ignored.
		GUI.Button(new Rect(Screen.width * 0.4f, Screen.height * 0.11f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.YellowMoneyIcon, GUIStyle.none);
		// "n0" adds group separators with no decimals, for example 12345 becomes "12,345" under an
		// English culture.
		GUI.Label(new Rect(Screen.width * 0.425f, Screen.height * 0.13f, Screen.width * 0.15f, Screen.height * 0.08f), SaveScript.Singleton.TempData.AllSavedCharacters[0].Money.ToString("n0"));
	}
	public virtual void  GUIMainMenu()
	{
		// While any popup is open, the menu underneath is drawn disabled, so only the popup drawn
		// at the end takes input.
		if (this.ShowChallenges || this.ShowOptions > 0 || this.ShowBuy > 0 || this.HowToPage > 0 || this.ShowExit)
		{
			GUI.enabled = false;
		}
		this.GUIConstantFrame("Main Menu");
		if (GUI.Button(new Rect(Screen.width * 0.69f, Screen.height * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), GUIScript.Singleton.QuestionButton, GUIStyle.none))
		{
			this.HowToPage = 1;
		}
		if (GUI.Button(new Rect(Screen.width * 0.78f, Screen.height * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), GUIScript.Singleton.TrophyButton, GUIStyle.none))
		{
			this.LoadChallenges();
			this.CurrentShownItem = 0;
			this.ShowChallenges = true;
		}
		if (GUI.Button(new Rect(Screen.width * 0.87f, Screen.height * 0.1f, Screen.height * 0.1f, Screen.height * 0.1f), GUIScript.Singleton.SettingsButton, GUIStyle.none))
		{
			this.ShowOptions = 1;
		}
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.02f);
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.1f), "Jump");
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.38f, Screen.width * 0.1f, Screen.height * 0.1f), "Air");
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.46f, Screen.width * 0.1f, Screen.height * 0.1f), "Spin");
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.54f, Screen.width * 0.1f, Screen.height * 0.1f), "Speed");
		GUI.Label(new Rect(Screen.width * 0.3f, Screen.height * 0.62f, Screen.width * 0.1f, Screen.height * 0.1f), "Balance");
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		GUI.Box(new Rect(Screen.width * 0.4f, Screen.height * 0.31f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
		GUI.Box(new Rect(Screen.width * 0.4f, Screen.height * 0.39f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
		GUI.Box(new Rect(Screen.width * 0.4f, Screen.height * 0.47f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
		GUI.Box(new Rect(Screen.width * 0.4f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
		GUI.Box(new Rect(Screen.width * 0.4f, Screen.height * 0.63f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
		// Each skill is treated as a percentage of the 0.2-width track. With a width of 1000 and a
		// skill of 50, the bar is 1000 * 0.2 / 100 * 50 = 100 pixels. Bars with no width are
		// skipped.
		float barWidth = Screen.width * 0.2f / 100 * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[0];
		if (barWidth > 0)
		{
			// Starting at 0.401 rather than 0.4 insets the fill slightly inside its background
			// box.
			GUI.Box(new Rect(Screen.width * 0.401f, Screen.height * 0.31f, barWidth, Screen.height * 0.02f), string.Empty);
		}
		barWidth = Screen.width * 0.2f / 100 * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[1];
		if (barWidth > 0)
		{
			GUI.Box(new Rect(Screen.width * 0.401f, Screen.height * 0.39f, barWidth, Screen.height * 0.02f), string.Empty);
		}
		barWidth = Screen.width * 0.2f / 100 * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[2];
		if (barWidth > 0)
		{
			GUI.Box(new Rect(Screen.width * 0.401f, Screen.height * 0.47f, barWidth, Screen.height * 0.02f), string.Empty);
		}
		barWidth = Screen.width * 0.2f / 100 * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[3];
		if (barWidth > 0)
		{
			GUI.Box(new Rect(Screen.width * 0.401f, Screen.height * 0.55f, barWidth, Screen.height * 0.02f), string.Empty);
		}
		barWidth = Screen.width * 0.2f / 100 * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[4];
		if (barWidth > 0)
		{
			GUI.Box(new Rect(Screen.width * 0.401f, Screen.height * 0.63f, barWidth, Screen.height * 0.02f), string.Empty);
		}
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.75f, Screen.width * 0.25f, Screen.height * 0.08f), "Upgrade character"))
		{
			this.UpgradeMenu = 0;
			this.InUpgradeMenu = true;
		}
		if (GUI.Button(new Rect(Screen.width * 0.35f, Screen.height * 0.87f, Screen.width * 0.25f, Screen.height * 0.08f), "Custom Parks")) this.ChangeToCustom();
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		GUI.Box(new Rect(Screen.width * 0.68f, Screen.height * 0.26f, Screen.width * 0.253f, Screen.height * 0.08f), string.Empty);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Label(new Rect(Screen.width * 0.68f, Screen.height * 0.28f, Screen.width * 0.253f, Screen.height * 0.08f), this.GameModeTitles[this.CurrentGameMode]);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		// The two arrows keep CurrentGameMode within 0 to GameModeTitles.Length - 1, so the title
		// lookup above stays in range.
		if (GUI.Button(new Rect(Screen.width * 0.68f, Screen.height * 0.26f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none))
		{
			if (this.CurrentGameMode > 0)
			{
				this.CurrentGameMode--;
			}
		}
		// The right arrow's right edge is placed at 0.933, which equals 0.68 + 0.253, the right
		// edge of the title box.
		if (GUI.Button(new Rect(Screen.width * 0.933f - Screen.height * 0.08f, Screen.height * 0.26f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none))
		{
			if (this.CurrentGameMode < this.GameModeTitles.Length - 1)
			{
				this.CurrentGameMode++;
			}
		}
		// Both heights are taken from Screen.width so the map image keeps its aspect ratio on any
		// screen shape.
		GUI.DrawTexture(new Rect(Screen.width * 0.667f, Screen.height * 0.369f, Screen.width * 0.28f, Screen.width * 0.246f), GUIScript.Singleton.MapBackground);
		GUI.DrawTexture(new Rect(Screen.width * 0.68f, Screen.height * 0.39f, Screen.width * 0.253f, Screen.width * 0.22f), this.MapTextures[this.ShownMap]);
		if (GUI.Button(new Rect(Screen.width * 0.68f - Screen.height * 0.08f, Screen.height * 0.55f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.YellowSmallerThan, GUIStyle.none))
		{
			if (this.ShownMap > 0)
			{
				this.ShownMap--;
			}
		}
		if (GUI.Button(new Rect(Screen.width * 0.933f, Screen.height * 0.55f, Screen.height * 0.08f, Screen.height * 0.08f), GUIScript.Singleton.YellowBiggerThan, GUIStyle.none))
		{
			if (this.ShownMap < this.MapTextures.Length - 1)
			{
				this.ShownMap++;
			}
		}
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		// Map 0 is always playable, and any other map needs its BoughtMaps flag. Map 1 costs 6000,
		// and maps 2 and higher cost 8000.
		if (this.ShownMap != 0 && !SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[this.ShownMap])
		{
			int price = 6000;
			if (this.ShownMap > 1)
			{
				price = 8000;
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.68f, Screen.height * 0.39f, Screen.width * 0.253f, Screen.width * 0.22f), GUIScript.Singleton.MapLocked);
			GUI.Label(new Rect(Screen.width * 0.68f, Screen.height * 0.7f, Screen.width * 0.253f, Screen.height * 0.1f), "Price: " + price.ToString("n0"));
			if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), "Buy"))
			{
				// The price is stored before ShowBuy is set, because the buy box reads
				// AboutToBuyPrice when it is drawn. Setting ShowBuy also disables this menu on the
				// next pass.
				this.AboutToBuyPrice = price;
				this.ShowBuy = 11;
			}
			this.ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
		}
		else
		{
			if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), "Play"))
			{
				// The last map and mode are saved to PlayerPrefs before loading. LoadMap takes a
				// one-based number, so ShownMap 0 is passed as 1.
				PlayerPrefs.SetInt("LastPlayedMap", this.ShownMap);
				PlayerPrefs.SetInt("LastPlayedMode", this.CurrentGameMode);
				this.LoadMap(this.ShownMap + 1);
			}
		}
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		// Popups are drawn last so they appear on top of the menu.
		if (this.ShowChallenges)
		{
			this.GUIChallenges();
		}
		if (this.ShowOptions != 0)
		{
			this.GUIOptions();
		}
		if (this.HowToPage > 0)
		{
			this.GUIHowToPage();
		}
		if (this.ShowExit)
		{
			this.GUIShowExit();
		}
	}
	/// <summary>
	/// GUI.enabled is turned back on first, because GUIMainMenu disabled it while ShowExit is set.
	/// Without this, the dialog's own buttons could not be clicked.
	/// </summary>
	public virtual void  GUIShowExit()
	{
		GUI.enabled = true;
		// The gray overlay dims the whole menu behind the dialog.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Box(new Rect(Screen.width * 0.35f, Screen.height * 0.3f, Screen.width * 0.3f, Screen.height * 0.5f), string.Empty);
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.27f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
		{
			this.ShowExit = false;
		}
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Exit");
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
		GUI.Label(new Rect(Screen.width * 0.37f, Screen.height * 0.49f, Screen.width * 0.26f, Screen.height * 0.41f), "Are you sure you want to exit the game?");
		this.ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
		if (GUI.Button(new Rect(Screen.width * 0.405f, Screen.height * 0.68f, Screen.width * 0.19f, Screen.height * 0.08f), "Exit"))
		{
			Application.Quit();
		}
	}
	/// <summary>
	/// The float level is truncated by the cast, so 2.7 selects quality level 2. ShowGUIWait is
	/// true only while SetQualityLevel runs within this call.
	/// </summary>
	public virtual void  ChangeQualitySettings( float level  )
	{
		this.GUIWait();
		this.ShowGUIWait = true;
		QualitySettings.SetQualityLevel((int)(level));
		this.ShowGUIWait = false;
	}
	/// <summary>
	/// This uses GUI calls, so it only draws when it runs during an OnGUI pass.
	/// </summary>
	public virtual void  GUIWait()
	{
		GUI.Box(new Rect(Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.25f), string.Empty);
		GUI.Label(new Rect(Screen.width * 0.31f, Screen.height * 0.45f, Screen.width * 0.38f, Screen.height * 0.3f), "Changing quality settings. " + "\r\n" + "\r\n" + "Please wait..");
	}
}
