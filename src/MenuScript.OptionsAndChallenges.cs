public partial class MenuScript : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Draws the options panel in immediate-mode GUI. ShowOptions selects the page: 1 is the main
    /// settings page, 2 holds only camera Back and Default buttons, and 3 is the camera-mode page.
    /// Any other nonzero value, such as 31, gets none of the page branches here, so only the shared
    /// overlay, box and close button are drawn.
    /// </summary>
    public virtual void GUIOptions() {
        // GUI.enabled is global state, and the camera page turns it off for one button, so it is
        // reset here before anything is drawn.
        UnityEngine.GUI.enabled = true;
        // The gray texture covers the whole screen behind the panel.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), GUIScript.Singleton.GrayOverlay);
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        // The box is switched to MyGUISkin5 just for this call, and the base skin is restored
        // before the close button is drawn.
        UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.2f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.78f), string.Empty);
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // Both sides of the close button are Screen.height fractions, so it stays square on any
        // aspect ratio. Clicking it sets ShowOptions to 0, which leaves every page branch below
        // unmatched.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.72f, UnityEngine.Screen.height * 0.17f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.height * 0.09f), GUIScript.Singleton.BlackClose, UnityEngine.GUIStyle.none)) ShowOptions = 0;
        // On the main page, the section labels step down by 0.15 of the screen height, from 0.22
        // to 0.82. Each row of choice buttons sits 0.06 below its label.
        if (ShowOptions == 1) {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.22f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.41f), "Options");
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.37f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.41f), "Control With");
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.52f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.41f), "Sounds");
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.67f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.41f), "To Fly Out Over Ramp");
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.82f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.41f), "Graphics Quality");
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            // This goes straight to state 31 instead of page 3. It also runs StartCamOptions,
            // shows CircleTrans and hides BackgroundTrans, as the "Customize Third Person View"
            // button does.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.35f, UnityEngine.Screen.height * 0.28f, UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.08f), "Camera Options")) {
                ShowOptions = 31;
                StartCamOptions();
                CircleTrans.gameObject.SetActive(true);
                BackgroundTrans.gameObject.SetActive(false);
            }
            // Each two- or three-way choice works like a radio group. The button matching the
            // current value is drawn with MyGUISkin2 and the others with MyGUISkin3, so the skin
            // shows which one is selected.
            if (ControlWith == 0) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // Gyroscope mode clears entries 6 and 7 in both ShownWhileGrounded and
            // ShownWhileInAir, and Joystick mode sets them. Either mode stores ControlWith in
            // PlayerPrefs and then calls LoadDefaultGUI and SaveGUI.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.43f, UnityEngine.Screen.width * 0.19f, UnityEngine.Screen.height * 0.08f), "Gyroscope")) {
                ShownWhileGrounded[6] = false;
                ShownWhileGrounded[7] = false;
                ShownWhileInAir[6] = false;
                ShownWhileInAir[7] = false;
                ControlWith = 0;
                UnityEngine.PlayerPrefs.SetInt("ControlWith", 0);
                LoadDefaultGUI();
                SaveGUI();
            }
            if (ControlWith == 1) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.43f, UnityEngine.Screen.width * 0.19f, UnityEngine.Screen.height * 0.08f), "Joystick")) {
                ShownWhileGrounded[6] = true;
                ShownWhileGrounded[7] = true;
                ShownWhileInAir[6] = true;
                ShownWhileInAir[7] = true;
                ControlWith = 1;
                UnityEngine.PlayerPrefs.SetInt("ControlWith", 1);
                LoadDefaultGUI();
                SaveGUI();
            }
            if (Mute == 0) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // Sound on sets this object's AudioSource to volume 0.9, and sound off sets it to 0.
            // The Mute flag is also written to PlayerPrefs so the choice persists.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.58f, UnityEngine.Screen.width * 0.19f, UnityEngine.Screen.height * 0.08f), "Enabled")) {
                Mute = 0;
                GetComponent<UnityEngine.AudioSource>().volume = 0.9f;
                UnityEngine.PlayerPrefs.SetInt("Mute", 0);
            }
            if (Mute == 1) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.58f, UnityEngine.Screen.width * 0.19f, UnityEngine.Screen.height * 0.08f), "Disabled")) {
                Mute = 1;
                GetComponent<UnityEngine.AudioSource>().volume = 0f;
                UnityEngine.PlayerPrefs.SetInt("Mute", 1);
            }
            if (ToFlyOut == 0) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // ToFlyOut is 0 for "Press Down" and 1 for "Dont Crouch". Only the value is stored
            // here.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.73f, UnityEngine.Screen.width * 0.19f, UnityEngine.Screen.height * 0.08f), "Press Down")) {
                ToFlyOut = 0;
                UnityEngine.PlayerPrefs.SetInt("ToFlyOut", 0);
            }
            if (ToFlyOut == 1) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.73f, UnityEngine.Screen.width * 0.19f, UnityEngine.Screen.height * 0.08f), "Dont Crouch")) {
                ToFlyOut = 1;
                UnityEngine.PlayerPrefs.SetInt("ToFlyOut", 1);
            }
            if (Quality == 2) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // Quality values run in reverse order: 2 is Low, 1 is Medium and 0 is High.
            // ChangeQualitySettings gets 0, 2 and 3 for them. GUI.Button is evaluated before the
            // Quality test, so the button is always drawn, but clicking the level already selected
            // skips GUIWait and the reapply.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.88f, UnityEngine.Screen.width * 0.12f, UnityEngine.Screen.height * 0.08f), "Low") && Quality != 2) {
                GUIWait();
                Quality = 2;
                UnityEngine.PlayerPrefs.SetInt("Quality", 2);
                ChangeQualitySettings(0f);
            }
            if (Quality == 1) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.44f, UnityEngine.Screen.height * 0.88f, UnityEngine.Screen.width * 0.12f, UnityEngine.Screen.height * 0.08f), "Medium") && Quality != 1) {
                GUIWait();
                Quality = 1;
                UnityEngine.PlayerPrefs.SetInt("Quality", 1);
                ChangeQualitySettings(2f);
            }
            if (Quality == 0) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.58f, UnityEngine.Screen.height * 0.88f, UnityEngine.Screen.width * 0.12f, UnityEngine.Screen.height * 0.08f), "High") && Quality != 0) {
                GUIWait();
                Quality = 0;
                UnityEngine.PlayerPrefs.SetInt("Quality", 0);
                ChangeQualitySettings(3f);
            }
            // The base skin is restored so the pages below start from MyGUISkin.
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        }
        // Page 2 has only Back, which returns to page 1, and Default. Default calls SetCamDefault
        // and then StartCamOptions.
        if (ShowOptions == 2) {
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.77f, UnityEngine.Screen.width * .19f, UnityEngine.Screen.height * 0.08f), "Back")) ShowOptions = 1;

            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.77f, UnityEngine.Screen.width * .19f, UnityEngine.Screen.height * 0.08f), "Default")) {
                SetCamDefault();
                StartCamOptions();
            }
        }
        // Page 3 chooses between first-person and third-person camera modes, and it can open the
        // third-person customizer.
        if (ShowOptions == 3) {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.22f, UnityEngine.Screen.width * 0.5f, UnityEngine.Screen.height * 0.41f), "Camera Options");
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            // The current GUI.enabled value is saved so that only the First Person button is drawn
            // disabled. The value is restored right after that button.
            bool lastEnabled = UnityEngine.GUI.enabled;
            UnityEngine.GUI.enabled = false;
            if (IsCamFirstPerson == 1) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // While GUI.enabled is false, GUI.Button does not report clicks. This block therefore
            // cannot run from a click while the surrounding code keeps the button disabled.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.39f, UnityEngine.Screen.width * .19f, UnityEngine.Screen.height * 0.08f), "First Person")) {
                IsCamFirstPerson = 1;
                UnityEngine.PlayerPrefs.SetInt("IsCamFirstPerson", 1);
            }

            UnityEngine.GUI.enabled = lastEnabled;
            if (IsCamFirstPerson == 0) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f); else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.51f, UnityEngine.Screen.height * 0.39f, UnityEngine.Screen.width * .19f, UnityEngine.Screen.height * 0.08f), "Third Person")) {
                IsCamFirstPerson = 0;
                UnityEngine.PlayerPrefs.SetInt("IsCamFirstPerson", 0);
            }
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            // This opens the live third-person editor (state 31). StartCamOptions runs first, and
            // then CircleTrans is shown and BackgroundTrans hidden.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.3f, UnityEngine.Screen.height * 0.5f, UnityEngine.Screen.width * .4f, UnityEngine.Screen.height * 0.08f), "Customize Third Person View")) {
                ShowOptions = 31;
                StartCamOptions();
                CircleTrans.gameObject.SetActive(true);
                BackgroundTrans.gameObject.SetActive(false);
            }
            // Back returns to page 1 without undoing any camera choice made on this page.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.405f, UnityEngine.Screen.height * 0.77f, UnityEngine.Screen.width * .19f, UnityEngine.Screen.height * 0.08f), "Back")) ShowOptions = 1;
        }
    }
    /// <summary>
    /// Draws a narrow panel on the left for editing the third-person camera. Every call reads the
    /// three sliders and pushes the results onto the follow target and the SmoothFollow component,
    /// so changes preview live. Close and Accept both set ShowOptions to 0 and call
    /// StopCamOptions(true).
    /// </summary>
    public virtual void GUIThirdPersonOptions() {
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width * 0.05f, UnityEngine.Screen.height * 0.15f, UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.8f), string.Empty);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.27f, UnityEngine.Screen.height * 0.12f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.height * 0.09f), GUIScript.Singleton.BlackClose, UnityEngine.GUIStyle.none)) {
            ShowOptions = 0;
            StopCamOptions(true);
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.05f, UnityEngine.Screen.height * 0.17f, UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.08f), "Camera Options");
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.05f, UnityEngine.Screen.height * 0.28f, UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.08f), "Camera Offset");
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.05f, UnityEngine.Screen.height * 0.43f, UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.08f), "Camera Distance");
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.05f, UnityEngine.Screen.height * 0.58f, UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.08f), "Camera Damping");
        // The sideways offset slider ranges from -1 to 1 and works on CamTargetX in place.
        CamTargetX = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(UnityEngine.Screen.width * 0.075f, UnityEngine.Screen.height * 0.35f, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.08f), CamTargetX, -1f, 1f);
        // Small offsets snap to zero: any value strictly between -0.1 and 0.1 becomes 0. For
        // example, 0.05 gives 0, while 0.1 and -0.1 are kept. This makes the centered position
        // easy to hit with the slider.
        if (!(CamTargetX >= 0.1f) && !(CamTargetX <= -0.1f)) CamTargetX = 0;
        // Distance ranges from 1.5 to 5.
        CamDistance = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(UnityEngine.Screen.width * 0.075f, UnityEngine.Screen.height * 0.5f, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.08f), CamDistance, 1.5f, 5f);
        // Height is not set on its own. It is derived from distance, rising 0.5 for each unit past
        // 1.5. So 1.5 gives 0, 3 gives 0.75 and 5 gives 1.75.
        CamHeight = (CamDistance - 1.5f) * 0.5f;
        // One damping value from 3 to 15 drives both heightDamping and rotationDamping below.
        CamDamping = UnityEngine.GUI.HorizontalSlider(new UnityEngine.Rect(UnityEngine.Screen.width * 0.075f, UnityEngine.Screen.height * 0.65f, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.08f), CamDamping, 3f, 15f);

        // The follow point is Model's position raised by 0.853 and then moved along Model.right by
        // CamTargetX. An offset of -0.5 puts it half a unit to the model's left, whichever way the
        // model faces.
        UnityEngine.Vector3 pos = Model.position;
        pos.y = pos.y + 0.853f;
        pos += Model.right * CamTargetX;
        followobj.position=pos;
        // SmoothFollow is looked up on this transform four times per call, so the component must
        // be on this object.
        transform.GetComponent<SmoothFollow>().distance = CamDistance;
        transform.GetComponent<SmoothFollow>().height = CamHeight;
        transform.GetComponent<SmoothFollow>().heightDamping = CamDamping;
        transform.GetComponent<SmoothFollow>().rotationDamping = CamDamping;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // Default resets the camera values through SetCamDefault and then calls StartCamOptions,
        // as the Default button on page 2 does.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.075f, UnityEngine.Screen.height * 0.74f, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.08f), "Default")) {
            SetCamDefault();
            StartCamOptions();
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.075f, UnityEngine.Screen.height * 0.84f, UnityEngine.Screen.width * 0.2f, UnityEngine.Screen.height * 0.08f), "Accept")) {
            ShowOptions = 0;
            StopCamOptions(true);
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
    }
    /// <summary>
    /// Turns each saved challenge progress value into a stage index in ChallengeVals. The index is
    /// the position of the first threshold in Numbers that the progress has not yet reached, or
    /// Numbers.Length once the last threshold is met. For example, with Numbers {10, 50, 100},
    /// progress 5 gives 0, progress 60 gives 2 and progress 120 gives 3. Only the saved data of
    /// character 0 is read. The loop runs to ChallengeVals.Length, so AllDifferentChallenges and
    /// the saved Challenges array need at least that many entries. An empty Numbers array leaves
    /// its entry unchanged.
    /// </summary>
    public virtual void LoadChallenges() {
        for (int ii = 0; ii < ChallengeVals.Length; ii++) {
            for (int jj = 0; jj < ChallengesScript.Singleton.AllDifferentChallenges[ii].Numbers.Length; jj++) {
                if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[ii] < ChallengesScript.Singleton.AllDifferentChallenges[ii].Numbers[jj]) {
                    ChallengeVals[ii] = jj;
                    break;
                } else if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[ii] >= ChallengesScript.Singleton.AllDifferentChallenges[ii].Numbers[ChallengesScript.Singleton.AllDifferentChallenges[ii].Numbers.Length - 1]) {
                    ChallengeVals[ii] = ChallengesScript.Singleton.AllDifferentChallenges[ii].Numbers.Length;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Draws one page of five challenges. CurrentShownItem is the page number and is kept at 0 or 1
    /// by the arrows, so rows cover indices 0 to 9. Each row's state comes from ChallengeVals,
    /// which LoadChallenges fills.
    /// </summary>
    public virtual void GUIChallenges() {
        UnityEngine.GUI.enabled = true;
        // These widths are written onto the shared MyGUISkin itself, so they stay in effect after
        // this method returns.
        GUIScript.Singleton.MyGUISkin.verticalScrollbarThumb.fixedWidth = UnityEngine.Screen.height * 0.05f;
        GUIScript.Singleton.MyGUISkin.verticalScrollbar.fixedWidth = UnityEngine.Screen.height * 0.05f;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height), GUIScript.Singleton.GrayOverlay);
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
        UnityEngine.GUI.Box(new UnityEngine.Rect(UnityEngine.Screen.width * 0.225f, UnityEngine.Screen.height * 0.2f, UnityEngine.Screen.width * 0.55f, UnityEngine.Screen.height * 0.65f), string.Empty);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.28f, UnityEngine.Screen.height * 0.33f, UnityEngine.Screen.height * 0.003f, UnityEngine.Screen.height * 0.44f), GUIScript.Singleton.WhiteLine);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.72f, UnityEngine.Screen.height * 0.33f, UnityEngine.Screen.height * 0.003f, UnityEngine.Screen.height * 0.44f), GUIScript.Singleton.WhiteLine);
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.285f, UnityEngine.Screen.height * 0.22f, UnityEngine.Screen.width * 0.43f, UnityEngine.Screen.height * 0.08f), "Challenges");
        ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.02f);
        // GUI.skin.label is shared, so the original alignment is saved here and restored after the
        // rows are drawn.
        UnityEngine.TextAnchor oldalign = UnityEngine.GUI.skin.label.alignment;
        UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperCenter;
        float theY = UnityEngine.Screen.height * 0.31f;
        for (int ii = 0; ii < 5; ii++) {
            // The page offset maps rows to challenges. On page 1, rows 0 to 4 show challenges 5 to
            // 9.
            int theIndex = ii + CurrentShownItem * 5;
            string theString = ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Text;
            int theNum = 0;
            bool extraStage = false;
            // A stage index at or past the end of Numbers means LoadChallenges found every
            // threshold reached.
            if (ChallengeVals[theIndex] >= ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Numbers.Length) extraStage = true;
            int thePrice = 0;
            if (!extraStage) {
                // An unfinished challenge shows its current threshold and the price at the same
                // index. The "xxx" in the text is replaced with the threshold, formatted with "n0"
                // thousands separators.
                theNum = ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Numbers[ChallengeVals[theIndex]];
                thePrice = ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Price[ChallengeVals[theIndex]];
                theString = theString.Replace("xxx", theNum.ToString("n0"));
                string theSavedVal = string.Empty;
                // Challenges 3 to 7 show progress with one decimal place ("F1"). All others are
                // rounded with "n0". The row then ends with "(progress/target)".
                if (theIndex >= 3 && theIndex <= 7) theSavedVal = SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[theIndex].ToString("F1"); else theSavedVal = SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[theIndex].ToString("n0");
                theString += " (" + theSavedVal + "/" + theNum.ToString("n0") + ")";
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.295f, theY + UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.height * 0.045f, UnityEngine.Screen.height * 0.045f), GUIScript.Singleton.EmptyCheckBox);
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.665f, theY + UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.height * 0.06f, UnityEngine.Screen.height * 0.06f), GUIScript.Singleton.WhiteMoneyIcon);
                // Reapplying MyGUISkin6 matters because a completed row switches to MyGUISkin3.
                // Without this, the next unfinished row would inherit that skin.
                ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.02f);
            } else {
                // A completed challenge shows its last threshold and last price, with the count
                // given as target/target. It gets the filled check box and the yellow money icon.
                // Price is indexed with Numbers.Length - 1, so Price needs at least as many
                // entries as Numbers.
                theNum = ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Numbers[ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Numbers.Length - 1];
                thePrice = ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Price[ChallengesScript.Singleton.AllDifferentChallenges[theIndex].Numbers.Length - 1];
                theString = theString.Replace("xxx", theNum.ToString("n0"));
                theString += " (" + theNum.ToString("n0") + "/" + theNum.ToString("n0") + ")";
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.295f, theY + UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.height * 0.045f, UnityEngine.Screen.height * 0.045f), GUIScript.Singleton.FilledCheckBox);
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width * 0.665f, theY + UnityEngine.Screen.height * 0.01f, UnityEngine.Screen.height * 0.06f, UnityEngine.Screen.height * 0.06f), GUIScript.Singleton.YellowMoneyIcon);
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.02f);
            }
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.335f, theY, UnityEngine.Screen.width * 0.27f, UnityEngine.Screen.height * 0.2f), theString);
            // Only the price is right-aligned. Alignment goes back to centered so the next row's
            // text is drawn centered.
            UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperRight;
            UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width * 0.585f, theY + UnityEngine.Screen.height * 0.02f, UnityEngine.Screen.width *0.07f, UnityEngine.Screen.height * 0.08f), thePrice.ToString("n0"));
            UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperCenter;
            // Rows start at 0.31 of the screen height and are spaced 0.1 apart, so five rows reach
            // about 0.71.
            theY += UnityEngine.Screen.height * 0.1f;
        }
        // Alignment is restored to the saved value, and the base skin is reapplied for the
        // buttons.
        UnityEngine.GUI.skin.label.alignment = oldalign;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // Closing also resets the page to 0, so the list reopens on the first five challenges.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.75f, UnityEngine.Screen.height * 0.17f, UnityEngine.Screen.height * 0.09f, UnityEngine.Screen.height * 0.09f), GUIScript.Singleton.BlackClose, UnityEngine.GUIStyle.none)) {
            CurrentShownItem = 0;
            ShowChallenges = false;
        }
        // The button is evaluated before the page check, so both arrows are always drawn. Their
        // clicks are ignored at the ends, which keeps CurrentShownItem within 0 to 1.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.23f, UnityEngine.Screen.height * 0.5f, UnityEngine.Screen.height * 0.07f,UnityEngine.Screen.height * 0.07f), GUIScript.Singleton.WhiteSmallerThan, UnityEngine.GUIStyle.none) && CurrentShownItem > 0) CurrentShownItem -= 1;
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 0.77f - UnityEngine.Screen.height * 0.07f, UnityEngine.Screen.height * 0.5f, UnityEngine.Screen.height * 0.07f, UnityEngine.Screen.height * 0.07f), GUIScript.Singleton.WhiteBiggerThan, UnityEngine.GUIStyle.none) && CurrentShownItem < 1) CurrentShownItem += 1;
    }
}
