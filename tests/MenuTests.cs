using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartCreatesTheSaveRequestsTheBannerAndDrawsTheMainMenu()
	{
		Play play = new Play();
		string screen = play.Screen();
		Assert.Contains("Label \"Main Menu\"", screen);
		Assert.Contains("Label \"Rider\"", screen);
		// A fresh save starts with 0 money.
		Assert.Contains("Label \"0\" 544,94", screen);
		Assert.Contains("Button \"Play\"", screen);
		Assert.True(File.Exists(Path.Combine(play.Dir, "save.xml")));
		Assert.Contains("[ad] RequestSmartBanner", play.Log);
	}

	[Fact]
	public void SavedMoneyAndSkillsShowAfterARestart()
	{
		Play first = new Play();
		Play.Saved.Money = 12345;
		Play.Saved.Skills[2] = 50;
		SaveScript.Singleton.SaveFromTempData();
		string screen = first.Restart().Screen();
		// Money is shown with thousands separators.
		Assert.Contains("Label \"12,345\"", screen);
		// Skill 2 at 50 of 100 fills half of the 256 px track.
		Assert.Contains("Box \"\" 513,338 128x14", screen);
	}

	[Fact]
	public void AnOldSaveWithBoughtMapsIsRefundedOnce()
	{
		Play first = new Play();
		Play.Saved.BoughtMaps[1] = true;
		Play.Saved.BoughtMaps[2] = true;
		SaveScript.Singleton.TempData.SaveVersion = 1.0f;
		SaveScript.Singleton.SaveFromTempData();
		Play second = first.Restart();
		// Restarting on an old save version refunds the bought maps into money.
		Assert.Equal(6000, Play.Saved.Money);
		second.Restart();
		// The second restart pays nothing more, so the refund happens once.
		Assert.Equal(6000, Play.Saved.Money);
		// The upgrade also sets the Quality preference.
		Assert.Equal(1, PlayerPrefs.GetInt("Quality"));
	}

	[Fact]
	public void ALockedMapIsBoughtOnlyInOrderAndWithEnoughMoney()
	{
		Play play = Play.WithMoney(7000);
		string screen = play.Do("click YellowBiggerThan", "click YellowBiggerThan", "screen");
		Assert.Contains("Label \"Price: 8,000\"", screen);
		// Map 2 (8,000) can't be bought before map 1, even with too little money.
		Assert.Contains("You need to buy the previous map before you can buy this", play.Do("click Buy", "screen"));
		play.Do("click Okay", "click YellowSmallerThan");
		Assert.Contains("Label \"Price: 6,000\"", play.Screen());
		Assert.Contains("Are you sure you want to buy this map for 6000 dollars?", play.Do("click Buy", "screen"));
		play.Do("click Yes");
		Assert.Contains("Button \"Play\"", play.Screen());
		play = play.Restart();
		// 7000 less map 1's 6000 leaves 1000, too little for map 2 at 8000.
		Assert.Equal(1000, Play.Saved.Money);
		Assert.True(Play.Saved.BoughtMaps[1]);
		Assert.Contains("You do not have enough money to buy this map", play.Do("click YellowBiggerThan", "click YellowBiggerThan", "click Buy", "screen"));
	}

	[Fact]
	public void PlayHandsTheModeAndMapToTheLevel()
	{
		Play play = new Play();
		string screen = play.Do("click WhiteBiggerThan", "click WhiteBiggerThan", "click WhiteBiggerThan", "screen");
		Assert.Contains("Label \"Free Ride\"", screen);
		screen = play.Do("click Play", "wait 1", "screen");
		Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		Assert.Equal(2, Object.FindObjectOfType<MenuToMap>().GameMode);
		// Free ride has no clock, so the timed run's 02:5 label is absent.
		Assert.DoesNotContain("Label \"02:5", screen);
		Assert.Contains("Button \"Jump\"", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("LastPlayedMode"));
		Assert.Contains("[ad] DestroySmartBanner", play.Log);
	}

	[Fact]
	public void HowToPagesTurnAndStopAtTheLastPage()
	{
		Play play = new Play();
		play.Do("click QuestionButton");
		Assert.Contains("Box \"Speed Up\"", play.Screen());
		// Four clicks reach the last page, GrindList, and further clicks stay there.
		string screen = play.Do("click WhiteBiggerThan", "click WhiteBiggerThan", "click WhiteBiggerThan", "click WhiteBiggerThan", "screen");
		Assert.Contains("DrawTexture \"GrindList\"", screen);
		// Two steps back from the last page land on HowToPage2.
		Assert.Contains("DrawTexture \"HowToPage2\"", play.Do("click WhiteSmallerThan", "click WhiteSmallerThan", "screen"));
		Assert.Contains("Button \"QuestionButton\" 883,72 72x72\n", play.Do("click BlackClose", "screen"));
	}

	[Fact]
	public void ChallengesShowProgressOnTwoPages()
	{
		Play first = new Play();
		Play.Saved.Challenges[0] = 3;
		Play.Saved.Challenges[3] = 25;
		SaveScript.Singleton.SaveFromTempData();
		Play play = first.Restart();
		string screen = play.Do("click TrophyButton", "screen");
		Assert.Contains("Label \"Finish 5 timed runs (3/5)\"", screen);
		// 25 minutes of Star Trick shows as 20/20, capped at the goal.
		Assert.Contains("Label \"Star Trick for 20 minutes (20/20)\"", screen);
		Assert.Contains("DrawTexture \"FilledCheckBox\"", screen);
		screen = play.Do("click WhiteBiggerThan", "screen");
		Assert.Contains("Label \"Earn 1,000 dollars (0/1,000)\"", screen);
		// The second page holds only the later challenges.
		Assert.DoesNotContain("Finish 5 timed runs", screen);
	}

	[Fact]
	public void OptionsAreKeptInThePreferences()
	{
		Play play = new Play();
		play.Do("click SettingsButton", "click Joystick", "click Disabled", "click Dont Crouch", "click Low");
		Assert.Equal(1, PlayerPrefs.GetInt("ControlWith"));
		Assert.StartsWith("0.02,0.45-0.8,0.32-", PlayerPrefs.GetString("GUIPositions"));
		Assert.Equal(1, PlayerPrefs.GetInt("ToFlyOut"));
		Assert.Equal(2, PlayerPrefs.GetInt("Quality"));
		// The Quality preference 2 (Low) sets the engine's quality level 0.
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		PlayerPrefs.SetInt("GUIColor", 2);
		play = play.Restart();
		Assert.Contains("AudioSource volume=0 ", play.Do("show Main Camera"));
		// The rider's sounds in the level keep the choice too, and its controls the saved colour.
		Assert.Contains("AudioSource volume=0 ", play.Do("click Play", "wait 1", "show Sounds"));
		// GUIColor 2, saved before the restart, gives the rider's controls red.
		Assert.Equal(Color.red, GameObject.Find("PlayerPfb(Clone)").GetComponent<PlayerScript>().GUIColor);
		play = play.Restart();
		// Re-enabled sound plays at 0.9 on the menu camera but at 1 on the rider.
		Assert.Contains("AudioSource volume=0.9 ", play.Do("click SettingsButton", "click Enabled", "show Main Camera"));
		Assert.Contains("AudioSource volume=1 ", play.Do("click BlackClose", "click Play", "wait 1", "show Sounds"));
	}

	[Fact]
	public void CameraOptionsAreTunedAndKeptOnAccept()
	{
		Play play = new Play();
		play.Do("click SettingsButton", "click Camera Options");
		Assert.Contains("HorizontalSlider \"2.9\" 96,360 256x58", play.Screen());
		Assert.Contains("Circle active=True", play.Do("show Circle"));
		// x 350 is near the right end of the 96 to 352 px slider. Default then puts the distance
		// back to 2.9.
		play.Do("hold 350 389 0.2", "click Default");
		Assert.Equal(2.9f, PlayerPrefs.GetFloat("CamDistance"), 2);
		Assert.Contains("HorizontalSlider \"2.9\" 96,360 256x58", play.Screen());
		// Held in the middle of the distance slider and near the left of the offset slider; the
		// height follows the distance.
		play.Do("hold 224 389 0.2", "hold 110 281 0.2", "click Accept");
		Assert.Equal(3.25f, PlayerPrefs.GetFloat("CamDistance"), 2);
		Assert.Equal(0.875f, PlayerPrefs.GetFloat("CamHeight"), 2);
		float offset = PlayerPrefs.GetFloat("CamTargetX");
		Assert.True(offset < -0.5f);
		Assert.Contains("Circle active=False", play.Do("show Circle"));
		// After a few seconds of riding, the level's camera stands where it was tuned.
		play.Do("click Play", "wait 1", "click Speed Up", "click Speed Up", "wait 4");
		Transform rider = Object.FindObjectOfType<PlayerScript>().transform;
		Vector3 fromRider = Object.FindObjectOfType<SmoothFollow>().transform.position - rider.position;
		Assert.True(rider.position.z > 10f);
		Assert.Equal(offset, fromRider.x, 0.01f);
		Assert.Equal(0.875f, fromRider.y, 0.01f);
		// The camera sits 3.25 behind the rider, matching the saved distance.
		Assert.Equal(-3.25f, fromRider.z, 0.01f);
	}

	[Fact]
	public void BackKeyClosesOneLayerThenAsksToExit()
	{
		Play play = new Play();
		play.Do("click Upgrade character", "click Character", "key Escape");
		Assert.Contains("Button \"Bike\"", play.Screen());
		play.Do("key Escape", "key Escape");
		string screen = play.Screen();
		Assert.Contains("Label \"Are you sure you want to exit the game?\"", screen);
		// The menu buttons stay disabled while the exit dialog is open.
		Assert.Contains("Button \"Upgrade character\" 448,540 320x58 disabled", screen);
		// A third Escape closes the exit dialog instead of quitting.
		Assert.DoesNotContain("exit the game", play.Do("key Escape", "screen"));
		play.Do("key Escape", "click Exit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void DraggingOnTheLeftTurnsTheCharacter()
	{
		Play play = new Play();
		Assert.Contains("euler=(0,180,0)", play.Do("show MenuCharacter"));
		// A 100 px drag turns the character 100 degrees, from 180 to 80.
		Assert.Contains("euler=(0,80,0)", play.Do("drag 200 300 300 300", "show MenuCharacter"));
		// Outside the drag zone nothing turns.
		Assert.Contains("euler=(0,80,0)", play.Do("drag 700 300 800 300", "show MenuCharacter"));
	}

	[Fact]
	public void QueuedSkillStepsAreBoughtTogether()
	{
		Play play = Play.WithMoney(1000);
		play.Do("click Upgrade character", "click Skills");
		// Three steps of Jump (200 each) and one of Balance.
		play.Do("click 1088 245", "click 1088 245", "click 1088 245", "click 1088 504");
		// Three Jump steps (3 × 200) and one Balance step (200) make 800.
		Assert.Contains("Label \"-800\"", play.Screen());
		play.Do("click Buy");
		Assert.Contains("Are you sure you want to buy these skills for 800 dollars?", play.Screen());
		play.Do("click Yes");
		play = play.Restart();
		Assert.Equal(200, Play.Saved.Money);
		// Jump is skill 0 and Balance skill 4.
		Assert.Equal(new[] { 3, 0, 0, 0, 1 }, Play.Saved.Skills);
		// Only one more step is affordable.
		play.Do("click Upgrade character", "click Skills", "click 1088 245", "click 1088 245");
		// With 200 left, the second Jump click adds nothing to the queue.
		Assert.Contains("Label \"-200\"", play.Screen());
	}
}
