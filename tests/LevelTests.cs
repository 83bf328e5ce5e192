using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Picks the mode with the mode arrows and plays map 1.
	/// </summary>
	static Play Level(int mode, Play play = null)
	{
		play = play ?? new Play();
		for (int i = 0; i < mode; i++)
			play.Do("click WhiteBiggerThan");
		play.Do("click Play", "wait 1");
		return play;
	}

	/// <summary>
	/// Takes only the position part, so rotation and other fields may differ between the two
	/// readings.
	/// </summary>
	static string Position(string shown)
	{
		return Regex.Match(shown, @"position=\([^)]*\)").Value;
	}

	[Fact]
	public void TheLevelSpawnsTheRiderTheCameraAndTheBoughtItems()
	{
		Play first = new Play();
		// The shirt kind is saved before the restart, so the spawned model must read it from the
		// save file.
		Play.Saved.CurrentAppearance.ShirtKind = 1;
		SaveScript.Singleton.SaveFromTempData();
		Play play = Level(0, first.Restart());
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("PlayerPfb(Clone) active=True tag=Untagged position=(0,0,0)", play.Do("show PlayerPfb(Clone)"));
		Assert.Contains("SmoothFollow", play.Do("show MainCamPfb(Clone)"));
		string model = play.Do("show bmxPlayerModel");
		Assert.Contains("child HoodieZip\n", model);
		Assert.Contains("child T-ShirtPlain (inactive)", model);
		Assert.Contains("child HairShort\n", model);
		// A three-minute clock one second in reads 02:59, so the prefix is enough.
		Assert.Contains("Label \"02:5", play.Screen());
	}

	[Fact]
	public void ATimedRunScoresEndsPaysOutAndSaves()
	{
		Play play = Level(0);
		play.Do("click Jump", "click Flip Forward", "wait 3");
		Assert.Contains("Label \"500\" 512,11", play.Screen());
		// 180 more seconds outlasts the three-minute clock, so the run has ended.
		string screen = play.Do("wait 180", "screen");
		Assert.Contains("[ad] RequestInterstitialLoad", play.Log);
		Assert.Contains("You scored 500 points! | That's a new highscore!", screen);
		// The high score is kept per map, here map 1.
		Assert.Equal(500, PlayerPrefs.GetInt("HighScoreMap1"));
		// The ended run can't be paused and left without its payout.
		Assert.DoesNotContain("Paused", play.Do("click PauseIcon", "screen"));
		screen = play.Do("click Main Menu", "wait 1", "screen");
		Assert.Contains("[ad] RequestInterstitialShow", play.Log);
		// 100 plus one per 50 points, and the two challenges the run completed.
		Assert.Contains("Label \"110 | 200 | 310\"", screen);
		Assert.Contains("Label \"Finish 1 timed runs\"", screen);
		// Continue stays disabled until each completed challenge has been acknowledged with Okay.
		Assert.Contains("Button \"Continue\" 512,576 256x58 disabled", screen);
		screen = play.Do("click Okay", "screen");
		Assert.Contains("Label \"Land 1 tricks\"", screen);
		screen = play.Do("click Okay", "click Continue", "screen");
		// The new balance appears in the menu's money label at the same spot as in MenuTests.
		Assert.Contains("Label \"310\" 544,94", screen);
		play.Restart();
		Assert.Equal(310, Play.Saved.Money);
		Assert.Equal(1f, Play.Saved.Challenges[0]);
		// Challenge 0 counts finished timed runs. Challenge 8 holds the run's 500 points.
		Assert.Equal(500f, Play.Saved.Challenges[8]);
	}

	[Fact]
	public void TheClockWaitsForATrickLineStillInTheAir()
	{
		Play play = Level(0);
		// 178.5 s plus 1.5 s takes the clock to zero while the star trick is still airborne. Two
		// more seconds let the rider land.
		play.Do("wait 178.5", "click Jump", "click Star Trick", "wait 1.5");
		string screen = play.Screen();
		Assert.Contains("Label \"00:00\"", screen);
		Assert.DoesNotContain("You scored", screen);
		// The Star Trick line alone scores 250.
		Assert.Contains("You scored 250 points!", play.Do("wait 2", "screen"));
	}

	[Fact]
	public void SecondsOnTheRailCountForTheLandedLine()
	{
		Play play = Level(2);
		play.Do("click Speed Up", "click Speed Up", "click Speed Up", "click Speed Up", "click Speed Up");
		play.Do("click Jump", "click Flip Forward", "wait 3");
		// The rail (10 units long) and the rider (2) overlap for 1.2 s at 10 units a second.
		Assert.InRange(Object.FindObjectOfType<MenuToMap>().NewChalVals[5] * 60, 1.1f, 1.3f);
		Assert.Equal(0f, Object.FindObjectOfType<MenuToMap>().NewChalVals[6]);
	}

	[Fact]
	public void SkateAdvancesOnTheRequiredTrickAndEndsAfterFiveBails()
	{
		Play play = Level(1);
		Assert.Contains("Label \"Trick To Do:  | Flip Forward\"", play.Screen());
		// A different trick is not counted.
		play.Do("click Jump", "click Star Trick", "wait 3");
		Assert.DoesNotContain("Trick Landed!", play.Screen());
		play.Do("click Jump", "click Flip Forward", "wait 3");
		string screen = play.Screen();
		Assert.Contains("Label \"Trick Landed!\"", screen);
		// The first landed trick moves the counter from trick 1 to trick 2 of 5 on spot 1.
		Assert.Contains("Label \"Spot  (1/4) | Trick (2/5)\"", screen);
		play.Do("click Next");
		for (int bail = 1; bail <= 5; bail++)
		{
			// The trick is still running when the rider lands.
			play.Do("click Jump", "wait 2", "click Star Trick", "wait 1");
			if (bail < 5)
				Assert.Contains("Label \"Bailed..\"", play.Do("screen", "click Retry"));
		}
		screen = play.Screen();
		Assert.Contains("Label \"Game Over..\"", screen);
		// The single landed trick is all the bails leave on the 20-trick count.
		Assert.Contains("Label \"(1/20)\"", screen);
		screen = play.Do("click Main Menu", "wait 1", "screen");
		Assert.Contains("Label \"Star Trick |  | Star Trick |  | Star Trick |  | Star Trick | \"", screen);
		// One landed trick on map 1 pays 10, and the first landed trick pays its challenge.
		Assert.Contains("Label \"10 | 100 | 110\"", screen);
		// The back key on the reward screen is the menu's, not the ended run's pause.
		play.Do("key Escape");
		Assert.Equal(1f, Time.timeScale);
		play.Restart();
		Assert.Equal(110, Play.Saved.Money);
	}

	[Fact]
	public void FreeRideShowsTheLastLineAndAsksForAnAdAfter150SecondsAndThenPaysOutOnLeaving()
	{
		Play play = Level(2);
		// Flip Forward (500) and Star Trick (250) in one line make 750.
		play.Do("click Jump", "click Flip Forward", "wait 0.6", "click Star Trick", "wait 2");
		Assert.Contains("Label \"750\" 512,11", play.Screen());
		play.Do("click Jump", "click Flip Backward", "wait 3");
		// The label shows only the last line, Flip Backward's 400, not a running total.
		Assert.Contains("Label \"400\" 512,11", play.Screen());
		Assert.DoesNotContain("RequestInterstitialLoad", play.Log);
		play.Do("wait 150");
		// The ad load is asked for only once 150 s of free ride have passed.
		Assert.Contains("[ad] RequestInterstitialLoad", play.Log);
		string screen = play.Do("click PauseIcon", "click Main Menu", "click Yes", "wait 1", "screen");
		Assert.Contains("[ad] RequestInterstitialShow", play.Log);
		// Free ride pays no money for points. Only the challenge's 100 is paid.
		Assert.Contains("Label \"0 | 100 | 100\"", screen);
		Assert.Contains("Label \"Land 1 tricks\"", screen);
		Assert.Contains("Button \"Play\" 966,626 147x58\n", play.Do("click Okay", "click Continue", "screen"));
		play.Restart();
		Assert.Equal(100, Play.Saved.Money);
		Assert.Equal(2f, Play.Saved.Challenges[2]);
	}

	[Fact]
	public void PauseListsTricksSetsAndReturnsToTheRespawnPointAndLeaves()
	{
		Play play = Level(2);
		play.Do("click Speed Up", "click Speed Up", "wait 2", "click PauseIcon");
		string screen = play.Screen();
		Assert.Contains("Label \"Paused\"", screen);
		Assert.DoesNotContain("Button \"Jump\"", screen);
		Assert.Contains("paused=True", play.Do("show Sounds"));
		Assert.Contains("DrawTexture \"TrickListText\"", play.Do("click Trick List", "screen"));
		Assert.Contains("DrawTexture \"GrindListText\"", play.Do("click Grind List", "screen"));
		play.Do("click Back", "click Set RP");
		Assert.Contains("Are you sure you want to set the Respawn position to here?", play.Screen());
		play.Do("click Yes");
		string spawn = play.Do("show SpawnPos");
		// Set RP must have moved the spawn point off the origin.
		Assert.DoesNotContain("position=(0,0,0)", spawn);
		Assert.Contains("paused=False", play.Do("show Sounds"));
		play.Do("wait 2", "click PauseIcon", "click Go to RP", "click Yes");
		// Go to RP puts the rider exactly back on the spawn position.
		Assert.Equal(Position(spawn), Position(play.Do("show PlayerPfb(Clone)")));
		play.Do("click PauseIcon", "click Main Menu", "click Yes", "wait 1");
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("Button \"Play\"", play.Screen());
	}
}
