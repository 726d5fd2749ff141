// Stand-in for the Unity engine's assets and parts: blank named placeholders for art and sound, sounds that start
// are printed, animations keep their states by clip name and play them in time (a blank clip lasts a second).
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object {
	}

	public class AnimationClip : Object {
		public float length = 1;
	}

	public class Material {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Light : Behaviour {
	}

	public class Camera : Behaviour {
		/// <summary>
		/// A plain projection: 50 pixels a unit around the camera's x and y, screen y running up.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2 + d.x * 50, Screen.height / 2 + d.y * 50, d.z);
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
		public Vector3 localVelocity;
		public Vector3 rndVelocity;
		public float minSize;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool ignoreListenerVolume;
		public bool isPlaying;
		/// <summary>What PlayOneShot started and Stop has not stopped.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public void Play() {
			isPlaying = true;
			Host.Output("sound: " + (clip == null ? "(no clip)" : clip.name));
		}

		public void Stop() {
			isPlaying = false;
			oneShots.Clear();
		}

		public void PlayOneShot(AudioClip oneShot) {
			oneShots.Add(oneShot);
			Host.Output("sound: " + (oneShot == null ? "(no clip)" : oneShot.name));
		}
	}

	public enum WrapMode { Once, Loop, ClampForever }

	public class AnimationState {
		public float speed = 1;
		public int layer;
		public WrapMode wrapMode;
		public float time;
		public float length;
		public bool enabled;
	}

	/// <summary>
	/// Each state plays on its layer: playing one stops the others of that layer, a Once state stops and rewinds at
	/// its end, a ClampForever state stays on its last frame, and neither rewinds when played again.
	/// </summary>
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] {
			get { return states.TryGetValue(name, out AnimationState state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName) {
			states[newName] = new AnimationState { length = clip.length };
		}

		public bool Play(string name) {
			CrossFade(name, 0);
			return IsPlaying(name);
		}

		public void CrossFade(string name, float fadeLength = 0.3f) {
			if (!states.TryGetValue(name, out AnimationState state)) {
				Host.Output("Error: animation state " + name + " could not be played");
				return;
			}
			foreach (AnimationState other in states.Values)
				if (other != state && other.layer == state.layer) other.enabled = false;
			state.enabled = true;
		}

		public void Stop() {
			foreach (AnimationState state in states.Values) {
				state.enabled = false;
				state.time = 0;
			}
		}

		public bool IsPlaying(string name) {
			return states.TryGetValue(name, out AnimationState state) && state.enabled;
		}

		internal void Advance(float deltaTime) {
			foreach (AnimationState state in states.Values) {
				if (!state.enabled) continue;
				state.time += deltaTime * state.speed;
				if (state.wrapMode == WrapMode.Once && state.time >= state.length) {
					state.enabled = false;
					state.time = 0;
				}
			}
		}
	}
}
