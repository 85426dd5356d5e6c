// The host's frame loop as a player drives it: one command at a time, then what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Each command feeds input or a message, runs frames through Host.Step or Host.Run, and answers
/// with Report, which also empties Host.events.
/// </summary>
public class Session
{
	public Session()
	{
		// Boot builds Scenes.First from Host.scenes at once, before any frame runs, so
		// registration has to come first.
		Scenes.Register();
		Host.Boot(Scenes.First);
	}

	/// <summary>Runs frames until the given scene is loaded, the game quits, or the time is up.</summary>
	public bool RunUntil(string scene, float seconds)
	{
		// Frames are counted without Time.timeScale: 2 seconds gives about 60 steps, even while
		// game time stands still.
		for (int i = 0; i < seconds / Host.FrameTime && !Host.quit; i++)
		{
			if (Application.loadedLevelName == scene) return true;
			Host.Step();
		}
		// A load requested in the last step happens at that step's end, hence one more check after
		// the loop.
		return Application.loadedLevelName == scene;
	}

	public string Do(string line)
	{
		// Splits into the command and the rest, so an argument keeps its inner spaces; a blank
		// line has no parts and just reports.
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return Report();
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "wait":
				// Rounded to whole frames: wait 1 runs 30 steps, and wait 0.01 runs none.
				Host.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "tap":
				// Press and release each get their own frame, since Input.EndFrame clears the down
				// and up flags at the end of every step.
				Press(arg);
				Host.Step();
				Input.Release();
				Host.Step();
				break;
			case "hold":
				Press(arg);
				Host.Step();
				break;
			case "release":
				Input.Release();
				Host.Step();
				break;
			case "back":
				Input.HoldKey("escape", true);
				Host.Step();
				Input.HoldKey("escape", false);
				Host.Step();
				break;
			case "click":
				// Takes the first active button with this message name, and calls OnClick
				// directly, bypassing Input.
				UIButtonMessage button = Buttons().FirstOrDefault(b => b.functionName == arg);
				if (button == null) return "no button " + arg + " here; buttons: " + string.Join(", ", Buttons().Select(b => b.functionName)) + "\n" + Report();
				button.OnClick();
				Host.Step();
				break;
			case "pause":
				// No step follows, so nothing runs until the next command.
				Host.Broadcast("OnApplicationPause", true);
				break;
			case "resume":
				Host.Broadcast("OnApplicationPause", false);
				Host.Step();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				return "commands: wait SECONDS, tap left|right, hold left|right, release, back, click NAME, pause, resume, quit";
		}
		return Report();
	}

	static void Press(string side)
	{
		// Anything but left is the right side; on an 800 by 480 screen, left is (200, 240) and
		// right is (600, 240).
		Input.Press(side == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2);
	}

	static List<T> Active<T>() where T : Component
	{
		// Searches the whole tree under every undestroyed root, keeping only objects active in
		// their hierarchy.
		return Host.Roots.SelectMany(r => Tree(r)).Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
	}

	static IEnumerable<GameObject> Tree(GameObject root)
	{
		yield return root;
		foreach (Transform child in root.transform)
			foreach (GameObject o in Tree(child.gameObject)) yield return o;
	}

	static List<UIButtonMessage> Buttons() { return Active<UIButtonMessage>(); }

	static string Name(Component c) { return (c.transform.parent == null ? "" : c.transform.parent.gameObject.name + "/") + c.gameObject.name; }

	/// <summary>The scene, the panels that are up, the visible texts, and what happened meanwhile.</summary>
	public string Report()
	{
		var text = new StringBuilder();
		text.AppendFormat(CultureInfo.InvariantCulture, "-- scene {0}, {1:0.0} s{2}\n", Application.loadedLevelName, Time.timeSinceLevelLoad, Time.timeScale == 0 ? ", time stopped" : "");
		GameObject ui = GameObject.Find("UI Root");
		if (ui != null)
		{
			var panels = new List<string>();
			// A panel is a direct child of UI Root that is active itself and has at least one
			// child.
			foreach (Transform t in ui.transform) if (t.gameObject.activeSelf && t.childCount > 0) panels.Add(t.gameObject.name);
			text.Append("panels: " + string.Join(", ", panels) + "\n");
		}
		var shown = new List<string>();
		foreach (UILabel l in Active<UILabel>()) if (l.enabled && l.text != "") shown.Add(Name(l) + "=" + l.text);
		foreach (TextMesh m in Active<TextMesh>()) if (m.text != "") shown.Add(Name(m) + "=" + m.text);
		foreach (UITexture t in Active<UITexture>())
		{
			// A Texture2D shows whether it has data; any other texture shows its widget's alpha.
			if (t.mainTexture is Texture2D) shown.Add(Name(t) + "=" + (((Texture2D)t.mainTexture).data?.Length > 0 ? "picture" : "no picture"));
			else if (t.mainTexture != null) shown.Add(Name(t) + string.Format(CultureInfo.InvariantCulture, "=alpha {0:0.00}", t.color.a));
		}
		foreach (UISlider s in Active<UISlider>()) shown.Add(Name(s) + string.Format(CultureInfo.InvariantCulture, "={0:0.00}", s.sliderValue));
		foreach (UIButtonMessage b in Buttons().Where(b => b.gameObject.name == "SoundButton"))
			shown.Add(Name(b) + "=" + b.transform.FindChild("Background").GetComponent<UISprite>().spriteName);
		// Heads are counted always, but reported only while a GamePlayHUD object exists.
		int heads = Active<UISprite>().Count(s => s.gameObject.name.StartsWith("Head") && s.enabled);
		if (GameObject.Find("GamePlayHUD") != null) shown.Add("heads=" + heads);
		if (shown.Count > 0) text.Append("shows: " + string.Join("; ", shown) + "\n");

		GameObject player = GameObject.Find("PlayerGB") ?? GameObject.Find("PlayerTutorialGB");
		GameObject manager = GameObject.Find("GameManager");
		if (player != null && manager != null)
		{
			GameState state = manager.GetComponent<GameState>();
			ScoreManager score = manager.GetComponent<ScoreManager>();
			CharacterController body = player.GetComponent<CharacterController>();
			// Checked in order: any state but GameStart is waiting, then off the ground is in the
			// air, then a visible renderer is rolling and a hidden one running.
			string doing = state.gameStateObj != GameState.GameStateEnum.GameStart ? "waiting" : !body.isGrounded ? "in the air" : player.renderer.enabled ? "rolling" : "running";
			text.AppendFormat(CultureInfo.InvariantCulture, "player: {0}, {1} at x {2:0.0} y {3:0.0}", state.gameStateObj, doing, player.transform.position.x, player.transform.position.y);
			if (score != null) text.AppendFormat(CultureInfo.InvariantCulture, ", distance {0:0}, coins {1}, hits {2}", score.DistanceCoverd, score.totalCoinCollect, player.GetComponent<PlayerScript>().life);
			text.Append("\n");
		}
		if (Host.events.Count > 0)
		{
			// Repeats collapse into one entry with a count, such as coin x3, in order of first
			// occurrence; clearing afterwards makes the next report show only newer events.
			var happened = Host.events.GroupBy(e => e).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key);
			text.Append("happened: " + string.Join("; ", happened) + "\n");
			Host.events.Clear();
		}
		return text.ToString().TrimEnd('\n');
	}
}
