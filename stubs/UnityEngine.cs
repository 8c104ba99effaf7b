// Stand-in for the Unity engine, not rebuilt here: the members that are called, and Engine.Play's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only a null check here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;

		/// <summary>
		/// Makes an empty object with only the name and position; Unity copies the original's
		/// components, children and rotation.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) =>
			new GameObject (original.name + "(Clone)") { transform = { position = position } };
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new ();
		List<Component> components = new ();
		public string tag;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add (this);
		}

		public bool CompareTag (string tag) => this.tag == tag;
		/// <summary>
		/// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
		/// </summary>
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		public static GameObject Find (string name) => scene.FirstOrDefault (o => o.activeSelf && o.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => scene.FirstOrDefault (o => o.activeSelf && o.tag == tag);

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (Component component in activeSelf ? components.ToArray () : new Component[0]) {
				component.GetType ().GetMethod (methodName, Engine.flags)?.Invoke (component, value == null ? null : new[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class AudioListener : Behaviour {}
	public class Collider : Component {}
	public class Rigidbody : Component { public Vector3 velocity; }
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public void Play () {}
		public void PlayOneShot (AudioClip clip) {}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (string methodName, object value = null) {
			MethodInfo method = GetType ().GetMethod (methodName, Engine.flags);
			object[] args = value == null ? null : new[] { Convert.ChangeType (value, method.GetParameters ()[0].ParameterType) };
			Engine.Run ((IEnumerator)method.Invoke (this, args));
		}
	}

	public class Transform : Component {
		public Vector3 position, forward;
		List<Transform> children = new ();
		public List<Transform>.Enumerator GetEnumerator () => children.GetEnumerator ();
		/// <summary>
		/// Only appends to the new parent's children; Unity also detaches from the old parent and
		/// keeps the world position.
		/// </summary>
		public void SetParent (Transform parent) => parent.children.Add (this);
		public void LookAt (Transform target) => forward = (target.position - position).normalized;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		/// <summary>
		/// A zero vector gives NaN here; Unity returns a zero vector.
		/// </summary>
		public Vector3 normalized => new Vector3 (x / magnitude, y / magnitude, z / magnitude);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion { public static Quaternion identity; }
	public static class Time { public static float timeScale = 1; }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName => "Level" + loadedLevel;

		/// <summary>
		/// Empties the scene at once and builds nothing; Unity loads the level's saved objects.
		/// </summary>
		public static void LoadLevel (int index) {
			GameObject.scene.Clear ();
			Engine.routines.Clear ();
			loadedLevel = index;
			Console.WriteLine ("Loaded level " + index);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Engine {
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<(IEnumerator steps, float due)> routines = new ();
		const float frame = 1f / 64;
		static float now;

		internal static void Run (IEnumerator steps) {
			if (steps.MoveNext ()) routines.Add ((steps, now + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// At least one frame; coroutines wait in scaled time.
		public static void Play (float seconds) {
			float played = 0;
			do {
				foreach (string method in new[] { "Start", "Update", "LateUpdate" }) {
					foreach (MonoBehaviour script in GameObject.scene.ToArray ().Where (o => o.activeSelf).SelectMany (o => o.GetComponents<MonoBehaviour> ())
						.Where (s => s.enabled && s.started != (method == "Start"))) {
						script.started = true;
						script.GetType ().GetMethod (method, flags)?.Invoke (script, null);
					}
				}
				now += frame * Time.timeScale;
				foreach (var routine in routines.Where (r => r.due <= now).ToArray ()) {
					routines.Remove (routine);
					Run (routine.steps);
				}
			} while ((played += frame) < seconds);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component { public float fillAmount = 1; }
	public class Text : Component { public string text; }
}
