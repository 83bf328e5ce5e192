/*
 * Draws the skill-upgrade screen, hands menu state to the map scene and runs one-time menu setup,
 * all as part of the menu component. GUISkaterSkills is an immediate-mode GUI routine that
 * compares pending skill levels in CurrentSkills with the saved levels of the first saved
 * character, and keeps the cost of pending steps in AboutToBuyPrice. LoadMap removes the banner
 * and calls SpawnMenuToMap, which builds a persistent MenuToMap object carrying enabled items,
 * game mode, GUI layout, colour and challenge values. LoadMap then loads the scene. SetupGenerator
 * is a Boo generator whose enumerator reads player preferences into the menu's fields, calls
 * LoadGUI and yields once before finishing.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using UnityEngine.SceneManagement;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Runs on each GUI pass, so drawing and click handling happen in the same call. All rectangles
    /// are fractions of Screen.width and Screen.height. The five skill rows use indexes 0 to 4
    /// consistently across labels, bars, buttons and prices.
    /// </summary>
    public virtual void GUISkaterSkills()
    {
        // Shows the running total of the steps added on this screen so far.
        ShowPrice(AboutToBuyPrice);

        ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.02f);
        GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.32f, Screen.width * 0.1f, Screen.height * 0.1f), "Jump");
        GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.41f, Screen.width * 0.1f, Screen.height * 0.1f), "Air");
        GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.height * 0.1f), "Spin");
        GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.59f, Screen.width * 0.1f, Screen.height * 0.1f), "Speed");
        GUI.Label(new Rect(Screen.width * 0.45f, Screen.height * 0.68f, Screen.width * 0.1f, Screen.height * 0.1f), "Balance");

        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.33f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
        GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.42f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
        GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.51f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
        GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.6f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);
        GUI.Box(new Rect(Screen.width * 0.55f, Screen.height * 0.69f, Screen.width * 0.2f, Screen.height * 0.02f), string.Empty);

        // Pending levels are drawn first in MyGUISkin6, then the saved levels are drawn over them
        // in MyGUISkin3 from the same left edge, so only the part added on this screen keeps the
        // first skin. Width maps 0–100 onto the 0.2-wide track: at Screen.width 1000 and a value
        // of 50, 200 / 100 * 50 gives 100 pixels. A zero width skips the box.
        ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        float barWidth = Screen.width * 0.2f / 100f * CurrentSkills[0];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.33f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * CurrentSkills[1];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.42f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * CurrentSkills[2];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.51f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * CurrentSkills[3];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.6f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * CurrentSkills[4];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.69f, barWidth, Screen.height * 0.02f), string.Empty);

        ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
        barWidth = Screen.width * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[0];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.33f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[1];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.42f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[2];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.51f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[3];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.6f, barWidth, Screen.height * 0.02f), string.Empty);
        barWidth = Screen.width * 0.2f / 100f * SaveScript.Singleton.TempData.AllSavedCharacters[0].Skills[4];
        if (barWidth > 0f) GUI.Box(new Rect(Screen.width * 0.551f, Screen.height * 0.69f, barWidth, Screen.height * 0.02f), string.Empty);

        // Each button is drawn in MyGUISkin6 when the money cannot cover the running total plus
        // one more step of that skill. GUI.Button sits first in the condition so it is drawn every
        // frame; the money and cap checks only gate the click. A click raises the pending level by
        // one, adds that step's price to AboutToBuyPrice and calls GetSkillsInfo(false). The cap
        // of 100 matches a full bar.
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < AboutToBuyPrice + CurrentSkillPrices[0]) ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty)
            && SaveScript.Singleton.TempData.AllSavedCharacters[0].Money >= AboutToBuyPrice + CurrentSkillPrices[0]
            && CurrentSkills[0] < 100)
        {
            CurrentSkills[0]++;
            AboutToBuyPrice += CurrentSkillPrices[0];
            GetSkillsInfo(false);
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < AboutToBuyPrice + CurrentSkillPrices[1]) ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.39f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty)
            && SaveScript.Singleton.TempData.AllSavedCharacters[0].Money >= AboutToBuyPrice + CurrentSkillPrices[1]
            && CurrentSkills[1] < 100)
        {
            CurrentSkills[1]++;
            AboutToBuyPrice += CurrentSkillPrices[1];
            GetSkillsInfo(false);
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < AboutToBuyPrice + CurrentSkillPrices[2]) ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.48f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty)
            && SaveScript.Singleton.TempData.AllSavedCharacters[0].Money >= AboutToBuyPrice + CurrentSkillPrices[2]
            && CurrentSkills[2] < 100)
        {
            CurrentSkills[2]++;
            AboutToBuyPrice += CurrentSkillPrices[2];
            GetSkillsInfo(false);
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < AboutToBuyPrice + CurrentSkillPrices[3]) ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.57f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty)
            && SaveScript.Singleton.TempData.AllSavedCharacters[0].Money >= AboutToBuyPrice + CurrentSkillPrices[3]
            && CurrentSkills[3] < 100)
        {
            CurrentSkills[3]++;
            AboutToBuyPrice += CurrentSkillPrices[3];
            GetSkillsInfo(false);
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < AboutToBuyPrice + CurrentSkillPrices[4]) ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.025f);
        if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.66f, Screen.width * 0.1f, Screen.height * 0.08f), string.Empty)
            && SaveScript.Singleton.TempData.AllSavedCharacters[0].Money >= AboutToBuyPrice + CurrentSkillPrices[4]
            && CurrentSkills[4] < 100)
        {
            CurrentSkills[4]++;
            AboutToBuyPrice += CurrentSkillPrices[4];
            GetSkillsInfo(false);
        }

        // Price labels sit over the buttons. Each money icon is sized from Screen.height so it
        // stays square, and it ends just left of the button's right edge at 0.9 of the width.
        ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.02f);
        GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.315f, Screen.width * 0.06f, Screen.height * 0.08f), CurrentSkillPrices[0].ToString());
        GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.405f, Screen.width * 0.06f, Screen.height * 0.08f), CurrentSkillPrices[1].ToString());
        GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.495f, Screen.width * 0.06f, Screen.height * 0.08f), CurrentSkillPrices[2].ToString());
        GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.585f, Screen.width * 0.06f, Screen.height * 0.08f), CurrentSkillPrices[3].ToString());
        GUI.Label(new Rect(Screen.width * 0.8f, Screen.height * 0.675f, Screen.width * 0.06f, Screen.height * 0.08f), CurrentSkillPrices[4].ToString());
        GUI.DrawTexture(new Rect(Screen.width * 0.9f - Screen.height * 0.073f, Screen.height * 0.31f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.BlackMoneyIcon);
        GUI.DrawTexture(new Rect(Screen.width * 0.9f - Screen.height * 0.073f, Screen.height * 0.4f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.BlackMoneyIcon);
        GUI.DrawTexture(new Rect(Screen.width * 0.9f - Screen.height * 0.073f, Screen.height * 0.49f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.BlackMoneyIcon);
        GUI.DrawTexture(new Rect(Screen.width * 0.9f - Screen.height * 0.073f, Screen.height * 0.58f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.BlackMoneyIcon);
        GUI.DrawTexture(new Rect(Screen.width * 0.9f - Screen.height * 0.073f, Screen.height * 0.67f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.BlackMoneyIcon);

        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.02f);
        // Only sets ShowBuy to 10; nothing is spent or saved in this method.
        if (GUI.Button(new Rect(Screen.width * 0.755f, Screen.height * 0.87f, Screen.width * 0.115f, Screen.height * 0.08f), "Buy"))
        {
            ShowBuy = 10;
        }
    }

    /// <summary>
    /// Loads the scene whose build index is val.
    /// </summary>
    public virtual void LoadMap(int  val)
    {
        // Keeps the ad object alive through the scene change and asks it, by message, to remove
        // its banner.
        DontDestroyOnLoad(Commercial.gameObject);
        Commercial.gameObject.SendMessage("DestroySmartBanner");

        // An index above the count of map textures forces CurrentGameMode to 2 before it is copied
        // into the MenuToMap object.
        if (val > MapTextures.Length) CurrentGameMode = 2;
        // SpawnMenuToMap must run before LoadScene, so the carried object exists and is marked
        // persistent while the menu's state is still readable.
        SpawnMenuToMap();
        ShowLoad = true;
        SceneManager.LoadScene(val);
    }

    /// <summary>
    /// Creates the MenuToMap prefab at this object's position and rotation and marks it to survive
    /// scene loads. ItemNamesEnabled and NewChalVals are written by index. They must be at least as
    /// long as the number of objects tagged EnabledItem and the first character's Challenges array,
    /// or an IndexOutOfRangeException stops the copy partway.
    /// </summary>
    public virtual void SpawnMenuToMap()
    {
        var mtm = Instantiate(MenuToMapPfb, this.transform.position, this.transform.rotation).transform;
        DontDestroyOnLoad(mtm);
        GameObject[] gameObjectArray = GameObject.FindGameObjectsWithTag("EnabledItem");
        int index = 0;
        while (index < gameObjectArray.Length)
        {
            mtm.GetComponent<MenuToMap>().ItemNamesEnabled[index] = gameObjectArray[index].name;
            ++index;
        }
        mtm.GetComponent<MenuToMap>().GameMode = CurrentGameMode;
        mtm.GetComponent<MenuToMap>().GUIPositions = PlayGUIPositions;

        // ActiveGUIColor must be a valid index into GUIColors.
        mtm.GetComponent<MenuToMap>().GUIColor = GUIColors[ActiveGUIColor];
        mtm.GetComponent<MenuToMap>().GUISizes = PlayGUISizes;

        index = 0;
        while (index < SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges.Length)
        {
            mtm.GetComponent<MenuToMap>().NewChalVals[index] = SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[index];
            ++index;
        }
    }

    /// <summary>
    /// Parses text in the RGBA(r, g, b, a) form that Color.ToString produces. Removing the prefix
    /// and closing parenthesis turns "RGBA(1.000, 0.500, 0.000, 1.000)" into four comma-separated
    /// parts. float.Parse accepts their leading spaces, and indexes 0 to 3 fill r, g, b and a.
    /// Fewer than four parts throw IndexOutOfRangeException, and non-numeric parts throw
    /// FormatException.
    /// </summary>
    public virtual Color StringToColor(string val)
    {
        val = val.Replace("RGBA(", string.Empty);
        val = val.Replace(")", string.Empty);
        string[] stringArray = val.Split(new char[1] {','});
        Color color = default(Color);
        for (int index = 0; index < 4; ++index)
            color[index] = float.Parse(stringArray[index]);
        return color;
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Boo generator used as the menu's setup coroutine. Each GetEnumerator call builds a new
    /// SetupEnumerator, so every enumeration runs the setup from the start.
    /// </summary>
    [System.Serializable]
    internal sealed class SetupGenerator : GenericGenerator<object>
    {
        internal MenuScript self;

        public SetupGenerator(MenuScript self_)
        {
            this.self = self_;
        }

        public override IEnumerator<System.Object> GetEnumerator()
        {
            return new SetupEnumerator(this.self);
        }

        /// <summary>
        /// State machine: _state begins at 0, which falls to default and runs the whole setup, then
        /// YieldDefault(2) yields the default value once. The next MoveNext hits case 2, sets the
        /// state to 1 and returns false, ending the coroutine; case 1 also just ends it.
        /// </summary>
        [System.Serializable]
        internal sealed class SetupEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            /// <summary>
            /// True only when control mode 1 is selected; copied into slots 6 and 7 of both
            /// visibility lists.
            /// </summary>
            internal bool showExtraButtons;
            internal MenuScript self;

            public SetupEnumerator(MenuScript self_)
            {
                this.self = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    default:
                    {
                        // Keeps the screen from dimming or sleeping while the game runs.
                        Screen.sleepTimeout = SleepTimeout.NeverSleep;

                        this.self.LastLoadedVersionCheck(this.self.VerCode);

                        // The camera's starting position and angles are stored before
                        // MakeSurCamSet is called.
                        this.self.CamStartPos = this.self.transform.position;
                        this.self.CamStartRot = this.self.transform.eulerAngles;
                        this.self.MakeSurCamSet();

                        // GameObject.Find returns null when no object named AdPfb exists, and
                        // reading transform then throws, which halts the rest of setup.
                        this.self.Commercial = GameObject.Find("AdPfb").transform;
                        this.self.Commercial.gameObject.SendMessage("RequestSmartBanner");
                        // PlayerPrefs.GetInt returns 0 for missing keys, so a first run starts
                        // with map 0, mode 0, volume 0.9, the current quality level and control
                        // mode 0.
                        this.self.ShownMap = PlayerPrefs.GetInt("LastPlayedMap");
                        this.self.CurrentGameMode = PlayerPrefs.GetInt("LastPlayedMode");

                        this.self.Mute = PlayerPrefs.GetInt("Mute");
                        if (this.self.Mute == 1)
                            this.self.GetComponent<AudioSource>().volume = 0f;
                        else
                            this.self.GetComponent<AudioSource>().volume = 0.9f;

                        // A stored 2 selects quality level 0 and a stored 1 selects level 2; any
                        // other value leaves the current level unchanged.
                        this.self.Quality = PlayerPrefs.GetInt("Quality");
                        if (this.self.Quality == 2)
                            QualitySettings.SetQualityLevel(0);
                        else if (this.self.Quality == 1)
                            QualitySettings.SetQualityLevel(2);

                        this.self.ToFlyOut = PlayerPrefs.GetInt("ToFlyOut");

                        // Model is the root transform of the first face object of the first gender
                        // entry in CustomizationScript.
                        this.self.Model = this.self.transform.GetComponent<CustomizationScript>().AllAppearanceGender[0].Face[0].Obj.root;

                        this.self.ControlWith = PlayerPrefs.GetInt("ControlWith");
                        this.self.IsCamFirstPerson = PlayerPrefs.GetInt("IsCamFirstPerson");
                        this.showExtraButtons = false;

                        // Only control mode 1 shows the extra buttons at slots 6 and 7, both on
                        // the ground and in the air; any other mode hides them.
                        if (this.self.ControlWith == 1)
                            this.showExtraButtons = true;

                        this.self.ShownWhileGrounded[6] = this.showExtraButtons;
                        this.self.ShownWhileGrounded[7] = this.showExtraButtons;
                        this.self.ShownWhileInAir[6] = this.showExtraButtons;
                        this.self.ShownWhileInAir[7] = this.showExtraButtons;

                        // LoadGUI runs only after every preference above has been read into the
                        // menu's fields.
                        this.self.LoadGUI();
                        return YieldDefault(2);
                    }
                    case 1:
                        break;
                    case 2:
                        YieldDefault(1);
                        break;
                }
                return false;
            }
        }
    }
}
