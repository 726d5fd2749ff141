using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the stand-in scenes as the start program does, with fixed frame times and a PlayerPrefs file of its own.
/// </summary>
public abstract class Play : IDisposable {
	protected const float Dt = 1 / 30f;
	protected readonly List<string> output = new List<string>();
	readonly string prefs = Path.GetTempFileName();

	protected Play() {
		Scenes.Register();
		Host.Reset(prefs);
		Host.Output = output.Add;
	}

	/// <summary>
	/// The engine prints what a script throws and goes on, as Unity does; a test fails on it.
	/// </summary>
	public void Dispose() {
		Host.Output = Console.WriteLine;
		File.Delete(prefs);
		Assert.DoesNotContain(output, line => line.StartsWith("Exception") || line.StartsWith("Error"));
	}

	/// <summary>
	/// A new start of the program, with what the last one saved.
	/// </summary>
	protected void Restart() {
		Host.Reset(prefs);
		Host.Load("splash");
	}

	protected void Run(float seconds) {
		for (float t = 0; t < seconds; t += Dt) Host.Step(Dt);
	}

	protected void RunUntil(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done(); t += Dt) Host.Step(Dt);
		Assert.True(done());
	}

	protected void Press(params KeyCode[] keys) {
		foreach (KeyCode key in keys) {
			Host.Press(key);
			Host.Step(Dt);
		}
	}

	protected void Type(string text) {
		foreach (char c in text) {
			Host.Type(c.ToString());
			Host.Step(Dt);
		}
	}

	protected bool Shows(string text) {
		return Host.Drawn.Contains(text);
	}

	/// <summary>
	/// How many output lines are exactly this, e.g. "sound: wrongKey".
	/// </summary>
	protected int Count(string line) {
		return output.Count(l => l == line);
	}

	/// <summary>
	/// The word of a gauge box with nothing of it typed yet ("word\n" drawn), or null.
	/// </summary>
	protected static string NewWord() {
		string box = Host.Drawn.FirstOrDefault(d => d.EndsWith("\n"));
		return box == null ? null : box.TrimEnd('\n');
	}

	protected static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// From the start to the main menu, with a saved name.
	/// </summary>
	protected void ToMenu(string name = "Tester") {
		PlayerPrefs.SetString("PlayerName", name);
		Restart();
		RunUntil(() => Application.loadedLevelName == "mainmenu", 4);
		Host.Step(Dt);
	}
}
