/*
 * Tests game rules: when an interstitial ad is shown after quitting a level, how the next level is
 * chosen, how cleared levels are counted, and how a level is read from JSON. QuitOnce writes the
 * ad counters to PlayerPrefs, then plays a scripted session through RunHost and returns its log,
 * which the ad test searches. The other tests call static controllers directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	string QuitOnce(int gamesPlayed, long lastShow)
	{
		// Setting FirstTime to 1 and the ad counters before the run sets the state the session
		// starts from.
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("adGamesPlayed", gamesPlayed);
		PlayerPrefs.SetInt("adLastShow", (int)lastShow);
		// The script opens Play, package 2 and level 1, dismisses the message, then quits from the
		// menu. The waits let each scene load before the next click.
		return RunHost("en", "wait 1", "click Play", "wait 2", "click PackageCell 2", "wait 2", "click LevelCell 1", "wait 4",
			"click Message", "wait 1", "click Menu", "wait 0.6", "click Quit", "wait 3");
	}

	[Fact]
	public void TheInterstitialWaitsFiveMinutesSinceTheLastUnlessMoreThanEightGamesWentBy()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// With the last show set to now, 3 games give no ad but 8 games do. A last show of 0 with
		// 1 game also gives no ad.
		string recent = QuitOnce(3, now);
		Assert.DoesNotContain("interstitial ad shown", recent);
		Assert.Contains("scene: Menu", recent);
		Assert.Contains("interstitial ad shown", QuitOnce(8, now));
		Assert.DoesNotContain("interstitial ad shown", QuitOnce(1, 0));
	}

	[Fact]
	public void NextLevelGoesOnInThePackageThenToTheNextPackageAndEndsAfterTheLast()
	{
		List<INKdPackage> packages = PackagesLoader.GetPackages();
		LevelSelectorController.SetPackage(packages[0]);
		// The package has no level 4, so it is rejected.
		Assert.False(LevelSelectorController.SetLevelParams(4));
		LevelSelectorController.SetLevelParams(2);
		Assert.True(LevelSelectorController.GetNextLevel());
		Assert.Equal(3, LevelSelectorController.GetCurrentLevelParams().stage_);
		// Going on from level 3 moves to level 1 of the next package.
		Assert.True(LevelSelectorController.GetNextLevel());
		Assert.Same(packages[1], LevelSelectorController.GetCurrentPackage());
		Assert.Equal(1, LevelSelectorController.GetCurrentLevelParams().stage_);
		LevelSelectorController.SetLevelParams(3);
		// Level 3 of the second package is the last, so both getters then return null.
		Assert.False(LevelSelectorController.GetNextLevel());
		Assert.Null(LevelSelectorController.GetCurrentPackage());
		Assert.Null(LevelSelectorController.GetCurrentLevelParams());
	}

	[Fact]
	public void ProgressCountsEachClearedLevelOncePerPackage()
	{
		DataConfigLevels.UpdateLevel(new LevelParams(1, 2));
		// Clearing level 2 twice, once through each overload, counts once, so package 1 totals 2.
		DataConfigLevels.UpdateLevel(1, 2);
		DataConfigLevels.UpdateLevel(1, 3);
		DataConfigLevels.UpdateLevel(2, 3);
		Assert.Equal(2, DataConfigLevels.GetPackage(1).TotalLevelsCleared());
		Assert.True(DataConfigLevels.GetPackage(2).IsLevelCleared(3));
		Assert.False(DataConfigLevels.GetPackage(2).IsLevelCleared(2));
		// A package with no cleared levels reports 0.
		Assert.Equal(0, DataConfigLevels.GetPackage(7).TotalLevelsCleared());
		DataConfigLevels.Reset();
		Assert.Equal(0, DataConfigLevels.GetPackage(1).TotalLevelsCleared());
	}

	[Fact]
	public void TheFileParserReadsALevel()
	{
		Level level = FileParser.ParseLevel(JSONNode.Parse(
			"{\"gridSize\": 2, \"colorsTypes\": [[255, 255, 255], [255, 0, 0]], \"colors\": [1, 0, 0, 1]," +
			" \"pieces\": [{\"quantity\": 2, \"positions\": [[0, 0], [1, -1]]}], \"steps\": [{\"piece\": 0, \"position\": 2, \"color\": 1}]}"));
		Assert.Equal(2, level.gridSize_);
		Assert.Empty(level.messages_);
		Assert.Equal(new[] { 1, 0, 0, 1 }, level.colorsValues_);
		// Cell 0 holds colour type 1, [255, 0, 0], which scales to red (1, 0, 0, 1).
		Assert.Equal(new Color(1, 0, 0, 1), level.colors_[0]);
		Assert.Equal(new Color(1, 1, 1, 1), level.colors_[1]);
		Assert.Equal(2, level.pieces_[0].initialQuantity_);
		// Block offsets may be negative, as (1, -1) shows.
		Assert.Equal(new[] { 0, 0, 1, -1 }, level.pieces_[0].blocks_.SelectMany(p => new[] { p.x_, p.y_ }));
		Assert.Equal(new[] { 0, 2, 1 }, level.steps_.SelectMany(s => new[] { s.pieceNumber_, s.gridPositionNumber_, s.colorNumber_ }));
	}
}
