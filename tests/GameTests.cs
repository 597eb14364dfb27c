/*
 * Drives the example through Program.Run and checks its printed output, screen lines and game
 * state. xUnit builds a fresh instance for each test; the constructor captures the console, seeds
 * Random with 7 and calls Program.Start, so each test begins at Home with quit cleared. Parallel
 * runs are turned off because the engine, the console and PlayerPrefs are static and shared. Play
 * returns only what its commands printed, and Look parses the screen; the helpers below use both
 * to find rising words and blocks and drag one onto another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes on the stand-in engine with the example's typed commands.
public class GameTests
{
	/// <summary>
	/// X and Y are kept as printed, with two decimals, so Drag can pass them straight back as
	/// command numbers. Value is the text or the sprite name.
	/// </summary>
	record Line(string Path, string X, string Y, string Value);

	const string FlyText = "Words/WordFly(Clone)/Canvas/Text";
	const string BlockWord = "Words/WordBlock(Clone)/Canvas/Word";
	static readonly string[] Mantra = { "ana", "kidung", "rumeksa", "ing", "wengi" };
	static readonly string[] Decoys = { "sapi", "meja", "pintu", "kursi", "sepatu" };
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		Console.SetOut(output);
		Console.SetError(TextWriter.Null);
		UnityEngine.Random.InitState(7);
		Program.Start();
	}

	string Play(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (var c in commands) Program.Run(c);
		return output.ToString();
	}

	string ToGameplay()
	{
		return Play("click 0 0", "click 0 0", "click 0 0");
	}

	List<Line> Look()
	{
		// A line such as "Banner/MantraText (0.00, 4.00, 0.00) MANTRA 1" gives Path
		// "Banner/MantraText", X "0.00", Y "4.00" and Value "MANTRA 1"; z is skipped.
		return Play("look").Split('\n', StringSplitOptions.RemoveEmptyEntries)
			.Select(l => Regex.Match(l, @"^(\S+) \(([^,]+), ([^,]+), [^)]+\) ?(.*)$").Groups)
			.Select(g => new Line(g[1].Value, g[2].Value, g[3].Value, g[4].Value)).ToList();
	}

	bool Shows(string path, string value)
	{
		// A null value matches any line at that path.
		return Look().Any(l => l.Path == path && (value == null || l.Value == value));
	}

	// Waits a second at a time (just after the candle's tick) for a rising word that is wanted.
	Line WaitForFly(Func<Line, bool> wanted)
	{
		// Thirty looks, with a one-second wait after each failed one, so it throws after 30
		// seconds of play.
		for (int s = 0; s < 30; s++, Play("wait 1"))
		{
			var fly = Look().FirstOrDefault(l => l.Path == FlyText && wanted(l));
			if (fly != null) return fly;
		}
		throw new Exception("no such word rose");
	}

	Line BlockOf(string word)
	{
		return Look().First(l => l.Path.EndsWith("/Canvas/Word") && l.Value == word);
	}

	string Drag(Line fly, Line to)
	{
		return Play("drag " + fly.X + " " + fly.Y + " " + to.X + " " + to.Y);
	}

	// Matches the words left until the level is won; returns what the last drop said.
	string MatchAll()
	{
		string said = "";
		while (GameManager.current.MantraChecked < 5)
		{
			// Only words whose block still shows under the WordBlock path are picked, since a
			// matched block shows under Words/Checked instead.
			var fly = WaitForFly(f => Look().Any(b => b.Path == BlockWord && b.Value == f.Value));
			said = Drag(fly, BlockOf(fly.Value));
		}
		return said;
	}

	[Fact]
	public void TitlePlaysItsMusicAndAClickOpensTheStory()
	{
		// Both commands are rejected: "wait x" has no number and "click 1" has too few. Each
		// prints the help line and runs no frame.
		var said = Play("wait x", "click 1");
		Assert.Equal(2, Regex.Matches(said, "commands: look").Count);
		Assert.DoesNotContain("sound", said);
		Assert.Equal("sound soundFull\nscene Story\n", Play("click 3 3"));
	}

	[Fact]
	public void StoryClickOpensTheMap()
	{
		Play("click 0 0");
		Assert.Equal("scene Map\n", Play("click 3 3"));
	}

	[Fact]
	public void MapButtonStartsTheFirstLevelWhateverLevelWasSaved()
	{
		PlayerPrefs.SetInt("Level", 2);
		Assert.Contains("scene Gameplay", ToGameplay());
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void LevelStartsAfterTheBannerAndTheCandleBurnsDown()
	{
		ToGameplay();
		var game = GameManager.current;
		Assert.Equal(Mantra, game.MantraWord);
		Assert.Equal(Decoys, game.RandomWord);
		Assert.False(game.isPlaying);
		Assert.True(Shows("Banner/MantraText", "MANTRA 1"));
		Play("wait 2");
		Assert.True(game.isPlaying);
		Assert.False(Shows("Banner/MantraText", null));
		// After 2 and then 10.5 more seconds, Limit is 47 and the candle's height scale is 47/60,
		// about 0.78.
		Play("wait 10.5");
		Assert.Equal(47, game.Limit);
		Assert.Equal(47f / 60, GameObject.Find("lilin").transform.localScale.y, 4);
	}

	[Fact]
	public void BlocksShowTheMantraInOrder()
	{
		ToGameplay();
		Play("wait 2");
		// Screen lines follow creation order, so the blocks are sorted by X to read the mantra
		// from left to right.
		var blocks = Look().Where(l => l.Path == BlockWord).OrderBy(l => float.Parse(l.X, CultureInfo.InvariantCulture));
		Assert.Equal(Mantra, blocks.Select(l => l.Value));
	}

	[Fact]
	public void WordsOfBothListsRiseOnlyInPlayAndArePutAwayAtTheTop()
	{
		ToGameplay();
		Play("wait 1.9");
		Assert.False(Shows(FlyText, null));
		var seen = new HashSet<string>();
		for (int i = 0; i < 20; i++, Play("wait 0.25"))
			foreach (var l in Look().Where(l => l.Path == FlyText)) seen.Add(l.Value);
		Assert.Contains(seen, Mantra.Contains);
		Assert.Contains(seen, Decoys.Contains);
		var flies = ObjPool.current.pooledObject.Where(g => g.name == "WordFly(Clone)");
		// Top sits at height 8. A word that reached it has been made inactive, and no active word
		// is at or above it.
		Assert.Contains(flies, g => !g.activeSelf && g.transform.position.y >= 8);
		Assert.DoesNotContain(flies, g => g.activeSelf && g.transform.position.y >= 8);
	}

	[Fact]
	public void AWordDroppedOnItsBlockMatchesAndAnyOtherDropCostsTwo()
	{
		ToGameplay();
		Play("wait 2");
		var game = GameManager.current;
		var fly = WaitForFly(f => Mantra.Contains(f.Value));
		var block = BlockOf(fly.Value);
		// Drag uses only X and Y, so these altered copies serve as points: first below the block,
		// then above it, then back onto it.
		var above = block with { Y = "5" };
		Drag(fly, block with { Y = "-1" }); // it rises through its block
		Play("wait 1");
		Assert.Contains("Dukun Cantfindtag", Drag(WaitForFly(f => f.X == block.X), above));
		float limit = game.Limit;
		Assert.Contains("Dukun FindTag", Drag(above, block));
		Assert.True(Shows("Words/Checked/Canvas/Found", fly.Value));
		Assert.True(Shows("Words/Checked/hippo", "hippoHappy"));
		Assert.Equal(2, Look().Count(l => l.Path.StartsWith("Words/Checked/Tick")));
		Assert.Equal((234, 1, limit), (game.Score, game.MantraChecked, game.Limit));

		var other = BlockOf(Mantra.First(w => w != fly.Value));
		// Three wrong drops of the word already matched: onto its own block again, onto another
		// mantra block, and onto empty space at (5, -3). Each costs 2 of Limit and leaves the
		// score unchanged.
		foreach (var to in new[] { block, other, new Line("", "5", "-3", "") })
		{
			var again = WaitForFly(f => f.Value == fly.Value);
			limit = game.Limit;
			Assert.Contains("Dukun Cantfindtag", Drag(again, to));
			Assert.Equal((234, 1, limit - 2), (game.Score, game.MantraChecked, game.Limit));
		}
	}

	[Fact]
	public void WinningALevelShowsItsItemAndStartsTheNext()
	{
		ToGameplay();
		Play("wait 2");
		Assert.EndsWith("Dukun FindTag\nsound WinSound\n", MatchAll());
		Assert.Equal("Dukun isWin\nDukun isBack\n", Play("wait 3"));
		Assert.True(Shows("ItemWin/Item", "keris"));
		Assert.Contains("scene Gameplay", Play("wait 1.1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.True(Shows("Banner/MantraText", "MANTRA 2"));
		Assert.True(Shows("ItemPicture/Picture1", "keris"));
	}

	[Fact]
	public void WinningTheThirdLevelEndsTheGame()
	{
		ToGameplay();
		PlayerPrefs.SetInt("Level", 2);
		// LoadLevelAsync only sets Engine.next, so the next frame ends by reloading Gameplay with
		// level 2 saved.
		Application.LoadLevelAsync("Gameplay");
		Play("wait 2.1");
		MatchAll();
		Assert.EndsWith("scene Akhiran\nsound soundFull\n", Play("wait 4.1"));
		Play("wait 4.5");
		Assert.False(Engine.quit);
		Play("wait 1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void WhenTheCandleIsOutTheLevelIsLost()
	{
		ToGameplay();
		Assert.Contains("sound FailSound\nDukun isFail\n", Play("wait 60"));
		Assert.False(Shows("ItemLose", null));
		Play("wait 4");
		Assert.True(Shows("ItemLose", null));
		Assert.False(Engine.quit);
		Play("wait 2");
		Assert.True(Engine.quit);
	}
}
