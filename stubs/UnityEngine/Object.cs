// Stand-in for the Unity engine (the host program, not rebuilt): objects, components and behaviours,
// only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Takes effect at once: the object leaves Host.objects and the frame loop now, while Unity
		/// destroys at the end of the current update loop. A reference to a destroyed object also
		/// stays non-null here, where Unity's == reports it as null.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				Host.objects.Remove(go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Copies only this object's own components, not its children, and MemberwiseClone leaves
		/// lists and other reference fields shared with the original; Unity copies the whole
		/// hierarchy.
		/// </summary>
		public static Object Instantiate(Object original) {
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)") { tag = from.tag, active = from.active };
			copy.transform.position = from.transform.position;
			foreach (Component c in from.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				Host.Send(clone, "Awake", null);
			}
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(o => o.active && o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.Where(o => o.active && o.tag == tag).ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (!Host.building && Host.objects.Contains(this)) Host.Send(c, "Awake", null);
			return c;
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Where(t => t.gameObject.active)
				.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Deliver(new[] { this }, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Deliver(Tree().Where(o => o.active), methodName, value, options);
		}

		IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
		}

		static void Deliver(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (GameObject o in targets.ToArray())
				foreach (Component c in o.components.ToArray())
					received |= Host.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Host.Output("Error: SendMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.BroadcastMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(string methodName) {
			Host.Send(this, methodName, null);
		}

		public void StartCoroutine(IEnumerator routine) {
			Host.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain world position: moving a parent does not move its children, unlike Unity's
		/// transform hierarchy.
		/// </summary>
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}
}
