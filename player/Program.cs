// The console player: plays the Unity host's part. It lays out the scene, runs frames at 60 a second,
// and turns typed commands into waits, taps, keys, mouse drags, touches, dialog answers and pauses.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	const float Frame = 1f / 60;

	public static void Main(string[] args) {
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--platform") {
				Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1], true);
			}
			if (args[i] == "--language") {
				Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1], true);
			}
		}
		Scene.Build();
		Engine.Step(Frame);
		Console.WriteLine(Status());
		string line;
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine(Status());
		}
	}

	public static void Run(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (words.FirstOrDefault()) {
			case "wait":
				Wait(Number(1));
				break;
			case "click":
				CurrentUI()?.SendMessage(words[1]);
				break;
			case "key":
			case "press":
				KeyCode key = Enum.Parse<KeyCode>(words[1], true);
				Input.keys.Add(key);
				Wait(words[0] == "key" ? Number(2) : 0);
				Input.keys.Remove(key);
				Input.keysUp.Add(key);
				Engine.Step(Frame);
				break;
			case "drag":
				Input.mousePosition = new Vector3(Screen.width * 0.2f, Screen.height / 2f, 0);
				Input.mouseDown = true;
				Engine.Step(Frame);
				int steps = Frames(Number(2));
				for (int i = 0; i < steps; i++) {
					Input.mousePosition.y += Number(1) / steps;
					Engine.Step(Frame);
				}
				Input.mouseUp = true;
				Engine.Step(Frame);
				break;
			case "touch":
				Touch touch = new Touch { position = new Vector2(Number(1), Number(2)), phase = TouchPhase.Began };
				Touch(touch);
				int moves = Frames(Number(5));
				touch.phase = TouchPhase.Moved;
				for (int i = 0; i < moves; i++) {
					touch.position = new Vector2(touch.position.x + Number(3) / moves, touch.position.y + Number(4) / moves);
					Touch(touch);
				}
				touch.phase = TouchPhase.Ended;
				Touch(touch);
				break;
			case "answer":
				AndroidDialog.current?.Answer(words[1] == "yes" ? AndroidDialogResult.YES : AndroidDialogResult.NO);
				break;
			case "background":
				Engine.Broadcast("OnApplicationPause", true);
				break;
			case null:
				break;
			default:
				Console.WriteLine("commands: wait S, click HANDLER, key K S, press K, drag DY S, touch X Y DX DY S, answer yes|no, background");
				break;
		}
	}

	static int Frames(float seconds) {
		return Math.Max(1, (int)Math.Round(seconds / Frame));
	}

	static void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / Frame); i > 0 && !Application.hasQuit; i--) {
			Engine.Step(Frame);
		}
	}

	static void Touch(Touch touch) {
		Input.touches.Add(touch);
		Engine.Step(Frame);
	}

	/// <summary>The copy of the UI prefab that CUiManager put under UI Root/Camera.</summary>
	public static GameObject CurrentUI() {
		Transform camera = GameObject.Find("UI Root/Camera").transform;
		return camera.childCount > 0 ? camera.GetChild(camera.childCount - 1).gameObject : null;
	}

	public static string Status() {
		GameObject ui = CurrentUI();
		string shown = ui == null ? "" : string.Join(" ", Enumerable.Range(0, ui.transform.childCount)
			.Select(i => ui.transform.GetChild(i).gameObject).Where(c => c.activeSelf).Select(Describe));
		GameObject[] fallen = GameObject.FindGameObjectsWithTag("meat_items");
		return FormattableString.Invariant($"t={Time.realtimeSinceStartup:0.00} mode={Mode()} paused={CCommon.isPaused} help={CCommon.isHelp}")
			+ " ui=" + ui?.name + "[" + shown + "]"
			+ FormattableString.Invariant($" score={CCommon.curScore} best={CCommon.highScore} fruit={CCommon.curFruit} legs={CCommon.curChickenLeg} speedArrow={CCommon.speedArrowTime:0.0}")
			+ " basketCat=" + Position("GameMode/basketCat_Prefab") + " movingCat=" + Position("GameMode/movingCat_Prefab")
			+ " birds=" + GameObject.FindGameObjectsWithTag("bird").Length + " arrows=" + GameObject.FindGameObjectsWithTag("arrow").Length
			+ " meat=" + fallen.Count(o => o.GetComponent<CMeat>() != null) + " items=" + fallen.Count(o => o.GetComponent<CItem>() != null);
	}

	public static string Mode() {
		return new[] { "TitleMode", "GameMode", "ResultMode" }.FirstOrDefault(m => GameObject.Find(m) != null);
	}

	static string Describe(GameObject child) {
		UILabel label = child.GetComponent<UILabel>();
		if (label != null) {
			return child.name + "=" + label.text;
		}
		return child.GetComponent<TweenPosition>() != null ? child.name + "@" + child.transform.localPosition : child.name;
	}

	static string Position(string path) {
		GameObject go = GameObject.Find(path);
		return go == null ? "-" : go.transform.position.ToString();
	}
}
