// The start: registers the stand-in scenes, loads "splash" and runs frames in real time with the terminal's keys.
// Prints each frame's GUI when it changes, each sound that starts and each Debug.Log line; ends on Application.Quit.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program {
	public static void Main() {
		Scenes.Register();
		Host.Reset("playerprefs.txt");
		Host.Load("splash");
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		string shown = null;
		while (!Host.Quit) {
			while (Console.KeyAvailable) Key(Console.ReadKey(true));
			Thread.Sleep(33);
			double now = clock.Elapsed.TotalSeconds;
			Host.Step((float)(now - last));
			last = now;
			string frame = Application.loadedLevelName + ": " + string.Join(" | ", Host.Drawn).Replace("\n", " / ");
			if (frame != shown) Console.WriteLine(shown = frame);
		}
	}

	static void Key(ConsoleKeyInfo key) {
		switch (key.Key) {
			case ConsoleKey.Enter: Host.Press(KeyCode.Return); break;
			case ConsoleKey.Escape: Host.Press(KeyCode.Escape); break;
			case ConsoleKey.UpArrow: Host.Press(KeyCode.UpArrow); break;
			case ConsoleKey.DownArrow: Host.Press(KeyCode.DownArrow); break;
			case ConsoleKey.F2: Host.Press(KeyCode.F2); break;
			case ConsoleKey.F8: Host.Press(KeyCode.F8); break;
			case ConsoleKey.Backspace:
				Host.Press(KeyCode.Backspace);
				Host.Type("\b");
				break;
			default:
				if (!char.IsControl(key.KeyChar)) Host.Type(key.KeyChar.ToString());
				break;
		}
	}
}
