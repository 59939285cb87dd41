/*
 * Each test starts on the main menu with PlayerPrefs cleared, sends command lines through
 * Program.Play and checks the change lines that Show printed. Level opens the selection screen,
 * picks a level and waits 150 frames before the test's own commands. The engine's lists are
 * emptied by every load, so each test begins from the scene that Start built.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Feeds the example a player's commands and reads what it prints; one class, so the engine's statics are never shared.
public class GameTests
{
	/// <summary>
	/// Enters the three rings one after another, then lets 155 frames pass before any later
	/// command.
	/// </summary>
	const string AllRings = "enter Ring1\nenter Ring2\nenter Ring3\nwait 3.1\n";
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Clearing PlayerPrefs keeps unlocks from an earlier test out of this one. The output is
	/// redirected before Start so nothing is written to the real console.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
		Program.Start();
	}

	// Goes on from where the last commands left the game, and returns only what these printed.
	string Play(string commands)
	{
		// Clearing the builder leaves only what this call printed.
		output.GetStringBuilder().Clear();
		Program.Play(new StringReader(commands));
		return output.ToString();
	}

	string Level(int level, string commands) => Play($"load LevelSelection\nSelectLevel {level}\nwait 3\n" + commands);

	[Fact]
	public void MainMenuOpensTheStoreAndLevelSelection()
	{
		string shown = Play("RateUsButton\nStickmanAd\nPlayButton\nwait 0.1");
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.AlreRa.Crime.City.Simulator.Santa", shown);
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.AlreRa.Stickman.Detective.Rope.Super.Hero", shown);
		Assert.Contains("LoadingDialog: shown\nscene LevelSelection\nad interstitial staticAd", shown);
	}

	[Fact]
	public void LevelSelectionTurnsPanelsAndGoesBack()
	{
		string shown = Play("load LevelSelection\nwait 2\nRightButton\nBackButton\nwait 0.1");
		Assert.Contains("Canvas: shown", shown);
		Assert.Contains("sound LevelSelection plays\nPanel1: hidden\nPanel2: shown\nLeftButton Button: interactable\nRightButton Button: not interactable", shown);
		Assert.EndsWith("scene Main\nad banner BOTTOM\n", shown);
	}

	[Fact]
	public void RingLevelIsWonAndUnlocksTheNext()
	{
		string shown = Level(1, AllRings + "load LevelSelection");
		Assert.Contains("Levels/Level1/Ring3: hidden", shown);
		Assert.Contains("sound ring", shown);
		Assert.Contains("Player/Arrow rotation", shown);
		Assert.Contains("WinPanel: shown", shown);
		Assert.Contains("Panel1/Level2 Button: interactable", shown);
	}

	[Fact]
	public void InjuredGirlIsCarriedToTheDoctor()
	{
		string shown = Level(2, "enter InjuredGirl\nwait 1\nwait 2\nenter DropPoint\nwait 6");
		Assert.Contains("Fader CanvasGroup: alpha 1", shown);
		Assert.Contains("MainCam/RescueMusic AudioSource: enabled", shown);
		Assert.Contains("Levels/Level2/Gift: shown", shown);
		Assert.Contains("animation Doctor Happy", shown);
		Assert.Contains("Player/ShoulderGirl: shown", shown);
		Assert.Contains("WinPanel: shown", shown);
	}

	[Fact]
	public void RobbersLevelIsWonOnceAllAreKilled()
	{
		string shown = Level(3, "destroy Robber1\nupdateSubObjective\nwait 2\ndestroy Robber2\nupdateSubObjective\nwait 0.9\n");
		Assert.DoesNotContain("Player/Arrow: hidden", shown);
		shown = Play("wait 4");
		Assert.Contains("Player/Arrow: hidden", shown);
		Assert.Contains("WinPanel: shown", shown);
	}

	[Fact]
	public void MagicShowsItsEffectForTenSeconds()
	{
		// 9.9 seconds is 495 frames, which is short of the ten seconds; the next 0.2 seconds
		// brings the total to 505 frames.
		string shown = Level(1, "Magic\nwait 9.9\n");
		Assert.Contains("Player/MagicEffect: shown", shown);
		Assert.DoesNotContain("MagicEffect: hidden", shown);
		Assert.Contains("Player/MagicEffect: hidden", Play("wait 0.2"));
	}

	[Fact]
	public void FreeKillSpawnsEnemiesUntilThePlayerDies()
	{
		string shown = Play("load LevelSelection\nFreeKillLevel\nwait 0.1\nEnemyKilled\nPlayerDead\nwait 3.9");
		Assert.Contains("scene FreeKillMode", shown);
		// Exactly two enemies have been copied from the prefabs by this point.
		Assert.Equal(2, Engine.objects.Count(o => o.name.EndsWith("(Clone)")));
		Assert.DoesNotContain("LosePanel", shown);
		Assert.Contains("LosePanel: shown", Play("wait 0.2"));
	}

	[Fact]
	public void FirstLaunchUnlocksLevelOneOnly()
	{
		string shown = Play("load LevelSelection");
		Assert.Contains("Panel1/Level1 Button: interactable", shown);
		Assert.DoesNotContain("Level2 Button", shown);
	}

	[Fact]
	public void LeftOnTheFirstPanelDoesNothing()
	{
		Assert.EndsWith("\nsound LevelSelection plays\n", Play("load LevelSelection\nLeftButton"));
	}

	[Fact]
	public void LoadingBarIsFullBeforeTheLevelOpens()
	{
		// The first wait runs 3 frames and the second runs 1. The bar must read 1 on the line just
		// before the GamePlay scene is announced.
		string shown = Play("load LevelSelection\nSelectLevel 1\nwait 0.06\nwait 0.02");
		Assert.Contains("LoadingDialog/LoadingBar Slider: 1\nscene GamePlay", shown);
	}

	/// <summary>
	/// Level 1 with 1 unlocked raises the count to 2; with 5 already unlocked it stays 5; level 10
	/// stays 10, because UIManager1 caps the next level at the 10 children of Levels.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 2)]
	[InlineData(1, 5, 5)]
	[InlineData(10, 10, 10)]
	public void WinUnlocksTheNextLevelOnly(int level, int unlocked, int expected)
	{
		PlayerPrefs.SetInt("UnlockLevels", unlocked);
		Level(level, AllRings);
		Assert.Equal(expected, PlayerPrefs.GetInt("UnlockLevels"));
	}

	[Fact]
	public void RingEnteredTwiceCountsOnce()
	{
		Level(1, "");
		var ring = GameObject.Find("Ring1").GetComponent<Rings>();
		var player = GameObject.Find("Player").GetComponent<Collider>();
		// Two trigger entries on the same ring must move the objective count only once.
		Engine.Call(ring, "OnTriggerEnter", player);
		Engine.Call(ring, "OnTriggerEnter", player);
		Assert.Equal(1, GameManager.instance.currentObjective);
	}

	/// <summary>
	/// Whichever result comes first must show, and the other panel must not be printed at all.
	/// </summary>
	[Theory]
	[InlineData("PlayerDead\nwait 4.1\n" + AllRings, "LosePanel", "WinPanel")]
	[InlineData(AllRings + "PlayerDead\nwait 4.1\n", "WinPanel", "LosePanel")]
	public void OnlyTheFirstResultShows(string commands, string first, string later)
	{
		string shown = Level(1, commands);
		Assert.Contains(first + ": shown", shown);
		Assert.DoesNotContain(later, shown);
	}

	[Fact]
	public void CountdownRunningOutLoses()
	{
		// Added to Level's 3 seconds this makes 59.9 of the level's 60 seconds, so only the
		// following 0.2 seconds runs the clock out.
		string shown = Level(1, "wait 56.9");
		Assert.DoesNotContain("LosePanel", shown);
		shown = Play("wait 0.2");
		Assert.Contains("TimerText Text: \"0\"", shown);
		Assert.Contains("LosePanel: shown", shown);
	}

	[Theory]
	[InlineData(1, "Player vShooterMeleeInput: disabled")]
	[InlineData(3, "log InputSMEnabled")]
	[InlineData(10, "Player vShooterMeleeInput: disabled")]
	public void MeleeOnLevelThreeAndWebBulletsFromLevelTen(int level, string melee)
	{
		string shown = Level(level, "");
		Assert.Contains(melee, shown);
		// The web bullet button is hidden on every level below 10 and left shown on level 10.
		Assert.Equal(level < 10, shown.Contains("WebBulletButton: hidden"));
	}
}
