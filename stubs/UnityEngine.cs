// Stand-in for the Unity engine (UnityEngine): only the members this game's scripts call, doing
// Unity's rules plainly in one scene list. It is not Unity; Engine.cs holds its loop and host side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) {
			if(!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject clone = null;
			Engine.Build(() => { clone = ((GameObject)original).prefab(); clone.name += "(Clone)"; });
			return clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = (GameObject)Instantiate(original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy(Object obj) {
			if(!(obj is GameObject go)) return;
			foreach(GameObject o in go.Tree().ToArray()) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(o);
			}
			go.transform.parent = null;
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal readonly Func<GameObject> prefab;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// A prefab as Resources.Load hands it out: not in the scene, built anew by each Instantiate.
		internal GameObject(string name, Func<GameObject> prefab) { this.name = name; this.prefab = prefab; }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			activeSelf = value;
			Engine.Wake();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Wake();
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : Component { return Tree().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }

		internal IEnumerable<GameObject> Tree() {
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) received |= Engine.Call(b, methodName, value);
			if(!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		static IEnumerable<GameObject> Active() { return Engine.objects.Where(o => o.activeInHierarchy); }
		public static GameObject Find(string name) { return Active().FirstOrDefault(o => o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Active().FirstOrDefault(o => o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Active().Where(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, null, time); }
		public void StartCoroutine(string methodName) { Engine.Call(this, methodName, null); }
	}

	// Plain transform: the position adds up the parents' positions; their rotation and scale are ignored.
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 angles;
		public Vector3 localPosition;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Quaternion rotation { get { return new Quaternion { euler = angles }; } set { eulerAngles = value.euler; } }

		public void Rotate(Vector3 eulers) { eulerAngles = angles + eulers; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
		public Vector3 InverseTransformDirection(Vector3 direction) { return direction; }

		static float Wrap(float angle) {
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x + 0f, y + 0f, z + 0f); }
	}

	// Carries Euler angles, which is all the plain transform keeps.
	public struct Quaternion {
		internal Vector3 euler;
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class PlayerPrefs {
		public static int GetInt(string key, int defaultValue) { return Engine.saved.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { Engine.saved[key] = value; }
		public static string GetString(string key) { return Engine.saved.TryGetValue(key, out object v) ? v as string : null; }
		public static void SetString(string key, string value) { Engine.saved[key] = value; }
	}

	public static class Resources {
		// A prefab the host registered, else Resources/path.txt or Resources/path.png beside the assembly.
		public static Object Load(string path) {
			if(Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(File.Exists(file + ".txt")) return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			if(File.Exists(file + ".png")) return new Sprite { name = path };
			return null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Application {
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }

		public static void Quit() {
			Engine.Print("Quit");
			Engine.quit = true;
		}

		public static AsyncOperation LoadLevelAsync(int index) { return Engine.loading = new AsyncOperation { scene = index }; }
	}

	public class AsyncOperation {
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
		public void Play() { Engine.Print(gameObject.name + " plays"); }
		public void Stop() { Engine.Print(gameObject.name + " stops"); }
		public void PlayOneShot(AudioClip clip) { Engine.Print(gameObject.name + " plays " + clip.name); }
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject;
	}

	public static class Debug {
		public static void LogError(object message) { Engine.Print("Error: " + message); }
	}
}
