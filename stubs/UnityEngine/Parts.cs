// Stand-in for the Unity engine's assets and parts: blank named placeholders for art and sound, sounds that start
// are printed, animations keep their states by clip name and the clip that plays.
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

		public void Play() {
			isPlaying = true;
			Host.Output("sound: " + (clip == null ? "(no clip)" : clip.name));
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) {
			Host.Output("sound: " + (oneShot == null ? "(no clip)" : oneShot.name));
		}
	}

	public enum WrapMode { Loop, ClampForever }

	public class AnimationState {
		public float speed = 1;
		public int layer;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] {
			get { return states.TryGetValue(name, out AnimationState state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName) {
			states[newName] = new AnimationState();
		}

		public bool Play(string name) {
			CrossFade(name, 0);
			return playing == name;
		}

		public void CrossFade(string name, float fadeLength = 0.3f) {
			if (states.ContainsKey(name)) playing = name;
			else Host.Output("Error: animation state " + name + " could not be played");
		}

		public void Stop() {
			playing = null;
		}

		public bool IsPlaying(string name) {
			return playing == name;
		}
	}
}
