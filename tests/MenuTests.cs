using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StartCreatesTheSaveAndDrawsTheMainMenu()
	{
		Play play = new Play();
		string screen = play.Screen();
		Assert.Contains("Label \"Main Menu\"", screen);
		Assert.Contains("Label \"Rider\"", screen);
		Assert.Contains("Label \"0\"", screen);
		Assert.Contains("Button \"Play\"", screen);
		Assert.True(File.Exists(Path.Combine(play.Dir, "save.xml")));
	}
}
