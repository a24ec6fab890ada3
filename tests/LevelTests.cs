/*
 * Drives a level through typed commands and checks what its scene and the game's statics show: the
 * loaded preview, grid, piece counts and buckets, the loading and message flow, stamping, dips and
 * page turns, undo, pause, hints, finishing, moving on across packages, sharing, and ads. Most
 * tests begin with OpenLevel, which marks the start as not the first so Play leads to the package
 * menu. They then place pieces through Stamp and Solve. The ad test runs the host as a second
 * process, so the ad counters it reads are the ones saved to this test's data folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Maps a colour number to the loaded colour list; the tests show that colour 0 is the colour
	/// of an unpainted block.
	/// </summary>
	static Color ColorType(int value) { return GameConstants.loadedColorList_[value]; }

	/// <summary>
	/// One count label per visible piece, such as "x2", in the order Player.Objects holds them.
	/// </summary>
	static string[] PieceCounts() { return All<LevelPieceBound>().Select(b => b.GetComponent<Text>().text).ToArray(); }

	[Fact]
	public void ALevelLoadsWithPreviewGridPiecesBucketsAndMessages()
	{
		// No FirstTime key is set, so this is a first start, and Play opens the tutorial level.
		Play("click Play", "wait 4");
		Level level = LevelLoader.GetCurrentLevelLoaded(null);
		// The preview is 3 by 3: j runs from 0 to 8 with row j / 3 and column j % 3, so j = 5
		// reads LevelDisplayBlock1-2. Its colours must equal level.colors_ in that order.
		Assert.Equal(level.colors_, Enumerable.Range(0, 9).Select(j => Find("LevelDisplayBlock" + j / 3 + "-" + j % 3).GetComponent<Image>().color));
		Assert.Equal(9, All<LevelBlock>().Length);
		Assert.True(All<LevelBlock>().All(b => b.spriteRenderer_.color.Equals(ColorType(0))));
		Assert.Equal(new[] { "x2", "x2" }, PieceCounts());
		Assert.Equal(new[] { ColorType(1), ColorType(2) }, All<LevelBucket>().Select(b => b.paint_.color));
		Assert.Equal("Paint the grid to match\nthe picture at the top", TextOf("MessageText"));
		// Four taps bring up the fifth text. One more tap hides the box, and the game is then
		// IDLE.
		for (int i = 1; i < 5; i++)
			Play("click Message", "wait 0.7");
		Assert.Equal("Undo is at the top right,\nthe menu at the top left", TextOf("MessageText"));
		Play("click Message", "wait 0.7");
		Assert.Null(Find("Message"));
		Assert.Equal(GameConstants.GameState.IDLE, GameConstants.gameState_);
	}

	[Fact]
	public void TheLoadingHidesOnlyAfterEveryPartOfTheLevelHasLoaded()
	{
		// Each listener records Time.time when its notification arrives. hideLoading must come
		// between 0.5 and 1 second after allGameObjectsLoaded.
		float loaded = 0, hidden = 0;
		var listeners = new Dictionary<string, Func<object, object>> {
			{ "allGameObjectsLoaded", _ => loaded = Time.time },
			{ "hideLoading", _ => hidden = Time.time }
		};
		ListenersHolder.Register(listeners);
		Play("click Play", "wait 4");
		ListenersHolder.DeRegister(listeners);
		Assert.InRange(hidden - loaded, 0.5f, 1f);
	}

	[Fact]
	public void AMessageShownWhenTheLastOneHidesKeepsTheScreenBlockedAndTapsAway()
	{
		// Tapping the first message notifies firstMessageRead, and this listener shows a second
		// message at once. The blocker and the box must stay up for it, and it must still tap
		// away.
		var listeners = new Dictionary<string, Func<object, object>> {
			{ "firstMessageRead", _ => ListenersHolder.Notify("showMessage", new MessageNotification.MessageObject(new List<string> { "second" })) }
		};
		ListenersHolder.Register(listeners);
		MessageNotification.Instance.Show(new MessageNotification.MessageObject(new List<string> { "first" }, "firstMessageRead"));
		Play("wait 1", "click Message", "wait 1");
		ListenersHolder.DeRegister(listeners);
		Assert.Equal("second", TextOf("MessageText"));
		Assert.True(Find("MessageColliderBlocker") != null && Find("Message") != null);
		Play("click Message", "wait 1");
		Assert.Null(Find("Message"));
	}

	[Fact]
	public void APieceDroppedOnTheGridPaintsItAndItsCountDrops()
	{
		OpenLevel(1, 1);
		// Nothing has been placed yet, so Undo starts greyed out.
		Assert.Equal(Constants.buttonDisabledColor, Find("Undo").GetComponent<Image>().color);
		// Piece 0 in colour 1, dropped on (1, 0), paints (0, 0), (1, 0) and (2, 0) but not (0, 1).
		// So it covers three blocks in a row, one on each side of its drop block.
		Stamp(0, 1, 1, 0);
		Assert.Equal(new[] { ColorType(1), ColorType(1), ColorType(1), ColorType(0) }, new[] { BlockColor(0, 0), BlockColor(1, 0), BlockColor(2, 0), BlockColor(0, 1) });
		Assert.Equal(new[] { "x1", "x2" }, PieceCounts());
		Assert.Equal(Constants.buttonEnabledColor, Find("Undo").GetComponent<Image>().color);
	}

	[Fact]
	public void APieceIsPlacedOnlyWhereItLiesWhollyOnTheGrid()
	{
		// For the three-wide piece, a drop on x = 0 would reach x = -1 and a drop on x = 2 would
		// reach x = 3, both off the 3-wide grid. Both drops are refused: nothing is painted, the
		// counts stay, and Undo stays disabled.
		OpenLevel(1, 1);
		Stamp(0, 1, 0, 0);
		Stamp(0, 1, 2, 1);
		Assert.True(All<LevelBlock>().All(b => b.spriteRenderer_.color.Equals(ColorType(0))));
		Assert.Equal(new[] { "x2", "x2" }, PieceCounts());
		Assert.Equal(Constants.buttonDisabledColor, Find("Undo").GetComponent<Image>().color);
	}

	[Fact]
	public void ADipChangesThePieceColourAndTheEdgeBucketTurnsTheColourPage()
	{
		OpenLevel(1, 3);
		// Picks up a piece. Its parts on screen (y > 0) start in colour 1.
		Play("touch 180 190", "wait 0.4");
		Assert.True(All<PiecePart>().Where(p => Screen(p).y > 0).All(p => p.spriteRenderer_.color.Equals(ColorType(1))));
		LevelBucket yellow = All<LevelBucket>().First(b => b.paint_.color.Equals(ColorType(2)));
		// Holding the piece over the yellow bucket at height 71 dips it into colour 2.
		Play("move " + Screen(yellow).x + " 71", "wait 0.4");
		Assert.Equal(2, GameConstants.colorValue_);
		Assert.True(All<PiecePart>().Where(p => Screen(p).y > 0).All(p => p.spriteRenderer_.color.Equals(ColorType(2))));
		LevelBucket blue = All<LevelBucket>().First(b => b.paint_.color.Equals(ColorType(4)));
		// Blue is past x 640, off the current bucket page; holding at x 700, over the edge bucket,
		// turns the page so blue lands between 80 and 640. Stamp clamps its moves to these edges
		// for the same reason.
		Assert.True(Screen(blue).x > 640);
		Play("move 700 71", "wait 1");
		Assert.InRange(Screen(blue).x, 80, 640);
		// The colour stays 4 after the piece is released away from the grid.
		Play("move " + Screen(blue).x + " 71", "wait 0.4", "move 360 1000", "release", "wait 1");
		Assert.Equal(4, GameConstants.colorValue_);
	}

	[Fact]
	public void PiecePagesTurnByTheButtonsAndBySwipes()
	{
		OpenLevel(1, 2);
		// The fourth piece of level 2 starts right of the 720-pixel screen. PagesForward and a
		// leftward swipe bring it on; a rightward swipe and PagesBack take it off again.
		LevelPieceBound fourth = All<LevelPieceBound>().Single(b => b.index_ == 3);
		Assert.True(Screen(fourth).x > 720);
		Play("click PagesForward", "wait 1");
		Assert.InRange(Screen(fourth).x, 0, 720);
		Play("touch 100 640", "move 600 640", "release", "wait 1");
		Assert.True(Screen(fourth).x > 720);
		Play("touch 600 640", "move 100 640", "release", "wait 1");
		Assert.InRange(Screen(fourth).x, 0, 720);
		Play("click PagesBack", "wait 1");
		Assert.True(Screen(fourth).x > 720);
	}

	[Fact]
	public void UndoTakesTheLastStampBack()
	{
		OpenLevel(1, 1);
		Stamp(0, 1, 1, 0);
		// After the second stamp paints (1, 0) yellow, the first Undo brings back colour 1 and one
		// use of piece 0. The second Undo empties the block, restores x2 and greys Undo again.
		Stamp(0, 2, 1, 0);
		Play("click Undo", "wait 0.5");
		Assert.Equal(ColorType(1), BlockColor(1, 0));
		Assert.Equal(new[] { "x1", "x2" }, PieceCounts());
		Play("click Undo", "wait 0.5");
		Assert.Equal(ColorType(0), BlockColor(1, 0));
		Assert.Equal(new[] { "x2", "x2" }, PieceCounts());
		Assert.Equal(Constants.buttonDisabledColor, Find("Undo").GetComponent<Image>().color);
	}

	[Fact]
	public void PauseResumesRestartsAndQuitsToTheMenu()
	{
		OpenLevel(1, 1);
		Play("click Menu", "wait 0.6");
		Assert.Equal(GameConstants.GameState.PAUSE, GameConstants.gameState_);
		Play("click Resume", "wait 0.6");
		Assert.Equal(GameConstants.GameState.IDLE, GameConstants.gameState_);
		Stamp(0, 2, 1, 2);
		// Restart clears the stamp, restores the counts and sets the colour back to 1, although
		// the last dip was colour 2.
		Play("click Menu", "wait 0.6", "click Restart", "wait 0.6");
		Assert.Equal(ColorType(0), BlockColor(1, 2));
		Assert.Equal(new[] { "x2", "x2" }, PieceCounts());
		Assert.Equal(1, GameConstants.colorValue_);
		Play("click Menu", "wait 0.6", "click Quit", "wait 3");
		Assert.Equal("Menu", Player.CurrentScene);
		Assert.Equal(Constants.MenuState.LEVELS, Constants.menuState);
	}

	[Fact]
	public void HintsShowWhenThePictureOrThePiecesAreLeftWrongAndAFinishIsSaved()
	{
		OpenLevel(1, 1);
		// These four stamps use up both pieces of each kind without matching the picture, so the
		// reset hint shows.
		Stamp(0, 1, 1, 0);
		Stamp(0, 1, 1, 2);
		Stamp(1, 2, 1, 1);
		Stamp(1, 2, 1, 1);
		Assert.Equal("You can reset the level on\nthe top-left menu", TextOf("MessageText"));
		TapMessages();
		// Three undos leave only the first stamp. The next two stamps then match the picture with
		// one piece 1 still unused, which brings the all-pieces hint. The level is not yet
		// cleared.
		Play("click Undo", "click Undo", "click Undo", "wait 0.5");
		Stamp(0, 2, 1, 2);
		Stamp(1, 2, 1, 1);
		Assert.Equal("Remember:\nALL pieces must be used", TextOf("MessageText"));
		TapMessages();
		Assert.False(DataConfigLevels.GetPackage(1).IsLevelCleared(1));
		// Using the last piece finishes the level, saves it as cleared, shows the end screen and
		// stores both hint flags as 1.
		Stamp(1, 2, 1, 1);
		Play("wait 1");
		Assert.Equal(GameConstants.GameState.FINISH, GameConstants.gameState_);
		Assert.True(DataConfigLevels.GetPackage(1).IsLevelCleared(1));
		Assert.Equal(1f, Find("EndGame").GetComponent<CanvasGroup>().alpha);
		Assert.Equal(1, PlayerPrefs.GetInt("notFinishedHint"));
		Assert.Equal(1, PlayerPrefs.GetInt("allPiecesHint"));
	}

	[Fact]
	public void EveryLevelIsFinishedByItsStepsAndNextGoesOnAcrossPackagesThenToTheMenu()
	{
		OpenLevel(1, 1);
		// The solution steps finish each level, and Next loads the following one, titled package
		// and number. After Basics 3 it crosses to Layers 1. After the sixth level, Next returns
		// to the Menu scene with both packages at 3/3.
		foreach (string title in new[] { "Basics\n2", "Basics\n3", "Layers\n1", "Layers\n2", "Layers\n3" }) {
			Solve();
			Assert.Equal(GameConstants.GameState.FINISH, GameConstants.gameState_);
			Play("click Next", "wait 4");
			Assert.Equal(title, LevelSelectorController.GetLevelTitle());
			TapMessages();
		}
		Solve();
		Play("click Next", "wait 3");
		Assert.Equal("Menu", Player.CurrentScene);
		Assert.Equal(new[] { "3/3", "3/3" }, All<PackageCell>().Select(c => c.levels_.text));
	}

	[Fact]
	public void ShareGivesTheLevelsLinkAndTheEndMenuGoesBack()
	{
		OpenLevel(2, 1);
		Solve();
		string printed = Play("click Share");
		// The expected link carries this exact text passed through EncryptStringWithEncode. A
		// change to that text or to the encoding changes the printed link.
		string code = EncodingController.EncryptStringWithEncode("1;pack:Layers");
		Assert.Contains("I completed level 1 of Layers package! | http://levels.game.example/level/" + code + "/", printed);
		Play("click EndMenu", "wait 3");
		Assert.Equal("Menu", Player.CurrentScene);
		// In the Layers level list only level 1 is marked finished.
		Assert.Equal(new[] { true, false, false }, All<LevelCell>().Select(c => c.block_.color.Equals(Constants.levelCellColorFinished)));
	}

	/// <summary>
	/// Opens Layers level 1, taps its one message away, pauses and quits to the level menu: one
	/// game played.
	/// </summary>
	static readonly string[] quitLayersOne = { "click LevelCell 1", "wait 4", "click Message", "wait 1", "click Menu", "wait 0.6", "click Quit", "wait 3" };

	string QuitTwice(int gamesPlayed, long lastShow)
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		PlayerPrefs.SetInt("adGamesPlayed", gamesPlayed);
		// lastShow is a long but is stored as an int, since PlayerPrefs keeps only ints.
		PlayerPrefs.SetInt("adLastShow", (int)lastShow);
		return RunHost("en", new[] { "wait 1", "click Play", "wait 2", "click PackageCell 2", "wait 2" }.Concat(quitLayersOne).Concat(quitLayersOne).ToArray());
	}

	[Fact]
	public void TheInterstitialShowsAfterThreeGamesAndTheQuitGoesOnAndTheBannerFollowsTheLevel()
	{
		// One game is already counted, and the two quits bring the count to three. Exactly one
		// interstitial must show, after the second quit and before the Menu scene. The banner must
		// show once the Level scene is up and hide at the quit.
		string printed = QuitTwice(1, 0);
		Assert.Single(Regex.Matches(printed, "interstitial ad shown"));
		Assert.Matches("(?s)> click Quit.*> click Quit.*interstitial ad shown.*scene: Menu", printed);
		Assert.Matches("(?s)scene: Level.*Ads: banner shown.*> click Quit.*Ads: banner hidden.*scene: Menu", printed);
	}
}
