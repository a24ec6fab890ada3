// The host: plays Unity's player. It builds the scenes (Scenes.cs) and turns typed commands into
// button presses, touches and frames.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Game
	{
		/// <summary>
		/// Keeps a second Start from registering the scenes again or adding a second SceneLoaded
		/// handler, which would print each scene name twice.
		/// </summary>
		static bool registered;

		// Registers the scenes (once), then loads MainMenu.
		public static void Start()
		{
			if (!registered) {
				registered = true;
				Scenes.Register();
				Player.SceneLoaded += name => Console.WriteLine("scene: " + name);
			}
			Player.LoadScene("MainMenu");
		}

		// Runs one command line; false on quit.
		public static bool Run(string line)
		{
			// Splits on any whitespace and drops empty entries, so a blank line gives no words at
			// all.
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				return true;
			float x = 0, y = 0;
			int n = 1;
			// Validates word counts and parses numbers into x, y and n for the switch below:
			// "click Play 2" gives n = 2, while "click Play 0" fails the n > 0 test.
			bool ok = w[0] switch {
				"click" => w.Length == 2 || (w.Length == 3 && int.TryParse(w[2], out n) && n > 0),
				"touch" or "move" => w.Length == 3 && Num(w[1], out x) && Num(w[2], out y),
				"wait" => w.Length == 2 && Num(w[1], out x),
				"show" => w.Length <= 2,
				"release" or "quit" => w.Length == 1,
				_ => false
			};
			// A rejected line still runs one frame, like every command but quit and wait, and does
			// not end the loop.
			if (!ok) {
				Console.WriteLine("error: bad command: " + line.Trim());
				Player.Frame();
				return true;
			}
			switch (w[0]) {
			case "quit":
				return false;
			case "click":
				if (!Click(w[1], n))
					Console.WriteLine("error: no active, interactable button " + w[1] + (n > 1 ? " " + n : ""));
				Player.Frame();
				break;
			case "touch":
				Input.BeginTouch(new Vector2(x, y));
				Player.Frame();
				break;
			case "move":
				Input.MoveTouch(new Vector2(x, y));
				Player.Frame();
				break;
			case "release":
				Input.EndTouch();
				Player.Frame();
				break;
			case "wait":
				Player.Wait(x);
				break;
			case "show":
				// The frame runs before the listing, so show reports the state after this frame.
				Player.Frame();
				Show(w.Length > 1 ? w[1] : null);
				break;
			}
			return true;
		}

		/// <summary>
		/// The invariant culture keeps the dot as the decimal separator whatever the machine's
		/// locale, and NumberStyles.Float also accepts a sign and an exponent.
		/// </summary>
		static bool Num(string s, out float v)
		{
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
		}

		/// <summary>
		/// Counts matching buttons in Player.Objects order and clicks the n-th: with n = 2 the
		/// first match takes n to 1, the second takes it to 0 and is invoked, and skipped objects
		/// leave n alone.
		/// </summary>
		static bool Click(string name, int n)
		{
			foreach (GameObject go in Player.Objects) {
				if (go.name != name || !go.activeInHierarchy)
					continue;
				Button b = go.GetComponent<Button>();
				if (b == null || !b.interactable || Blocked(go.transform))
					continue;
				if (--n == 0) {
					b.onClick.Invoke();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Starts at the object itself, so a CanvasGroup on the button's own object also blocks it,
		/// then climbs to the root.
		/// </summary>
		static bool Blocked(Transform t)
		{
			for (; t != null; t = t.parent) {
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && !g.interactable)
					return true;
			}
			return false;
		}

		static bool UnderCanvas(Transform t)
		{
			for (; t != null; t = t.parent)
				if (t.GetComponent<Canvas>() != null)
					return true;
			return false;
		}

		/// <summary>
		/// Only objects that are in the world or show one of the listed components get a line;
		/// plain marks where the component details begin.
		/// </summary>
		static void Show(string word)
		{
			foreach (GameObject go in Player.Objects) {
				if (!go.activeInHierarchy || (word != null && !go.name.Contains(word)))
					continue;
				StringBuilder s = new StringBuilder(go.name);
				bool world = !UnderCanvas(go.transform) && Camera.main != null;
				if (world) {
					Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
					s.Append(" at " + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y));
				}
				int plain = s.Length;
				Text text = go.GetComponent<Text>();
				if (text != null)
					s.Append(" text \"" + (text.text ?? "").Replace("\n", "\\n") + "\" " + Col(text.color) + (text.enabled ? "" : " off"));
				Image image = go.GetComponent<Image>();
				if (image != null)
					s.Append(" image " + Col(image.color));
				SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
				if (sprite != null)
					s.Append(" sprite " + Col(sprite.color) + (sprite.enabled ? "" : " off"));
				CanvasGroup group = go.GetComponent<CanvasGroup>();
				if (group != null)
					s.Append(" group alpha " + F(group.alpha) + (group.interactable ? " interactable" : " not interactable"));
				Button button = go.GetComponent<Button>();
				if (button != null)
					s.Append(button.interactable ? " button" : " button disabled");
				AudioSource audio = go.GetComponent<AudioSource>();
				if (audio != null && audio.isPlaying)
					s.Append(" playing " + audio.clip.name);
				if (world || s.Length > plain)
					Console.WriteLine(s);
			}
		}

		/// <summary>
		/// (1, 0.2, 0, 0.25) prints as (255,51,0,0.25).
		/// </summary>
		static string Col(Color c)
		{
			return "(" + Mathf.RoundToInt(c.r * 255) + "," + Mathf.RoundToInt(c.g * 255) + "," + Mathf.RoundToInt(c.b * 255) + "," + F(c.a) + ")";
		}

		/// <summary>
		/// At most two decimals with trailing zeros dropped: 1 gives "1" and 1/3 gives "0.33".
		/// </summary>
		static string F(float v)
		{
			return v.ToString("0.##", CultureInfo.InvariantCulture);
		}
	}

	static class Program
	{
		static void Main()
		{
			Game.Start();
			string line;
			// Each line is echoed with "> " before it runs, so its output follows it; end of input
			// and quit both reach the save below.
			while ((line = Console.ReadLine()) != null) {
				Console.WriteLine("> " + line);
				if (!Game.Run(line))
					break;
			}
			// Unity's player writes PlayerPrefs when the application quits.
			PlayerPrefs.Save();
		}
	}
}
