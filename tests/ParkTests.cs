using UnityEngine;
using Xunit;

public class ParkTests
{
	/// <summary>
	/// A run with one park saved through the editor: the start marker moved to (310, 1, 300) and
	/// turned, a grind rail at (290, 0.05, 301); it ends on the park list.
	/// </summary>
	static Play WithSavedPark()
	{
		Play play = new Play();
		play.Do("click Custom Parks", "click Create New", "click Yes");
		// The marker is picked where it shows, panned 10 units right and turned.
		play.Do("click IconSelectRamp", "click 640 352", "drag 600 400 500 400", "click RotateIcon", "click AcceptIcon");
		play.Do("click IconRamps", "click CatRails", "click PicGrindRail", "drag 500 400 700 400", "click AcceptIcon");
		play.Do("click SaveIcon", "click ExitIcon", "frames 1", "click Yes");
		return play;
	}

	[Fact]
	public void RampsGoOnlyWhereFreeAndTheSavedParkIsEditedAgain()
	{
		Play play = new Play();
		// A new park with no ramps is not saved, and says nothing of saving.
		Assert.DoesNotContain("Saved as park", play.Do("click Custom Parks", "click Create New", "click Yes", "click SaveIcon", "screen"));
		play.Do("click IconRamps", "click CatRamps", "click PicQuarterPipe");
		// The first ramp comes down on the start marker.
		string screen = play.Screen();
		Assert.Contains("DrawTexture \"RedRingTexture\"", screen);
		Assert.Contains("Button \"AcceptIcon\" 485,605 94x94 disabled", screen);
		// Panning 100 px right takes the view and the held ramp 10 units left, off the marker.
		Assert.Contains("position=(290,0.05,300)", play.Do("drag 600 400 700 400", "show QuarterPipe(Clone)"));
		Assert.DoesNotContain("RedRingTexture", play.Screen());
		// The next one comes down on the first: it is deleted.
		play.Do("click AcceptIcon", "click PicKicker");
		Assert.Contains("Button \"AcceptIcon\" 485,605 94x94 disabled", play.Screen());
		Assert.Contains("no object", play.Do("click DeleteIcon", "show Kicker(Clone)"));
		play.Do("drag 600 400 600 300", "click PicBank", "click RotateIcon", "click AcceptIcon");
		// Clicking the first ramp takes it up again.
		Assert.Contains("TriggerColRamp", play.Do("click IconSelectRamp", "click 640 316", "show QuarterPipe(Clone)"));
		play.Do("click AcceptIcon", "click IconSurroundings", "click SurroundDesert", "click IconParkSize", "click ParkMedium");
		play.Do("click IconIndoor", "click IconRampMaterial", "click RampMaterial2");
		Assert.Contains("MeshRenderer materials=Ramp1Mat:RampTex4,Ramp2Mat:RampTex5", play.Do("show Bank(Clone)"));
		Assert.Contains("position=(300,29.39,270.61)", play.Do("hold ZoomInTexture 0.5", "show Main Camera"));
		Assert.Contains("Box \"Saved as park 1\"", play.Do("click SaveIcon", "screen"));
		play.Do("click ExitIcon", "frames 1", "click Yes");
		Assert.Equal(2, PlayerPrefs.GetInt("Park0Sur"));
		Assert.Equal(2, PlayerPrefs.GetInt("Park0Park"));
		Assert.Equal(2, PlayerPrefs.GetInt("Park0RampMat"));
		Assert.True(PlayerPrefsX.GetBool("Park0Inside"));
		Assert.Equal(new[] { 0, 2 }, PlayerPrefsX.GetIntArray("Park0Kinds"));

		play = play.Restart();
		play.Do("click Custom Parks", "click Map 1", "click Edit Map");
		Assert.Contains("position=(290,0.05,300) euler=(0,0,0)", play.Do("show QuarterPipe(Clone)"));
		Assert.Contains("euler=(0,45,0)", play.Do("show Bank(Clone)"));
		Assert.Contains("ParkIndoor1(Clone) active=True", play.Do("show ParkIndoor1(Clone)"));
		Assert.Contains("TerrainDesert(Clone) active=True", play.Do("show TerrainDesert(Clone)"));
		Assert.Contains("color=(0.6,0.6,0.8)", play.Do("show Directional light"));
		Assert.Contains("materials=Ramp1Mat:RampTex4,Ramp2Mat:RampTex5", play.Do("show QuarterPipe(Clone)"));
	}

	[Fact]
	public void DeletingTheOnlyParkEmptiesTheList()
	{
		Play play = WithSavedPark();
		Assert.Contains("Button \"Map 1\"", play.Screen());
		Assert.Contains("Are you sure you want to delete Map 1?", play.Do("click Delete Map", "screen"));
		string screen = play.Do("click Yes", "screen");
		Assert.DoesNotContain("Map 1", screen);
		Assert.Contains("Button \"Edit Map\" 538,353 256x58 disabled", screen);
		Assert.Equal(0, PlayerPrefs.GetInt("Park0Sur"));
	}

	[Fact]
	public void ASavedParkIsPlayedWithTheRiderAtItsStartMarker()
	{
		Play play = WithSavedPark();
		// Edited again: the marker, held onto the rail where it can't be accepted, stays there when
		// ramp mode is left, and the ramps get the second material.
		play.Do("click Map 1", "click Edit Map", "click IconSelectRamp", "click 752 352", "drag 500 400 700 400");
		Assert.Contains("DrawTexture \"RedRingTexture\"", play.Screen());
		Assert.Contains("position=(290,1,300) euler=(0,225,0)", play.Do("click IconSurroundings", "show StartPosPfb(Clone)"));
		play.Do("click IconRampMaterial", "click RampMaterial1", "click SaveIcon", "click ExitIcon", "frames 1", "click Yes");
		play.Do("click Map 1", "click Play", "wait 1");
		Assert.Equal(4, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
		Assert.Contains("position=(290,1,300) euler=(0,225,0)", play.Do("show PlayerPfb(Clone)"));
		Assert.Contains("position=(290,1,300) euler=(0,225,0)", play.Do("show SpawnPos"));
		string rail = play.Do("show GrindRail(Clone)");
		Assert.Contains("position=(290,0.05,301)", rail);
		Assert.Contains("materials=Ramp1Mat:RampTex2,Ramp2Mat:RampTex3", rail);
		Assert.Contains("Park0(Clone) active=True", play.Do("show Park0(Clone)"));
		Assert.Contains("TerrainGrass(Clone) active=True", play.Do("show TerrainGrass(Clone)"));
	}
}
