using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the program does: the statics as at start-up, prefs in a temporary file, the
/// player's scene, and the console captured for what only the stand-ins print.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected GameTest() {
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		CCommon.volume = 1;
		CCommon.highScore = 0;
		CCommon.isPaused = false;
		CCommon.isHelp = true;
		CCommon.isWarning = true;
		UnityEngine.Random.InitState(7);
		Console.SetOut(printed);
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected static void Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, SystemLanguage language = SystemLanguage.English) {
		Engine.Clear();
		Application.platform = platform;
		Application.systemLanguage = language;
		Scene.Build();
		Play("wait 0.1");
	}

	/// <summary>A round already past the warning and the help overlay.</summary>
	protected static void StartRound(RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		CCommon.isWarning = false;
		CCommon.isHelp = false;
		Start(platform);
		Play("click OnStartBtn", "wait 0.1");
	}

	protected static void Play(params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	/// <summary>Waits in steps of a tenth of a second until the condition holds, at most the given time.</summary>
	protected static void WaitUntil(Func<bool> condition, float seconds) {
		bool done;
		for (float t = 0; !(done = condition()) && t < seconds; t += 0.1f) {
			Play("wait 0.1");
		}
		Assert.True(done);
	}

	protected string Printed { get { return printed.ToString(); } }

	protected int Count(string line) {
		return Printed.Split('\n').Count(l => l.Trim() == line);
	}

	protected static GameObject UI(string child) {
		return Program.CurrentUI().transform.Find(child).gameObject;
	}

	protected static Vector3 At(string path) {
		return GameObject.Find(path).transform.position;
	}

	protected static GameObject Active(string prefab) {
		return Enumerable.Range(1, 3).Select(n => GameObject.Find(prefab.Replace("N", n.ToString()) + "(Clone)")).FirstOrDefault(o => o != null);
	}

	protected static void Drop(string what, float x, float y) {
		GameObject.Find("GameMode").SendMessage(what, new Vector3(x, y, 0));
	}
}
