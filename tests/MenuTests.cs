/*
 * Checks the level menu reached by Play on a non-first start: the package list with cleared over
 * total, a package's level cells with the cleared ones marked, going back to packages or home, and
 * the loading title shown before a level. The tests set progress with DataConfigLevels.UpdateLevel
 * before the menu opens, and the cells must show it. TutorialLevelCell is tested on an object
 * built by hand in the menu scene.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	void OpenMenu()
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		Play("click Play", "wait 2");
	}

	[Fact]
	public void ThePackageListShowsEachPackageWithClearedOverTotal()
	{
		// Clears Basics level 2, so Basics reads 1/3, Layers 0/3, and only level cell 2 is marked.
		DataConfigLevels.UpdateLevel(1, 2);
		OpenMenu();
		PackageCell[] cells = All<PackageCell>();
		Assert.Equal(new[] { "Basics", "Layers" }, cells.Select(c => c.title_.text));
		Assert.Equal(new[] { "1/3", "0/3" }, cells.Select(c => c.levels_.text));
		Assert.Equal("Packages", TextOf("PackageTitle"));
	}

	[Fact]
	public void APickedPackageShowsItsLevelsWithTheClearedOnesMarked()
	{
		DataConfigLevels.UpdateLevel(1, 2);
		OpenMenu();
		Play("click PackageCell 1", "wait 2");
		Assert.Equal(Constants.MenuState.LEVELS, Constants.menuState);
		Assert.Equal("Basics", TextOf("PackageTitle"));
		LevelCell[] cells = All<LevelCell>();
		Assert.Equal(new[] { "1", "2", "3" }, cells.Select(c => c.text_.text));
		Assert.Equal(new[] { false, true, false }, cells.Select(c => c.block_.color.Equals(Constants.levelCellColorFinished)));
	}

	[Fact]
	public void BackToPackagesShowsThePackagesAgain()
	{
		OpenMenu();
		Play("click PackageCell 2", "wait 2", "click BackToPackages", "wait 2");
		// Going back clears the current package, fades the level list to 0 and shows each package
		// cell's texts at alpha 1; picking again sets the package anew.
		Assert.Equal(Constants.MenuState.PACKAGE, Constants.menuState);
		Assert.Null(LevelSelectorController.GetCurrentPackage());
		Assert.Equal(0f, Find("LevelsScroll").GetComponent<CanvasGroup>().alpha);
		Assert.Equal(new[] { 1f, 1f }, All<PackageCell>().Select(c => c.canvasGroupTexts_.alpha));
		Play("click PackageCell 1", "wait 2");
		Assert.Equal("Basics", LevelSelectorController.GetCurrentPackage().packageName_);
	}

	[Fact]
	public void HomeGoesBackToTheMainMenu()
	{
		OpenMenu();
		Play("click Home", "wait 2");
		Assert.Equal("MainMenu", Player.CurrentScene);
	}

	[Fact]
	public void APickedLevelShowsTheLoadingTitleThenTheLevel()
	{
		OpenMenu();
		Play("click PackageCell 1", "wait 2", "click LevelCell 2", "wait 0.6");
		// At 0.6 seconds the title is nearly opaque. After 4 more seconds the level is up and the
		// title has faded to 0.
		Assert.Equal("Basics\n2", TextOf("LoadingLevelTitle"));
		Assert.True(Find("LoadingLevelTitle").GetComponent<Text>().color.a > 0.9f);
		Play("wait 4");
		Assert.Equal("Level", Player.CurrentScene);
		Assert.Equal(2, LevelSelectorController.GetCurrentLevelParams().stage_);
		Assert.Equal(0f, Find("LoadingLevelTitle").GetComponent<Text>().color.a);
	}

	[Fact]
	public void TheTutorialCellIsColouredByItsStateAndAClickPicksItsLevel()
	{
		OpenMenu();
		Play("click PackageCell 1", "wait 2");
		// A unit BoxCollider makes the cell touchable at the screen centre, 360 by 640.
		GameObject square = new GameObject("TutorialCell");
		square.AddComponent<Image>();
		square.AddComponent<BoxCollider>().size = Vector3.one;
		TutorialLevelCell cell = square.AddComponent<TutorialLevelCell>();
		// An unlocked cell is white, and a touch on it stays in the menu. Once the cell is set to
		// true it takes cell 3's colour, and a touch loads level 3.
		cell.SetValue(3, false);
		Assert.Equal(Constants.whiteColor, cell.GetComponent<Image>().color);
		Play("touch 360 640", "release", "wait 1");
		Assert.Equal("Menu", Player.CurrentScene);

		cell.SetValue(3, true);
		Assert.Equal(Constants.GetCellColor(3), cell.GetComponent<Image>().color);
		Play("touch 360 640", "release", "wait 4");
		Assert.Equal("Level", Player.CurrentScene);
		Assert.Equal(3, LevelSelectorController.GetCurrentLevelParams().stage_);

		cell.mySquare_ = square;
		cell.pathTo_ = 4;
		// SetPath is private, so it is called by reflection. With pathTo_ 4, the outgoing path
		// takes cell 4's colour, not cell 3's.
		typeof(TutorialLevelCell).GetMethod("SetPath", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cell, new object[] { 3, true });
		Assert.Equal(Constants.GetCellColor(4), cell.pathFromSquareOut_.GetComponent<Image>().color);
	}
}
