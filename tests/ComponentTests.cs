using Xunit;

public class ComponentTests
{
	[Fact]
	public void FpsScriptAveragesTheFrameRateAndTheOldOneShowsTheTestOverlay()
	{
		Play play = new Play();
		// FPSScript reads 0 before its first 0.5 s interval and 30 after, because each frame here
		// lasts a thirtieth of a second.
		play.Do("add Main Camera FPSScript", "add Main Camera FpsScriptold");
		Assert.Contains("FPSScript updateInterval=0.5 FPS=0", play.Do("show Main Camera"));
		string screen = play.Do("wait 1", "screen");
		Assert.Contains("FPSScript updateInterval=0.5 FPS=30", play.Do("show Main Camera"));
		Assert.Contains("Label \"TEST VERSION | TEST VERSION  | TEST VERSION\" 1024,144", screen);
		Assert.Contains("Box \"Test Version - FPS: 30.00\"", screen);
	}

	[Fact]
	public void DropInTurnsARiderThatEntersItToFaceDown()
	{
		Play play = new Play();
		play.Do("click WhiteBiggerThan", "click WhiteBiggerThan", "click Play", "wait 1");
		play.Do("click Speed Up", "click Speed Up", "click Speed Up", "click Speed Up", "click Speed Up", "wait 6");
		// After six seconds the rider has not reached the drop-in yet. The next three seconds
		// carry it in.
		Assert.Contains("euler=(0,0,0)", play.Do("show PlayerPfb(Clone)"));
		Assert.DoesNotContain("Collided", play.Log);
		play.Do("wait 3");
		Assert.Contains("Collided", play.Log);
		Assert.Contains("euler=(90,0,0)", play.Do("show PlayerPfb(Clone)"));
	}
}
