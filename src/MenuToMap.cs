/*
 * Runs one play session on a map scene, then the reward screens after it: it spawns the rider and
 * camera, tracks time, score and trick stats, draws the in-game IMGUI, and pays out money and
 * challenge progress. GameMode picks the rules: 0 counts down a 180-second clock, 1 plays a
 * letters game over fixed spots and tricks, and 2 has no clock. Points, bails, released trick
 * names and landed-trick durations come in through AddPoints, Fallen, TrickNameReleased and
 * NewTrick. GameOver freezes the rider and stores a per-map high score in PlayerPrefs. Leaving
 * from the finish screen sets IFinishedMap and loads scene 0, where OnGUI calls BackToMenu once,
 * shows the return screen and any challenge overlays, and Continue destroys this object. Pausing
 * sets Time.timeScale to 0, and the unpause and exit paths set it back to 1.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MenuToMap : MonoBehaviour
{
	/// <summary>
	/// Names of child objects under the rider model to switch on at spawn. Start stops at the first
	/// empty entry, so names after an empty slot are not used.
	/// </summary>
	public string[] ItemNamesEnabled = new string[15];
	public GameObject PlayerPfb;
	public GameObject MainCamPfb;
	/// <summary>
	/// Set when Start finds SpawnPos and spawns the rider, or by InitializeThis. Until then Update
	/// does nothing, and OnGUI draws only the finished-run branch.
	/// </summary>
	bool RightPlace;
	bool ShowQuit;
	/// <summary>
	/// Seconds left in GameMode 0. Update counts it down by scaled delta time, so it stands still
	/// while Time.timeScale is 0 during pause.
	/// </summary>
	public float TimeLeft = 180;
	string TimeString;
	int PointsEarned;
	bool TimeUp;
	Transform player;
	SoundScript Sounds;
	/// <summary>
	/// Which confirm dialog is open: 0 none, 1 exit to main menu, 2 set respawn position, 3 go to
	/// respawn position. Escape and the pause icon clear it before they toggle pause.
	/// </summary>
	int QuitTo;
	int HighestTrick;
	int FallenDownTimes;
	int BestTrickLine;
	public GameObject AdPfb;
	Transform Commercial;
	/// <summary>
	/// Limits the ad load request to one per run; it is cleared again when an ad show is requested
	/// on exit.
	/// </summary>
	bool TriedToLoadAd;
	bool Exitting;
	/// <summary>
	/// Whole second last used to build TimeString. 1000 differs from the whole seconds of the
	/// 180-second clock, so the first timed frame formats the string.
	/// </summary>
	int LastSecTime = 1000;
	/// <summary>
	/// Build index of the scene whose CustomMap object gets its Playable coroutine started in
	/// Start.
	/// </summary>
	[System.NonSerialized]
	static int LastLevel = 4;
	[HideInInspector]
	public int GameMode;
	float TimePlayed;
	/// <summary>
	/// Last valid spot index, inclusive: spots 0 to 3 make four spots, which the "/4" progress
	/// label shows.
	/// </summary>
	[System.NonSerialized]
	static int SkateMaxSpots = 3;
	/// <summary>
	/// Last valid trick index per spot, inclusive: tricks 0 to 4 make five per spot. 4 spots × 5
	/// tricks = 20 landings is the most PointsEarned can reach in GameMode 1, which the "/20"
	/// labels show.
	/// </summary>
	[System.NonSerialized]
	static int SkateMaxTricks = 4;
	GameObject SkateParent;
	/// <summary>
	/// Replaced by the current spot's AllTricks entry. LoadSkateTrickText reads entries 0 to 2,
	/// where "" marks an unused second or third line.
	/// </summary>
	string[] SkateCurrentTrickArray = new string[5];
	string SkateCurrentTrickText;
	/// <summary>
	/// Number of text lines the current trick takes; it sizes the box behind the top-bar trick
	/// text.
	/// </summary>
	int SkateTrickLength;
	int SkateCurrentSpotInt;
	int SkateCurrentTrickInt;
	bool SkateGUIShow;
	/// <summary>
	/// Trick names released since the last landing, bail or respawn, joined with CRLF. AddPoints
	/// compares it with SkateCurrentTrickText.
	/// </summary>
	string LastTricksText = "";
	/// <summary>
	/// Letters collected by bailing in GameMode 1. At 5 the game ends, and the letter labels turn
	/// red from the left.
	/// </summary>
	int SkateLetters;
	bool ShowTrickList;
	bool ShowGrindList;
	public Texture2D TrickListText;
	public Texture2D GrindListText;
	/// <summary>
	/// Screen fractions that the spawned PlayerScript gets by reference, as does GUISizes. This
	/// class itself reads only entry 10, for the top-bar trick label.
	/// </summary>
	[HideInInspector]
	public Vector2[] GUIPositions = new Vector2[15];
	[HideInInspector]
	public Color GUIColor;
	[HideInInspector]
	public Vector2[] GUISizes = new Vector2[15];
	/// <summary>
	/// Path under the rider's root to the model whose children are the item objects.
	/// </summary>
	[System.NonSerialized]
	static string ModelName = "LandAngleObj/SaltoObj/bmxPlayerModel";
	/// <summary>
	/// Set once the run is done. It stops Update, so the clock and the pause keys no longer act.
	/// </summary>
	public bool DoneFlag;
	int OldHighScore;
	int NewHighScore;
	/// <summary>
	/// Set when leaving through the finish screen, or when leaving free mode after an ad request.
	/// OnGUI then shows the reward screens once the active scene is index 0.
	/// </summary>
	bool IFinishedMap;
	/// <summary>
	/// Running value per challenge, indexed like ChallengesScript's AllDifferentChallenges and the
	/// saved Challenges array. BackToMenu compares these values with the thresholds and writes them
	/// into the save.
	/// </summary>
	public float[] NewChalVals = new float[10];
	/// <summary>
	/// BackToMenu fills this from index 0 with "text;reward" strings. OnGUI shows one overlay per
	/// entry, in order, until it reaches an empty entry.
	/// </summary>
	public string[] ChallengesCompleted = new string[10];
	bool BackToMenuFlag;
	/// <summary>
	/// Index of the challenge overlay on screen; the close and Okay buttons each advance it by one.
	/// </summary>
	int NextChallenge;
	int EarnedThisRound;
	float LongestSlide;
	float LongestManual;
	float LongestGrab;
	int EarnedFromPoints;
	int EarnedFromChallenges;
	int LandedThisRound;
	/// <summary>
	/// Failed trick texts from Fallen, separated by blank lines. GameOver and
	/// NextSkateTrickFailedLine slice it into the bailed list.
	/// </summary>
	string SkateTricksFailed;
	int SkateTricksFailedLength;
	string SkateTricksFailedShow;
	int SkateTricksShowLine;
	bool FellInSkate;
	/// <summary>
	/// Build index of the map, captured in GameOver because BackToMenu runs after scene 0 has
	/// loaded.
	/// </summary>
	int MapWas;
	bool CheckQuality;


	/// <summary>
	/// Waits one frame first, so the setup below runs on the next frame rather than during scene
	/// start. GameMode has to be set by then, because it decides whether the rider is moved to the
	/// first skate spot.
	/// </summary>
	public virtual System.Collections.IEnumerator Start ()
	{
	   
		yield return null;



		DoneFlag = false;
		int BuildIndex = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		// On the LastLevel scene the custom map's Playable coroutine is started, but only if a
		// CustomMap object exists.
		if (BuildIndex == LastLevel) {	
			GameObject tmp = GameObject.Find ("CustomMap");
			if (tmp)
				StartCoroutine (tmp.GetComponent<CreateCostumMapScript> ().Playable ());
		}


		
		// A saved Quality above 0 turns off the secondary light. With no saved key GetInt returns
		// 0, so the light stays on.
		int Quality = PlayerPrefs.GetInt ("Quality");
		if (Quality > 0) {
			GameObject secondlight = GameObject.Find ("LightSecondary");
			if (secondlight)
				secondlight.SetActive (false);
		}
		
		// This transform is the start pose and the respawn point used by the pause menu. In
		// GameMode 1 it is moved to each skate spot.
		Transform SpawnObj = GameObject.Find ("SpawnPos").transform;
		if (SpawnObj) {
			RightPlace = true;
			player = Instantiate (PlayerPfb, SpawnObj.position, SpawnObj.rotation).transform;
			// These assignments share the arrays with PlayerScript rather than copying them.
			player.GetComponent<PlayerScript> ().GUIPositions = GUIPositions;
			player.GetComponent<PlayerScript> ().GUIColor = GUIColor;
			player.GetComponent<PlayerScript> ().GUISizes = GUISizes;
			// In GameMode 1 the rider is moved straight to spot 0 and its first trick is loaded.
			// This needs SkateParent to carry a SkateParentScript.
			if (GameMode == 1) {
				SkateParent = GameObject.Find ("SKATE-Parent");
				LoadSkateSpot ();
			}
			// An existing object tagged MainCamera is reused, and the prefab is spawned only when
			// there is none. Either way the camera must carry SmoothFollow.
			GameObject iscam = GameObject.FindWithTag ("MainCamera");
			Transform cam = null;
			if (!iscam)
				cam = Instantiate (MainCamPfb, SpawnObj.position, SpawnObj.rotation).transform;
			else
				cam = iscam.transform;
			// The camera follows a point shifted along the rider's right by the saved offset, at the
			// saved distance, height and damping, as the menu's camera options preview it.
			Transform camTarget = new GameObject ("CamTarget").transform;
			camTarget.parent = player;
			camTarget.localPosition = Vector3.right * PlayerPrefs.GetFloat ("CamTargetX");
			camTarget.localRotation = Quaternion.identity;
			SmoothFollow follow = cam.GetComponent<SmoothFollow> ();
			follow.target = camTarget;
			follow.distance = PlayerPrefs.GetFloat ("CamDistance");
			follow.height = PlayerPrefs.GetFloat ("CamHeight");
			follow.heightDamping = PlayerPrefs.GetFloat ("CamDamping");
			// Rotation damping reuses the height damping value; no separate setting is read.
			follow.rotationDamping = follow.heightDamping;
			Sounds = player.Find ("Sounds").GetComponent<SoundScript> ();
			Transform Model = player.Find (ModelName);
			for (int i = 0; i < ItemNamesEnabled.Length; i++) {
				if (ItemNamesEnabled [i] == "") {
					break;
				}
			 Model.Find (ItemNamesEnabled [i]).gameObject.SetActive (true);
			}
		}
	}
	
	/// <summary>
	/// Resets the run counters, the clock and the skate progress so the map can be played again
	/// without reloading the scene, and removes a leftover ragdoll. In GameMode 1 it returns the
	/// rider to spot 0.
	/// </summary>
	public virtual void InitializeThis ()
	{
		TimeUp = false;
		RightPlace = true;
		ShowQuit = false;
		TimeLeft = 180;
		PointsEarned = 0;
		QuitTo = 0;
		HighestTrick = 0;
		FallenDownTimes = 0;
		BestTrickLine = 0;
		Exitting = false;
		// The ragdoll is found by its clone name, so only one object with that exact name is
		// removed.
		GameObject ragdoll = GameObject.Find ("RagDollPfb(Clone)");
		if (ragdoll)
			Destroy (ragdoll);
		TimePlayed = 0;
		SkateCurrentSpotInt = 0;
		SkateCurrentTrickInt = 0;
		SkateGUIShow = false;
		SkateLetters = 0;
		if (GameMode == 1)
			LoadSkateSpot ();
	}
	
	
	
	/// <summary>
	/// Called on a bail. Every mode counts it. In GameMode 1 it also adds a letter, records the
	/// failed trick, and then either ends the game or shows the bail window.
	/// </summary>
	public virtual void Fallen ()
	{
		FallenDownTimes += 1;
		if (GameMode == 1) {
			// A rider more than 18 units from the current spot is put back there at once. A closer
			// bail leaves the rider in place until Retry calls LoadSkatePlayerPos.
			float tmp = Vector3.Distance (player.transform.position, SkateParent.GetComponent<SkateParentScript> ().SkateSpots [SkateCurrentSpotInt].position);
			if (tmp > 18)
				LoadSkatePlayerPos ();
			// Clearing the released names stops a partial sequence from before the bail from
			// counting toward the next attempt.
			LastTricksText = "";
			SkateLetters++;
			SkateTricksFailed += (SkateCurrentTrickText);
			// The blank-line separator is added only while the game goes on, so the fifth failed
			// trick ends the text. For example, when SkateLetters rises from 4 to 5, no separator
			// is appended and GameOver runs.
			if (SkateLetters < 5)
				SkateTricksFailed += ("\r\n" + "\r\n");
			if (SkateLetters >= 5) {
				
				GameOver ();				
			} else {
				FellInSkate = true;				
				StartCoroutine (ExpandWindow ());
			}
		}
	}

	/// <summary>
	/// Ends the run: it freezes the rider's script, physics and animation, pauses the sounds, and
	/// stores a high score per mode and map. Time.timeScale is not changed here.
	/// </summary>
	public virtual void GameOver ()
	{
		TimeUp = true;
		// Saved here because BackToMenu runs later in scene 0, where the active build index no
		// longer names the map.
		MapWas = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
		Sounds.GamePaused (true);
		player.GetComponent<PlayerScript> ().enabled = false;
		player.GetComponent<Rigidbody> ().isKinematic = true;
		player.GetComponent<PlayerScript> ().Model.GetComponent<Animator> ().speed = 0;
		
		// High scores are kept in PlayerPrefs under a prefix plus the map's build index, with
		// separate keys for GameMode 0 and 1. GameMode 2 keeps none.
		if (GameMode == 0) {
			OldHighScore = PlayerPrefs.GetInt ("HighScoreMap" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
			if (PointsEarned > OldHighScore) {
				NewHighScore = PointsEarned;
				PlayerPrefs.SetInt ("HighScoreMap" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, NewHighScore);
			} else {
				NewHighScore = OldHighScore;
			}	
		}
		if (GameMode == 1) {			
			OldHighScore = PlayerPrefs.GetInt ("SkateScoreMap" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
			if (PointsEarned > OldHighScore) {
				NewHighScore = PointsEarned;
				PlayerPrefs.SetInt ("SkateScoreMap" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, NewHighScore);
			} else {
				NewHighScore = OldHighScore;
			}	
			
			if (SkateLetters > 0) {
				// Split uses only the carriage return, the first char of the string. Each later
				// piece therefore keeps a leading newline, and the blank separators become pieces
				// of their own. For example, "A\r\n\r\nB" gives the three pieces "A", "\n" and
				// "\nB", which join back into "A\n\nB".
				string[] tmp = SkateTricksFailed.Split ("\r\n" [0]);
				SkateTricksFailedLength = tmp.Length;
				// At most the first eight pieces are shown. SkateTricksFailedLength keeps the full
				// count so NextSkateTrickFailedLine can scroll.
				for (int i = 0; i < 8; i++) {
					if (i >= tmp.Length)
						break;
					SkateTricksFailedShow += tmp [i];
				}
			} else {
				// With no bails the list shows a blank placeholder and counts as one piece, so
				// both scroll arrows stop at once.
				SkateTricksFailedLength = 1;
				SkateTricksFailedShow = " " + "\r\n" + " ";
			}
		}
	}
	
	/// <summary>
	/// Waits the given number of scaled seconds, then disables the rider's script and sets
	/// Time.timeScale to 0.
	/// </summary>
	public virtual System.Collections.IEnumerator FreeModePause (float wait)
	{
		yield return new WaitForSeconds(wait);
		player.GetComponent<PlayerScript> ().enabled = false;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// After a 0.3-second scaled delay it opens the skate window and turns rider control off.
	/// GUISkateMode's button undoes both.
	/// </summary>
	public virtual System.Collections.IEnumerator ExpandWindow ()
	{
		yield return new WaitForSeconds(0.3f);
		SkateGUIShow = true;
		player.GetComponent<PlayerScript> ().enabled = false;		
	}
	
	/// <summary>
	/// Ignored once the run is over. GameMode 0 adds the value and keeps the best single trick and
	/// the best trick line. GameMode 2 replaces the score with the value instead of adding to it.
	/// </summary>
	public virtual void AddPoints (int val, int trickline)
	{
		if (TimeUp)
			return;
		if (GameMode == 0) {	
			PointsEarned += val;
			if (val > HighestTrick)
				HighestTrick = val;
			if (trickline > BestTrickLine)
				BestTrickLine = trickline;
		}
		if (GameMode == 1) {
			// A landing counts only if the released names match the target exactly, since both
			// sides join their lines with CRLF in the same order. Every call clears the names
			// below, so each landing is judged on its own.
			if (LastTricksText == SkateCurrentTrickText) {				
				// Speed is cut to near zero and the window opens after the delay; each success is
				// worth one point.
				player.GetComponent<PlayerScript> ().Speed = 0.01f;				
				StartCoroutine (ExpandWindow ());				
				PointsEarned += 1;				
				// Moves to the next trick, or after trick 4 to trick 0 of the next spot. For
				// example, spot 1 trick 4 goes to spot 2 trick 0, while spot 3 trick 4 finishes
				// the game and adds one to NewChalVals[1].
				if (SkateCurrentTrickInt < SkateMaxTricks) {
					SkateCurrentTrickInt++;
					LoadSkateTrickText ();					
				} else {
					// The rider is not moved here; the Next button's call to LoadSkatePlayerPos
					// takes it to the new spot.
					if (SkateCurrentSpotInt < SkateMaxSpots) {
						SkateCurrentTrickInt = 0;
						SkateCurrentSpotInt++;
						LoadSkateTrickText ();																				
					} else {
						Debug.Log ("Completed all skate!");
						NewChalVals [1] += 1;
						SkateCurrentTrickInt++;
						GameOver ();
					}
				}
			}
			LastTricksText = "";
		}
		if (GameMode == 2) {			
			PointsEarned = val;
			if (val > HighestTrick)
				HighestTrick = val;
			if (trickline > BestTrickLine)
				BestTrickLine = trickline;
		}
	}
	
	/// <summary>
	/// Per-frame logic. Nothing runs before the rider exists, after the run ends, or once DoneFlag
	/// is set.
	/// </summary>
	public virtual void Update ()
	{
		if (!RightPlace || TimeUp)
			return;


		if (DoneFlag)
			return;
		
		TimePlayed += Time.deltaTime;
		
		// Escape works in layers: it first closes the trick list, then cancels an open confirm
		// dialog, and only then toggles pause. It does nothing while the skate window is up.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (ShowTrickList) {
				ShowTrickList = false;
				ShowGrindList = false;
				return;
			}
			if (!SkateGUIShow) {
				if (QuitTo != 0) {
					QuitTo = 0;
					return;
				}
				ShowQuit = !ShowQuit;
				Sounds.GamePaused (ShowQuit);
				player.GetComponent<PlayerScript> ().enabled = !ShowQuit;	
				if (ShowQuit)
					Time.timeScale = 0;
				else
					Time.timeScale = 1;
			}
		}
		
		if (GameMode == 0) {

			// Below 15 seconds an ad object is created if needed and asked once to load. The
			// finish screen's Main Menu button later asks the same object to show it.
			if (TimeLeft < 15 && !TriedToLoadAd) {
				if (!Commercial)
					Commercial = Instantiate (AdPfb, transform.position, transform.rotation).transform;
				Commercial.SendMessage ("RequestInterstitialLoad");
				TriedToLoadAd = true;
			}
			if (TimeLeft <= 0) {

				// While the rider's PointsLabel is set, the clock holds at 00:00 and the run
				// waits. Game over comes on a later frame, once it clears.
				if (player.GetComponent<PlayerScript> ().PointsLabel) {
					TimeLeft = 0;
					TimeString = "00:00";
					return;
				}
				// A finished timed run adds one to NewChalVals[0] and its points to NewChalVals[8]
				// before GameOver.
				NewChalVals [0] += 1;
				NewChalVals [8] += PointsEarned;
				DoneFlag = true;
				GameOver ();


			} else {
				TimeLeft -= Time.deltaTime;
				// The display is rebuilt only when the whole second changes. For example, TimeLeft
				// 125.4 gives mins 2 and secs 125 % 60 = 5, shown as 02:05.
				if (LastSecTime != UnityScript.Lang.UnityBuiltins.parseInt(TimeLeft)) {
					LastSecTime = (int)TimeLeft;
					int mins = (int)Mathf.Abs (TimeLeft / 60);
					int secs = (int)TimeLeft % 60;
					TimeString = mins.ToString ("00") + ":" + secs.ToString ("00");
				}
			}
		}
		
		// Free mode has no clock, so the ad load is requested once after 150 seconds of play
		// counted in TimePlayed.
		if (GameMode == 2) {
			if (TimePlayed > 150) {
				if (!TriedToLoadAd) {
					if (!Commercial)
						Commercial = Instantiate (AdPfb, transform.position, transform.rotation).transform;
					Commercial.SendMessage ("RequestInterstitialLoad");
					TriedToLoadAd = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Used when a GameMode 1 run starts. It sets the pose first, then the text for the current
	/// spot and trick indexes.
	/// </summary>
	public virtual void LoadSkateSpot ()
	{
		LoadSkatePlayerPos ();
		LoadSkateTrickText ();
	}
	
	/// <summary>
	/// Puts the rider on the current spot's pose, resets it, and moves SpawnPos there too, so the
	/// pause menu's Go to RP returns to this spot.
	/// </summary>
	public virtual void LoadSkatePlayerPos ()
	{
		player.position = SkateParent.GetComponent<SkateParentScript> ().SkateSpots [SkateCurrentSpotInt].position;
		player.rotation = SkateParent.GetComponent<SkateParentScript> ().SkateSpots [SkateCurrentSpotInt].rotation;
		player.GetComponent<PlayerScript> ().ResetPlayer ();		
		Transform tmp = GameObject.Find ("SpawnPos").transform;
		tmp.position = player.position;
		tmp.rotation = player.rotation;
	}
	
	/// <summary>
	/// Builds the target text from up to three lines and counts how many lines it takes on screen;
	/// each entry longer than 27 characters counts one extra line. For example, a 30-character
	/// first entry, a 10-character second and an empty third give 1 + 1 + 1 = 3.
	/// </summary>
	public virtual void LoadSkateTrickText ()
	{
		SkateCurrentTrickArray = SkateParent.GetComponent<SkateParentScript> ().SkateSpots [SkateCurrentSpotInt].GetComponent<SKATEScript> ().AllTricks [SkateCurrentTrickInt];
		SkateTrickLength = 1;		
		SkateCurrentTrickText = SkateCurrentTrickArray [0];
		if (SkateCurrentTrickArray [0].Length > 27)
			SkateTrickLength += 1;
		if (SkateCurrentTrickArray [1] != "") {
			if (SkateCurrentTrickArray [1].Length > 27)
				SkateTrickLength += 1;
			SkateTrickLength += 1;			
			SkateCurrentTrickText += ("\r\n" + SkateCurrentTrickArray [1]);
		}
		if (SkateCurrentTrickArray [2] != "") {
			if (SkateCurrentTrickArray [2].Length > 27)
				SkateTrickLength += 1;
			SkateTrickLength += 1;		
			SkateCurrentTrickText += ("\r\n" + SkateCurrentTrickArray [2]);
		}
	}
	
	/// <summary>
	/// Used only in GameMode 1. Each released trick name is appended on its own line, with the same
	/// CRLF separator as the target text.
	/// </summary>
	public virtual void TrickNameReleased (string txt)
	{
		if (GameMode == 1)
			if (LastTricksText == "")
				LastTricksText = txt;
			else
				LastTricksText += ("\r\n" + txt);
	}
	
	/// <summary>
	/// Called in every mode for a landed trick. NewChalVals[2] counts tricks. The method keeps the
	/// longest grab, slide and manual for the arcade return screen, and adds one sixtieth of each
	/// duration to NewChalVals 3, 5 and 6.
	/// </summary>
	public virtual void NewTrick (int newtrick, float grabfor, float slidefor, float manfor)
	{		
		NewChalVals [2] = NewChalVals [2] + 1;
		LandedThisRound++;
		if (grabfor > LongestGrab)
			LongestGrab = grabfor;
		NewChalVals [3] = NewChalVals [3] + (grabfor / 60);
		if (slidefor > LongestSlide)
			LongestSlide = slidefor;
		NewChalVals [5] = NewChalVals [5] + (slidefor / 60);
		if (manfor > LongestManual)
			LongestManual = manfor;
		NewChalVals [6] = NewChalVals [6] + (manfor / 60);
	}
	
	/// <summary>
	/// Runs once in scene 0 after a finished run. It converts the run into money, checks challenge
	/// tiers, copies the challenge values into the first saved character, and saves.
	/// </summary>
	public virtual void BackToMenu ()
	{	
		// Hides the menu's own GUI while the return screen is up; the Continue button turns it
		// back on.
		GameObject.Find ("Main Camera").GetComponent<MenuScript> ().HideGUI = true;	
		if (GameMode == 0) {
			// GameMode 0 pays 100 plus one per 50 points, capped at 600. For example, 12,000
			// points gives 100 + 240 = 340, and 30,000 gives 700, cut to 600.
			EarnedFromPoints = 100;
			EarnedFromPoints += PointsEarned / 50;
			if (EarnedFromPoints > 600) {
				EarnedFromPoints = 600;
			}
		}
		
		// GameMode 1 pays 10, 15 or 20 per landed trick, chosen by map index. Other map indexes,
		// and GameMode 2, leave EarnedFromPoints unchanged.
		if (GameMode == 1) {
			Debug.Log ("Map is " + MapWas + " PE = " + PointsEarned);
			if (MapWas == 1)
				EarnedFromPoints = PointsEarned * 10;
			if (MapWas == 2)
				EarnedFromPoints = PointsEarned * 15;
			if (MapWas == 3)
				EarnedFromPoints = PointsEarned * 20;
		}
		
		EarnedThisRound = EarnedFromPoints;
		// NewChalVals[9] collects the money earned, so this payout and each challenge reward below
		// feed that challenge's progress.
		NewChalVals[9] = NewChalVals[9] + EarnedFromPoints;
		// a is the next free slot in ChallengesCompleted.
		int a = 0;
		// For each challenge, only the first threshold above the saved value is checked, because
		// the break stops after it whether or not it was reached. At most one tier per challenge
		// is paid per return. For example, thresholds 10, 50 and 100 with saved 12 and new 60 pay
		// only the 50 tier, and so would a new value of 150.
		for (int i = 0; i < SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges.Length; i++) {
			for (int b = 0; b < ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers.Length; b++) {
				if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[i] < ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers[b]) {
					if (NewChalVals[i] >= ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers[b]) {
						string tmp = ChallengesScript.Singleton.AllDifferentChallenges[i].Text;
						// The xxx placeholder in the text becomes the threshold, and the reward is
						// appended after a semicolon for ChallengeOverlay to split.
						tmp = tmp.Replace("xxx", ChallengesScript.Singleton.AllDifferentChallenges[i].Numbers[b].ToString());
						tmp = tmp + ";" + ChallengesScript.Singleton.AllDifferentChallenges[i].Price[b];
						ChallengesCompleted[a] = tmp;
						a+=1;
						EarnedThisRound += ChallengesScript.Singleton.AllDifferentChallenges[i].Price[b];
						NewChalVals[9] = NewChalVals[9] + ChallengesScript.Singleton.AllDifferentChallenges[i].Price[b];
						EarnedFromChallenges += ChallengesScript.Singleton.AllDifferentChallenges[i].Price[b];
					}
					break;
				}
			}
			// The new value is saved whether or not a tier was paid. Index 9 is checked in its own
			// pass, so rewards from lower indexes raise it before its check.
			SaveScript.Singleton.TempData.AllSavedCharacters[0].Challenges[i] = NewChalVals[i];
		}
		
		// The money added is the payout from points plus every challenge reward from this return.
		SaveScript.Singleton.TempData.AllSavedCharacters[0].Money += EarnedThisRound;
		SaveScript.Singleton.SaveFromTempData();
	}


	/// <summary>
	/// Sets the shared GUI.skin and changes its font sizes in place, so the sizes hold for every
	/// later control until the next call; this is why the drawing code calls it before each group.
	/// Sizes scale with screen width: 0.03 on a 1920-pixel screen is 57.6 before conversion to an
	/// integer.
	/// </summary>
	public virtual void ChangeSkin (GUISkin skin, float size)
	{
		GUI.skin = skin;

		GUI.skin.button.fontSize = UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * size);
		GUI.skin.label.fontSize = UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * size);
		GUI.skin.box.fontSize = UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * size);
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
	}
	
	/// <summary>
	/// The drawing order decides what is on top. After a finished run in scene 0, it pays out once
	/// and draws the return screen with any challenge overlay over it. Otherwise it draws either
	/// the loading text, or the top bar, skate window, pause menu and finish screen in that order.
	/// </summary>
	public virtual void OnGUI ()
	{
		// Before the rider spawns nothing is drawn, unless a finished run is waiting for its
		// reward screens.
		if (!RightPlace && !IFinishedMap)
			return;
		
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
		
		if (IFinishedMap) {
			// Until scene 0 is active, a finished run falls through to the normal branch, where
			// Exitting shows the loading text.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0) {
				// BackToMenuFlag keeps the payout and the save from running again on each GUI
				// event.
				if (!BackToMenuFlag) {
					BackToMenuFlag = true;
					BackToMenu ();
				}
				if (GameMode == 0 || GameMode == 2)
					ReturnScreenArcade ();
				if (GameMode == 1)
					ReturnScreenSkate ();
				if (ChallengesCompleted [NextChallenge] != "")
					ChallengeOverlay ();
				return;
			}
		}
		if (Exitting) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GUIScript.Singleton.DarkGray);
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.2f), "Loading main menu...");
		} else {
			ShowTopBar ();
			if (GameMode == 1)
				GUISkateMode ();
			if (ShowQuit)
				ShowQuitScreen ();
			if (TimeUp)
				ShowFinishScreen ();
		}


	}
	
	/// <summary>
	/// Draws the five letters between two lines at the given height fraction. GUI.color starts red,
	/// and the first letter not yet earned switches it to yellow, which holds for the rest. For
	/// example, with 2 letters, S and K are red and A, T and E are yellow.
	/// </summary>
	public virtual void ShowSkateLetters (float height)
	{
		GUI.DrawTexture (new Rect (Screen.width * 0.35f, Screen.height * (height - 0.01f), Screen.width * 0.3f, Screen.height * 0.003f), GUIScript.Singleton.WhiteLine);
		GUI.DrawTexture (new Rect (Screen.width * 0.35f, Screen.height * (height + 0.13f), Screen.width * 0.3f, Screen.height * 0.003f), GUIScript.Singleton.WhiteLine);
		
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.025f);
		Color oldcolor = GUI.color;
		GUI.color = Color.red;
		GUI.skin.label.fontSize = UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * 0.06f);
		if (SkateLetters < 1)
			GUI.color = Color.yellow;
		GUI.Label (new Rect (Screen.width * 0.40f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "S");
		if (SkateLetters < 2)
			GUI.color = Color.yellow;
		GUI.Label (new Rect (Screen.width * 0.44f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "K");
		if (SkateLetters < 3)
			GUI.color = Color.yellow;
		GUI.Label (new Rect (Screen.width * 0.48f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "A");
		if (SkateLetters < 4)
			GUI.color = Color.yellow;
		GUI.Label (new Rect (Screen.width * 0.52f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "T");
		if (SkateLetters < 5)
			GUI.color = Color.yellow;
		GUI.Label (new Rect (Screen.width * 0.56f, Screen.height * height, Screen.width * 0.04f, Screen.height * 0.15f), "E");
		GUI.color = oldcolor;

		GUI.skin.label.fontSize = UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * 0.03f);
	}

	/// <summary>
	/// Draws the window between skate tricks, shown after a landing or a bail, with the progress,
	/// the next or current trick, and the letters.
	/// </summary>
	public virtual void GUISkateMode ()
	{
		if (GameMode == 1) {
			if (TimeUp) return;
			if (SkateGUIShow) {
				ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.045f);
				GUI.Box (new Rect (Screen.width * 0.28f, Screen.height * 0.10f, Screen.width * 0.44f, Screen.height * 0.85f), "");
				string txt = "Trick Landed!";
				if (FellInSkate)
					txt = "Bailed..";
				GUI.Label (new Rect (Screen.width * 0.20f, Screen.height * 0.12f, Screen.width * 0.6f, Screen.height * 0.7f), txt);
				
				
				ChangeSkin (GUIScript.Singleton.MyGUISkin6, 0.023f);
				GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.42f, Screen.width * 0.2f, Screen.height * 0.1f), "Progress:");
				txt = "Next Trick:";
				if (FellInSkate)
					txt = "Current Trick:";
				GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.59f, Screen.width * 0.2f, Screen.height * 0.1f), txt);
				ChangeSkin (GUIScript.Singleton.MyGUISkin3, 0.023f);
				// The indexes are zero-based, so one is added for the labels.
				GUI.Label (new Rect (Screen.width * 0.28f, Screen.height * 0.47f, Screen.width * 0.44f, Screen.height * 0.2f), "Spot  (" + (SkateCurrentSpotInt + 1) + "/4)" + "\r\n" + "Trick (" + (SkateCurrentTrickInt + 1) + "/5)");
				GUI.Label (new Rect (Screen.width * 0.28f, Screen.height * 0.64f, Screen.width * 0.44f, Screen.height * 0.4f), SkateCurrentTrickText);
				ShowSkateLetters (0.25f);
				ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
				txt = "Next";
				if (FellInSkate)
					txt = "Retry";
				// Next or Retry closes the window, gives control back, and puts the rider on the
				// current spot. After a landing that finished a spot, that is the next spot.
				if (GUI.Button (new Rect (Screen.width * 0.4f, Screen.height * 0.85f, Screen.width * 0.2f, Screen.height * 0.08f), txt)) {
					SkateGUIShow = false;
					player.GetComponent<PlayerScript> ().enabled = true;								
					LoadSkatePlayerPos ();
					FellInSkate = false;
				}
			}			
		}
	}
	
	/// <summary>
	/// Shows one completed challenge from its "text;reward" entry. Both the close icon and Okay
	/// step to the next entry, and OnGUI stops calling this once that entry is empty.
	/// </summary>
	public virtual void ChallengeOverlay ()
	{
		string[] tmp = ChallengesCompleted [NextChallenge].Split (";" [0]);		
		string completedtext = tmp [0];
		string celebration = tmp [1];
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Box (new Rect (Screen.width * 0.3f, Screen.height * 0.30f, Screen.width * 0.40f, Screen.height * 0.50f), "");
		
		if (GUI.Button (new Rect (Screen.width * 0.67f, Screen.height * 0.27f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
			NextChallenge += 1;		
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Label (new Rect (Screen.width * 0.35f, Screen.height * 0.32f, Screen.width * 0.3f, Screen.height * 0.41f), "Challenge Complete");
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.025f);		
		GUI.Label (new Rect (Screen.width * 0.31f, Screen.height * 0.45f, Screen.width * 0.38f, Screen.height * 0.3f), completedtext);
		TextAnchor oldalign = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label (new Rect (Screen.width * 0.30f, Screen.height * 0.59f, Screen.width * 0.199f, Screen.height * 0.1f), "Reward: ");
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.025f);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label (new Rect (Screen.width * 0.501f, Screen.height * 0.59f, Screen.width * 0.1f, Screen.height * 0.1f), celebration);
		GUI.DrawTexture (new Rect (Screen.width * 0.55f, Screen.height * 0.59f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.YellowMoneyIcon);
		GUI.skin.label.alignment = oldalign;
		
		if (GUI.Button (new Rect (Screen.width * 0.40f, Screen.height * 0.68f, Screen.width * 0.2f, Screen.height * 0.1f), "Okay"))
			NextChallenge += 1;
	}
	
	/// <summary>
	/// Return screen for GameMode 0 and 2. Labels are drawn left-aligned and the numbers
	/// right-aligned in the same columns.
	/// </summary>
	public virtual void ReturnScreenArcade ()
	{
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Box (new Rect (Screen.width * 0.10f, Screen.height * 0.22f, Screen.width * 0.80f, Screen.height * 0.70f), "");
		
		
		GUI.Label (new Rect (Screen.width * 0.10f, Screen.height * 0.25f, Screen.width * 0.266f, Screen.height * 0.10f), "Stats");
		GUI.Label (new Rect (Screen.width * 0.366f, Screen.height * 0.25f, Screen.width * 0.266f, Screen.height * 0.10f), "Records");
		GUI.Label (new Rect (Screen.width * 0.633f, Screen.height * 0.25f, Screen.width * 0.266f, Screen.height * 0.10f), "Rewards");
		GUI.DrawTexture (new Rect (Screen.width * 0.366f, Screen.height * 0.33f, Screen.height * 0.003f, Screen.height * 0.44f), GUIScript.Singleton.WhiteLine);
		GUI.DrawTexture (new Rect (Screen.width * 0.633f, Screen.height * 0.33f, Screen.height * 0.003f, Screen.height * 0.44f), GUIScript.Singleton.WhiteLine);
		ChangeSkin (GUIScript.Singleton.MyGUISkin6, 0.022f);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label (new Rect (Screen.width * 0.11f, Screen.height * 0.35f, Screen.width * 0.266f, Screen.height * 0.6f), "Tricks Landed: " + "\r\n" + "Tricks Bailed: " + "\r\n" + "Highest Trick: " + "\r\n" + "Longest Combo: " + "\r\n" + "Longest Slide: " + "\r\n" + "Longest Manual: " + "\r\n" + "Longest Grab: ");
		GUI.Label (new Rect (Screen.width * 0.376f, Screen.height * 0.35f, Screen.width * 0.266f, Screen.height * 0.6f), "Total Score: " + "\r\n" + "Highscore: ");
		GUI.Label (new Rect (Screen.width * 0.643f, Screen.height * 0.35f, Screen.width * 0.266f, Screen.height * 0.6f), "From Run " + "\r\n" + "From Challenges" + "\r\n" + "Total");
		
		
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label (new Rect (Screen.width * 0.10f, Screen.height * 0.35f, Screen.width * 0.256f, Screen.height * 0.6f), LandedThisRound.ToString("n0") + "\r\n" + FallenDownTimes.ToString("n0") + "\r\n" + HighestTrick.ToString("n0") + "\r\n" + BestTrickLine.ToString("n0") + "\r\n" + LongestSlide.ToString("F1") + "\r\n" + LongestManual.ToString("F1") + "\r\n" + LongestGrab.ToString("F1"));
		GUI.Label (new Rect (Screen.width * 0.366f, Screen.height * 0.35f, Screen.width * 0.256f, Screen.height * 0.6f), PointsEarned.ToString("n0") + "\r\n" + NewHighScore.ToString("n0"));
		GUI.Label (new Rect (Screen.width * 0.633f, Screen.height * 0.35f, Screen.width * 0.256f, Screen.height * 0.6f), EarnedFromPoints.ToString("n0") + "\r\n" + EarnedFromChallenges.ToString("n0") + "\r\n" + EarnedThisRound.ToString("n0"));
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		// Continue stays disabled while a challenge overlay is pending. Pressing it turns the menu
		// GUI back on and destroys this object, which ends the flow.
		if (ChallengesCompleted [NextChallenge] != "")
			GUI.enabled = false;
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
		if (GUI.Button (new Rect (Screen.width * 0.40f, Screen.height * 0.80f, Screen.width * 0.2f, Screen.height * 0.08f), "Continue")) {
			GameObject.Find ("Main Camera").GetComponent<MenuScript> ().HideGUI = false;
			Destroy (gameObject);
		}
		GUI.enabled = true;
	}
	
	/// <summary>
	/// Return screen for GameMode 1. The first column lists the bailed tricks with scroll arrows
	/// instead of stats, and scores are shown out of 20.
	/// </summary>
	public virtual void ReturnScreenSkate ()
	{
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.035f);
		GUI.Box (new Rect (Screen.width * 0.10f, Screen.height * 0.22f, Screen.width * 0.80f, Screen.height * 0.70f), "");
		
		
		GUI.Label (new Rect (Screen.width * 0.10f, Screen.height * 0.25f, Screen.width * 0.266f, Screen.height * 0.10f), "Bailed");
		GUI.Label (new Rect (Screen.width * 0.366f, Screen.height * 0.25f, Screen.width * 0.266f, Screen.height * 0.10f), "Records");
		GUI.Label (new Rect (Screen.width * 0.633f, Screen.height * 0.25f, Screen.width * 0.266f, Screen.height * 0.10f), "Rewards");
		GUI.DrawTexture (new Rect (Screen.width * 0.366f, Screen.height * 0.33f, Screen.height * 0.003f, Screen.height * 0.44f), GUIScript.Singleton.WhiteLine);
		GUI.DrawTexture (new Rect (Screen.width * 0.633f, Screen.height * 0.33f, Screen.height * 0.003f, Screen.height * 0.44f), GUIScript.Singleton.WhiteLine);
		ChangeSkin (GUIScript.Singleton.MyGUISkin6, 0.022f);
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label (new Rect (Screen.width * 0.11f, Screen.height * 0.4f, Screen.width * 0.266f, Screen.height * 0.4f), SkateTricksFailedShow);
		if (GUI.Button (new Rect (Screen.width * 0.21f, Screen.height * 0.31f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.WhiteUp, GUIStyle.none))
			NextSkateTrickFailedLine (-1);
		if (GUI.Button (new Rect (Screen.width * 0.21f, Screen.height * 0.79f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.WhiteDown, GUIStyle.none))
			NextSkateTrickFailedLine (1);
		
		GUI.Label (new Rect (Screen.width * 0.376f, Screen.height * 0.35f, Screen.width * 0.266f, Screen.height * 0.6f), "Total Score: " + "\r\n" + "Highscore: ");
		GUI.Label (new Rect (Screen.width * 0.643f, Screen.height * 0.35f, Screen.width * 0.266f, Screen.height * 0.6f), "From Run " + "\r\n" + "From Challenges" + "\r\n" + "Total");
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		GUI.Label (new Rect (Screen.width * 0.366f, Screen.height * 0.35f, Screen.width * 0.256f, Screen.height * 0.6f), "(" + PointsEarned.ToString("n0") + "/20)" + "\r\n" + "(" + NewHighScore.ToString("n0") + "/20)");
		GUI.Label (new Rect (Screen.width * 0.633f, Screen.height * 0.35f, Screen.width * 0.256f, Screen.height * 0.6f), EarnedFromPoints.ToString("n0") + "\r\n" + EarnedFromChallenges.ToString("n0") + "\r\n" + EarnedThisRound.ToString("n0"));
		
		GUI.skin.label.alignment = TextAnchor.UpperRight;
		if (ChallengesCompleted [NextChallenge] != "")
			GUI.enabled = false;
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
		if (GUI.Button (new Rect (Screen.width * 0.40f, Screen.height * 0.80f, Screen.width * 0.2f, Screen.height * 0.08f), "Continue")) {
			GameObject.Find ("Main Camera").GetComponent<MenuScript> ().HideGUI = false;
			Destroy (gameObject);
		}
		GUI.enabled = true;
	}
	
	/// <summary>
	/// Scrolls the bailed list by dir pieces and shows eight pieces starting at
	/// SkateTricksShowLine. For example, with 12 pieces the start can range from 0 to 4, since 4 +
	/// 8 = 12.
	/// </summary>
	public virtual void NextSkateTrickFailedLine (int dir)
	{
		try {
			string[] tmp = SkateTricksFailed.Split ("\r\n" [0]);
			if (SkateTricksShowLine + dir + 8 > SkateTricksFailedLength)
				return;
			if (SkateTricksShowLine + dir < 0)
				return;			
			string temp = SkateTricksFailedShow;
			SkateTricksFailedShow = "";
			SkateTricksShowLine += dir;
			for (int i = SkateTricksShowLine; i < SkateTricksShowLine + 8; i++) {
				SkateTricksFailedShow += tmp [i];
			}
			// If the trimmed window is the same as before, as when it only moved over a blank
			// separator piece, it scrolls again in the same direction until the text changes or a
			// bound stops it.
			SkateTricksFailedShow = SkateTricksFailedShow.Trim ();
			if (SkateTricksFailedShow == temp)
				NextSkateTrickFailedLine (dir);
		} catch (System.Exception) {			
		}
	}
	
	/// <summary>
	/// Draws the pause menu, or the trick and grind list in its place, and the confirm dialog that
	/// replaces the menu while QuitTo is set. OnGUI calls this only while paused.
	/// </summary>
	public virtual void ShowQuitScreen ()
	{
		if (ShowQuit && QuitTo == 0) {
			if (ShowTrickList) {
				GUI.Box (new Rect (Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.width * 0.45f), "",GUIScript.Singleton.MyGUISkin5.box);
				if (!ShowGrindList)
					GUI.DrawTexture (new Rect (Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.width * 0.45f), TrickListText);
				else
					GUI.DrawTexture (new Rect (Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.width * 0.45f), GrindListText);
				string tmp = "Grind List";
				if (ShowGrindList)
					tmp = "Trick List";
				if (GUI.Button (new Rect (Screen.width * 0.3f, Screen.height * 0.89f, Screen.width * 0.2f, Screen.height * 0.1f), tmp))
					ShowGrindList = !ShowGrindList;					
				if (GUI.Button (new Rect (Screen.width * 0.5f, Screen.height * 0.89f, Screen.width * 0.2f, Screen.height * 0.1f), "Back")) {
					ShowGrindList = false;
					ShowTrickList = false;
				}
				return;
			}
			ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.03f);
			GUI.Box (new Rect (Screen.width * 0.35f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.72f), "");
			GUI.Label (new Rect (Screen.width * 0.36f, Screen.height * 0.16f, Screen.width * 0.28f, Screen.height * 0.1f), "Paused");
			GUI.Label (new Rect (Screen.width * 0.36f, Screen.height * 0.40f, Screen.width * 0.28f, Screen.height * 0.1f), "Respawn Position (RP)");
			ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
			
			if (GUI.Button (new Rect (Screen.width * 0.36f, Screen.height * 0.25f, Screen.width * 0.28f, Screen.height * 0.08f), "Trick List"))
				ShowTrickList = true;
			// Set RP is disabled unless the rider is on the ground, so the respawn point is only
			// taken from a grounded pose.
			if (!player.GetComponent<PlayerScript> ().Grounded)
				GUI.enabled = false;

			if (GUI.Button (new Rect (Screen.width * 0.36f, Screen.height * 0.48f, Screen.width * 0.28f, Screen.height * 0.08f), "Set RP"))
				QuitTo = 2;
			
			GUI.enabled = true;
			
			if (GUI.Button (new Rect (Screen.width * 0.36f, Screen.height * 0.58f, Screen.width * 0.28f, Screen.height * 0.08f), "Go to RP"))
				QuitTo = 3;
			if (GUI.Button (new Rect (Screen.width * 0.36f, Screen.height * 0.75f, Screen.width * 0.28f, Screen.height * 0.08f), "Main Menu"))
				QuitTo = 1;			
			if (GUI.Button (new Rect (Screen.width * 0.62f, Screen.height * 0.13f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none)) {
				player.GetComponent<PlayerScript> ().enabled = true;
				ShowQuit = false;
				Time.timeScale = 1;
				Sounds.GamePaused (false);
			}
		}
		
		if (QuitTo != 0) {
			ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.035f);
			GUI.Box (new Rect (Screen.width * 0.35f, Screen.height * 0.30f, Screen.width * 0.30f, Screen.height * 0.50f), "");
			GUI.Label (new Rect (Screen.width * 0.36f, Screen.height * 0.32f, Screen.width * 0.28f, Screen.height * 0.08f), "Confirm");
			ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.025f);
			string tmp = "exit to Main Menu?";
			if (QuitTo == 2)
				tmp = "set the Respawn position to here?";
			if (QuitTo == 3)
				tmp = "go to the Respawn position?";
			
			GUI.Label (new Rect (Screen.width * 0.36f, Screen.height * 0.44f, Screen.width * 0.28f, Screen.height * 0.30f), "Are you sure you want to " + tmp);
			ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
			if (GUI.Button (new Rect (Screen.width * 0.41f, Screen.height * 0.68f, Screen.width * 0.18f, Screen.height * 0.10f), "Yes")) {								
				// Exit to menu restores Time.timeScale and rider control before it loads scene 0.
				if (QuitTo == 1) {
					Exitting = true;
					QuitTo = 0;
					ShowQuit = false;
					Time.timeScale = 1;
					player.GetComponent<PlayerScript> ().enabled = true;
					// The if that follows covers this whole block, so the ad show and IFinishedMap
					// only apply in free mode after a request; the object then stays for the
					// reward flow. Otherwise it is just destroyed.
					if (GameMode == 2)
					if (TriedToLoadAd) {
						if (Commercial)
							Commercial.SendMessage ("RequestInterstitialShow");
						TriedToLoadAd = false;
						TimeUp = false;
						DoneFlag = true;
						IFinishedMap = true;				

					}
					// Unless the free-mode ad branch set IFinishedMap, this object is destroyed
					// right after the load request and no reward screen follows.
					UnityEngine.SceneManagement.SceneManager.LoadScene(0);
					
					if (!IFinishedMap)
						Destroy (gameObject);
				}
				// Set RP copies the rider's current pose into SpawnPos and resumes play.
				if (QuitTo == 2) {
					QuitTo = 0;
					Transform tmp2 = GameObject.Find ("SpawnPos").transform;
					tmp2.position = player.position;
					tmp2.rotation = player.rotation;
					ShowQuit = false;
					Time.timeScale = 1;
					Sounds.GamePaused (false);
					player.GetComponent<PlayerScript> ().enabled = true;
				}
				// Go to RP moves the rider to SpawnPos, starts PlayerScript's Fall coroutine with
				// false, and drops any released trick names before play resumes.
				if (QuitTo == 3) {
					QuitTo = 0;
					Transform tmp2 = GameObject.Find ("SpawnPos").transform;
					player.position = tmp2.position;
					player.rotation = tmp2.rotation;
					StartCoroutine (player.GetComponent<PlayerScript> ().Fall (false));
					LastTricksText = "";
					ShowQuit = false;
					Time.timeScale = 1;
					Sounds.GamePaused (false);
					player.GetComponent<PlayerScript> ().enabled = true;
				}
			}
			if (GUI.Button (new Rect (Screen.width * 0.61f, Screen.height * 0.28f, Screen.height * 0.09f, Screen.height * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
				QuitTo = 0;
		}
	}
	
	/// <summary>
	/// Draws the top bar. It shows the clock and score in GameMode 0 and 2, or the target trick and
	/// the letters in GameMode 1.
	/// </summary>
	public virtual void ShowTopBar ()
	{	
		Color oldcolor = GUI.color;
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height * 0.08f), GUIScript.Singleton.DarkGray);
		if (GameMode == 0 || GameMode == 2) {
			if (GameMode == 0) {
				// The clock turns red in the last ten seconds.
				if (TimeLeft <= 10)
					GUI.color = Color.red;
				GUI.Label (new Rect (Screen.width * 0.03f, Screen.height * 0.015f, Screen.width * 0.15f, Screen.height * 0.06f), TimeString);
				GUI.color = oldcolor;
			}
			GUI.Label (new Rect (Screen.width * 0.4f, Screen.height * 0.015f, Screen.width * 0.2f, Screen.height * 0.06f), PointsEarned.ToString());
		}else{
			// The box grows by 0.04 of the screen height per trick line. For example, three lines
			// give 0.03 + 0.12 = 0.15 of the height.
			GUI.Box(new Rect(0,Screen.height*0.04f,Screen.width * 0.305f, Screen.height * 0.03f + Screen.height * 0.04f * SkateTrickLength),"");
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
			GUI.Label(new Rect(Screen.width*GUIPositions[10].x,Screen.height*GUIPositions[10].y, Screen.width*GUISizes[10].x,Screen.width*GUISizes[10].y),"Trick To Do: " + "\r\n" + SkateCurrentTrickText);
			ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.032f);			
			Color tmp = GUI.color;
			GUI.color = Color.red;
			// Same colouring rule as ShowSkateLetters: red up to the first letter not yet earned,
			// yellow from there on.
			if (SkateLetters < 1)
				GUI.color = Color.yellow;
			GUI.Label(new Rect(Screen.width*0.425f,Screen.height*0.01f,Screen.width*0.03f,Screen.height*0.15f),"S");
			if (SkateLetters < 2)
				GUI.color = Color.yellow;
			GUI.Label(new Rect(Screen.width*0.455f,Screen.height*0.01f,Screen.width*0.03f,Screen.height*0.15f),"K");
			if (SkateLetters < 3)
				GUI.color = Color.yellow;
			GUI.Label(new Rect(Screen.width*0.485f,Screen.height*0.01f,Screen.width*0.03f,Screen.height*0.15f),"A");
			if (SkateLetters < 4)
				GUI.color = Color.yellow;
			GUI.Label(new Rect(Screen.width*0.515f,Screen.height*0.01f,Screen.width*0.03f,Screen.height*0.15f),"T");
			if (SkateLetters < 5)
				GUI.color = Color.yellow;
			GUI.Label(new Rect(Screen.width*0.545f,Screen.height*0.01f,Screen.width*0.03f,Screen.height*0.15f),"E");
			GUI.color = tmp;
		}  
		// The pause icon behaves like Escape, so it does nothing once the run is over. It first
		// cancels an open confirm dialog before it toggles pause.
		if (GUI.Button (new Rect (Screen.width-Screen.height*0.1f, Screen.height * 0.01f, Screen.height * 0.06f, Screen.height * 0.06f), GUIScript.Singleton.PauseIcon, GUIStyle.none)) {
			if (!SkateGUIShow && !TimeUp){
				if (QuitTo != 0) {
					QuitTo = 0;
					// This return leaves only ShowTopBar; OnGUI still goes on to draw the rest.
					return;
				}			
				ShowQuit = !ShowQuit;				
				Sounds.GamePaused (ShowQuit);
				player.GetComponent<PlayerScript> ().enabled = !ShowQuit;
				if (ShowQuit)
					Time.timeScale = 0;
				else
					Time.timeScale = 1;
			}
		}	
	}
	
	/// <summary>
	/// Finish screen after GameOver. GameMode 0 compares the score with the high score read before
	/// saving, and GameMode 1 shows whether every trick was done or five letters were collected.
	/// Each Main Menu button marks the run finished and loads scene 0, where OnGUI takes over.
	/// </summary>
	public virtual void ShowFinishScreen ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GUIScript.Singleton.GrayOverlay);
		ChangeSkin (GUIScript.Singleton.MyGUISkin5, 0.03f);
		GUI.Box (new Rect (Screen.width * 0.25f, Screen.height * 0.12f, Screen.width * 0.50f, Screen.height * 0.81f), "");
		ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.035f);
		string tmp;
		if (GameMode == 0) {
			GUI.DrawTexture (new Rect (Screen.width * 0.5f - Screen.height * 0.2f, Screen.height * 0.14f, Screen.height * 0.4f, Screen.height * 0.2f), GUIScript.Singleton.CompletedIcon);
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.4f, Screen.width * 0.4f, Screen.height * 0.1f), "Completed");
			ChangeSkin (GUIScript.Singleton.MyGUISkin6, 0.025f);
			tmp = "You scored " + PointsEarned.ToString("n0") + " points!" + "\r\n";
			// A score equal to the old high score also counts as a new highscore here.
			if (PointsEarned < OldHighScore)
				tmp += ("Your highscore is " + OldHighScore.ToString("n0") + " points");
			else
				tmp += ("That's a new highscore!");
			GUI.Label (new Rect (Screen.width * 0.25f, Screen.height * 0.5f, Screen.width * 0.50f, Screen.height * 0.15f), tmp);
			ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
			if (GUI.Button (new Rect (Screen.width * 0.40f, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.08f), "Main Menu")) {
				// The ad object asked to load earlier, if there is one, is asked to show.
				if (Commercial)
					Commercial.SendMessage ("RequestInterstitialShow");
				TriedToLoadAd = false;
				Exitting = true;
				TimeUp = false;
				Time.timeScale = 1;
				IFinishedMap = true;
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
		}
		if (GameMode == 1) {
			Texture2D tmp2 = GUIScript.Singleton.CompletedIcon;
			// Five letters means the letters game was lost; otherwise GameOver came from finishing
			// every trick.
			if (SkateLetters >= 5) {
				tmp2 = GUIScript.Singleton.GameLost;
			}
			GUI.DrawTexture (new Rect (Screen.width * 0.5f - Screen.height * 0.3f, Screen.height * 0.12f, Screen.height * 0.6f, Screen.height * 0.3f), tmp2);
			tmp = "Completed!";
			if (SkateLetters >= 5) {
				tmp = "Game Over..";
			}
			GUI.Label (new Rect (Screen.width * 0.2f, Screen.height * 0.46f, Screen.width * 0.6f, Screen.height * 0.4f), tmp);
			ShowSkateLetters (0.56f);
			GUI.skin.label.fontSize = UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * 0.03f);
			ChangeSkin (GUIScript.Singleton.MyGUISkin6, 0.025f);
			GUI.skin.label.alignment = TextAnchor.UpperRight;
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "Completed: ");
			GUI.Label (new Rect (Screen.width * 0.3f, Screen.height * 0.76f, Screen.width * 0.2f, Screen.height * 0.1f), "Record: ");
			ChangeSkin (GUIScript.Singleton.MyGUISkin3, 0.025f);
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.7f, Screen.width * 0.25f, Screen.height * 0.1f), "(" + PointsEarned + "/20)");
			GUI.Label (new Rect (Screen.width * 0.5f, Screen.height * 0.76f, Screen.width * 0.25f, Screen.height * 0.1f), "(" + NewHighScore + "/20)");
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			ChangeSkin (GUIScript.Singleton.MyGUISkin, 0.03f);
			if (GUI.Button (new Rect (Screen.width * 0.40f, Screen.height * 0.83f, Screen.width * 0.2f, Screen.height * 0.08f), "Main Menu")) {
				IFinishedMap = true;
				DoneFlag = true;
				Exitting = true;
				TimeUp = false;
				Time.timeScale = 1;
				UnityEngine.SceneManagement.SceneManager.LoadScene(0);
			}
		}
	}
}
