using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the start with its own save folder; Do runs commands and returns what they printed.
/// </summary>
public class Play
{
	public readonly string Dir;
	readonly StringWriter output = new StringWriter();
	readonly Runner runner;

	public Play(string dir = null)
	{
		Dir = dir ?? Path.Combine(Path.GetTempPath(), "bmx-test-" + Guid.NewGuid().ToString("N"));
		runner = new Runner(Dir, output);
	}

	public string Do(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string c in commands)
			runner.Do(c);
		return output.ToString().Substring(start);
	}

	/// <summary>
	/// Everything printed since the start.
	/// </summary>
	public string Log
	{
		get { return output.ToString(); }
	}

	public string Screen()
	{
		return Do("screen");
	}

	/// <summary>
	/// Ends this run and starts another on the same save folder.
	/// </summary>
	public Play Restart()
	{
		return new Play(Dir);
	}

	public static SavedCharacter Saved
	{
		get { return SaveScript.Singleton.TempData.AllSavedCharacters[0]; }
	}

	/// <summary>
	/// A run whose save holds that much money, written through the game's own save.
	/// </summary>
	public static Play WithMoney(int money)
	{
		Play first = new Play();
		Saved.Money = money;
		SaveScript.Singleton.SaveFromTempData();
		return first.Restart();
	}
}
