// What every test shares: the host's scenes in this process, a fresh data folder, the typed
// commands, and a second process of the host for what must survive a restart.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();
	protected readonly string dataPath = Directory.CreateTempSubdirectory("game").FullName;

	protected GameTest()
	{
		Console.SetOut(output);
		Player.Wait(3);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		PlayerPrefs.DeleteAll();
		DataConfigLevels.Reset();
		DataConfigGeneral.getData().audio = new DataConfigAudio.DataConfigAudioEntity();
		LevelSelectorController.SetPackage(null);
		Host.Game.Start();
		Player.Wait(1);
		TapMessages();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	// Runs the commands a player types; returns what they printed.
	protected string Play(params string[] commands)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Host.Game.Run(command);
		return output.ToString().Substring(from);
	}

	protected static GameObject Find(string name)
	{
		return Player.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
	}

	protected static T[] All<T>()
	{
		return Player.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static Vector3 Screen(Component c)
	{
		return Camera.main.WorldToScreenPoint(c.transform.position);
	}

	protected static Color BlockColor(int x, int y)
	{
		return Find("LevelBlock" + x + "-" + y).GetComponent<SpriteRenderer>().color;
	}

	// Play on a non-first start: the package menu, a package, a level, its messages tapped away.
	protected void OpenLevel(int package, int level)
	{
		PlayerPrefs.SetInt("FirstTime", 1);
		Play("click Play", "wait 2", "click PackageCell " + package, "wait 2", "click LevelCell " + level, "wait 4");
		TapMessages();
	}

	protected void TapMessages()
	{
		while (Find("Message") != null)
			Play("click Message", "wait 0.7");
	}

	// Picks piece `piece` up, dips it into the bucket of `color` when it has another colour
	// (turning the bucket page by the edge bucket when needed), and drops it with its origin on block
	// (x, y) of the grid. The held piece hangs 80 pixels above the finger.
	protected string Stamp(int piece, int color, int x, int y)
	{
		LevelPieceBound bound = Player.Objects.Select(go => go.GetComponent<LevelPieceBound>()).First(b => b != null && b.index_ == piece);
		while (Screen(bound).x > 720)
			Play("click PagesForward", "wait 1");
		while (Screen(bound).x < 0)
			Play("click PagesBack", "wait 1");
		Vector3 at = Screen(bound);
		string printed = Play("touch " + at.x + " " + at.y, "wait 0.4");
		Color wanted = GameConstants.loadedColorList_[color];
		for (int turn = 0; GameConstants.colorValue_ != color && turn < 3; turn++) {
			LevelBucket bucket = All<LevelBucket>().First(b => b.paint_.color.Equals(wanted));
			float bx = Screen(bucket).x;
			printed += Play("move " + (bx > 640 ? 700 : bx < 80 ? 20 : bx) + " 71", "wait 1");
		}
		Vector3 block = Screen(Find("LevelBlock" + x + "-" + y).transform);
		return printed + Play("move " + block.x + " " + (block.y - 80), "wait 0.3", "release", "wait 0.8");
	}

	// Plays the loaded level's own solution, step by step.
	protected void Solve()
	{
		Level level = LevelLoader.GetCurrentLevelLoaded(null);
		foreach (Step step in level.steps_) {
			Stamp(step.pieceNumber_, step.colorNumber_, step.gridPositionNumber_ % level.gridSize_, step.gridPositionNumber_ / level.gridSize_);
			TapMessages();
		}
	}

	// The host in a process of its own on this test's data folder: a restart of the game.
	protected string RunHost(string lang, params string[] commands)
	{
		PlayerPrefs.Save();
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
		};
		start.Environment["GAME_DATA_PATH"] = dataPath;
		start.Environment["LANG"] = lang;
		using (Process host = Process.Start(start)) {
			host.StandardInput.Write(string.Join("\n", commands) + "\n");
			host.StandardInput.Close();
			string printed = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			return printed;
		}
	}
}
