// Stand-in for the Unity engine, not Unity itself: only the members that the game's scripts and the example host call.
// Engine is the engine's own part for the host: it runs the frames, sends the messages, finds the contacts and loads the levels.
// Contacts are boxes (position +- localScale / 2); there is no collision response, gravity, layer or rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> (); //builder of each level, for Application.LoadLevel
		public static int level;
		internal static float time;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool> (); //touching pairs, true for a trigger contact

		public static void Press (KeyCode key) { //the key is down in the next frame
			keys.Add (key);
		}

		public static void Frame () {
			var all = objects.ToArray ();
			foreach (var behaviour in all.SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => !b.started).ToArray ()) {
				behaviour.started = true;
				Call (behaviour, "Start", null);
			}
			// FixedUpdate runs once per frame here, and Time.deltaTime is always 0.02; Unity runs
			// FixedUpdate on its own fixed step, zero or more times a frame, and deltaTime varies
			// from frame to frame.
			Send (all, "FixedUpdate");
			foreach (var body in all.SelectMany (o => o.components).OfType<Rigidbody> ().Where (b => !b.isKinematic))
				body.position += body.velocity * Time.deltaTime;
			Contacts ();
			Send (all, "Update");
			Send (all, "LateUpdate");
			time += Time.deltaTime;
			foreach (var due in invokes.Where (i => i.time <= time).ToArray ()) {
				invokes.Remove (due);
				Call (due.behaviour, due.method, null);
			}
			keys.Clear ();
		}

		internal static IEnumerable<Collider> Colliders () {
			return objects.SelectMany (o => o.components).OfType<Collider> ().Where (c => c.enabled);
		}

		static void Contacts () {
			var colliders = Colliders ().ToArray ();
			var touching = new HashSet<(Collider, Collider)> ();
			// Every pair of enabled, overlapping colliders gets contact messages here with no
			// Rigidbody needed, whereas Unity sends trigger and collision messages only when a
			// Rigidbody takes part.
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
					if (Overlap (colliders [i].transform, colliders [j].transform))
						touching.Add ((colliders [i], colliders [j]));
			foreach (var pair in contacts.Keys.Except (touching).ToArray ()) {
				Touch (pair, contacts [pair], "Exit");
				contacts.Remove (pair);
			}
			foreach (var pair in touching.Except (contacts.Keys).ToArray ()) {
				contacts [pair] = pair.Item1.isTrigger || pair.Item2.isTrigger;
				Touch (pair, contacts [pair], "Enter");
			}
		}

		static bool Overlap (Transform a, Transform b) {
			for (int i = 0; i < 3; i++)
				if (Math.Abs (a.position [i] - b.position [i]) >= (Math.Abs (a.localScale [i]) + Math.Abs (b.localScale [i])) / 2 - 0.01f)
					return false;
			return true;
		}

		static void Touch ((Collider a, Collider b) pair, bool trigger, string phase) {
			foreach (var (self, other) in new [] { (pair.a, pair.b), (pair.b, pair.a) }) {
				if (trigger)
					Send (new [] { self.gameObject }, "OnTrigger" + phase, other);
				else
					Send (new [] { self.gameObject }, "OnCollision" + phase, new Collision { gameObject = other.gameObject });
			}
		}

		internal static void Send (GameObject[] targets, string message, object arg = null) { //to every MonoBehaviour, as Unity sends its messages
			foreach (var behaviour in targets.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToArray ())
				Call (behaviour, message, arg);
		}

		internal static void Call (MonoBehaviour behaviour, string message, object arg) {
			var method = behaviour.GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			// The enabled flag is not checked, so a disabled script still gets Start, FixedUpdate,
			// Update and LateUpdate, which Unity withholds from disabled scripts.
			if (method != null && !behaviour.gameObject.destroyed)
				method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { arg }, null);
		}
	}

	public class Object {
		public string name;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var clone = new GameObject (source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = source.transform.localScale;
			// Components are shallow copies: references to the source's own components are not
			// redirected, no Awake is sent, and a clone of a started script never gets Start;
			// Unity remaps such references and calls Awake and Start on the clone.
			foreach (var component in source.components.Skip (1)) {
				var copy = (Component)component.MemberwiseClone ();
				copy.gameObject = clone;
				clone.components.Add (copy);
			}
			return clone;
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.objects.SelectMany (o => o.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool kept, destroyed;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour)
				Engine.Call (behaviour, "Awake", null);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.Where (o => o.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((this, methodName, Engine.time + time));
		}
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
		/// <summary>
		/// Setting parent links nothing: a child keeps its own position and does not follow its
		/// parent, unlike in Unity.
		/// </summary>
		public Transform parent;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		/// <summary>
		/// Any index other than 0 or 1 gives z; Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static float Distance (Vector3 a, Vector3 b) {
			var d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float distance = Distance (current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
		public override string ToString () => $"({x:0.##;-0.##;0}, {y:0.##;-0.##;0}, {z:0.##;-0.##;0})";
	}

	public struct Quaternion {
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color cyan => new Color (0, 1, 1, 1);
	}

	public static class Mathf {
		public static float Round (float f) => (float)Math.Round (f);
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => max > min ? random.Next (min, max) : min; //max exclusive
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration) { } //nothing is drawn
	}

	public static class Time {
		public static float deltaTime = 0.02f;
	}

	public enum KeyCode { W, A, S, D, L, Space, Keypad0, DownArrow, Escape }

	public static class Input {
		public static bool GetKeyDown (KeyCode key) => Engine.keys.Contains (key);
	}

	public static class Application {
		public static void LoadLevel (int index) { //destroys all that is not kept, builds the level, then sends OnLevelWasLoaded
			foreach (var o in Engine.objects)
				o.destroyed = !o.kept;
			Engine.objects.RemoveAll (o => o.destroyed);
			Engine.level = index;
			Engine.levels [index] ();
			Engine.Send (Engine.objects.ToArray (), "OnLevelWasLoaded", index);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public void MovePosition (Vector3 position) => this.position = position;
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics {
		//the nearest enabled collider, triggers too, whose box the ray meets within maxDistance; a box holding the origin (the caster's own) is left out
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			float nearest = float.MaxValue;
			foreach (var c in Engine.Colliders ()) {
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float min = c.transform.position [i] - Math.Abs (c.transform.localScale [i]) / 2;
					float max = c.transform.position [i] + Math.Abs (c.transform.localScale [i]) / 2;
					if (direction [i] == 0) {
						if (origin [i] <= min || origin [i] >= max)
							far = -1;
					} else {
						float t1 = (min - origin [i]) / direction [i], t2 = (max - origin [i]) / direction [i];
						near = Math.Max (near, Math.Min (t1, t2));
						far = Math.Min (far, Math.Max (t1, t2));
					}
				}
				if (near >= 0 && near <= far && near <= maxDistance && near < nearest) {
					nearest = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, since nothing plays; Unity clears it when a clip ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true, isPlaying;
		public void Play () => isPlaying = true;
		public void Pause () => isPlaying = false;
		public void Clear () { } //no particles are drawn
	}

	public class MeshRenderer : Behaviour {
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Color color = new Color (1, 1, 1, 1);
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager { //the scripts import the namespace only
	}
}
