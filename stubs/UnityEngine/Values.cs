// Stand-in for the Unity engine's values and services: vectors, time, random numbers, the log, levels,
// PlayerPrefs saved to a file, coroutine waits and WWW as a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float d = Distance(current, target);
			return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Takes whatever Step is given; Unity caps deltaTime at Time.maximumDeltaTime, so here a
		/// long stall becomes one large step.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message) {
			Host.Output(message == null ? "Null" : message.ToString());
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The level loads at the end of this frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Host.pendingLevel = name;
		}

		public static void Quit() {
			Host.Quit = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// An HTTP GET with .NET's HttpClient, which honours the http_proxy setting.
	/// </summary>
	public class WWW {
		readonly Task fetch;
		public string text = "";
		public string error;

		public WWW(string url) {
			fetch = Task.Run(async () => {
				try {
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
						HttpResponseMessage response = await client.GetAsync(url);
						response.EnsureSuccessStatusCode();
						text = await response.Content.ReadAsStringAsync();
					}
				} catch (Exception e) {
					error = e.Message;
				}
			});
		}

		public bool isDone { get { return fetch.IsCompleted; } }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		static string path;

		internal static void Load(string file) {
			path = file;
			ints.Clear();
			strings.Clear();
			if (!File.Exists(path)) return;
			foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t'))) {
				string key = Uri.UnescapeDataString(line[1]), value = Uri.UnescapeDataString(line[2]);
				if (line[0] == "i") ints[key] = int.Parse(value);
				else strings[key] = value;
			}
		}

		static void Save() {
			File.WriteAllLines(path, ints.Select(p => "i\t" + Uri.EscapeDataString(p.Key) + "\t" + p.Value)
				.Concat(strings.Select(p => "s\t" + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value))));
		}

		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static string GetString(string key) { return strings.TryGetValue(key, out string value) ? value : ""; }

		/// <summary>
		/// Rewrites the whole file on every set; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value) {
			strings[key] = value;
			Save();
		}
	}
}
