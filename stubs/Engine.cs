// Stand-in for the Unity engine's player loop and the host's side of it: prefabs and scenes are
// registered by the host, which loads a scene, runs frames, releases a key and resets between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> log = new List<string>();
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
		public static bool quit;
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static AsyncOperation loading;
		internal static KeyCode? keyUp;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly List<Pending> pending = new List<Pending>();
		static int building, frame;

		class Pending {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Func<bool> ready;
		}

		public static void Register(string path, Func<GameObject> make) { prefabs[path] = new GameObject(path, make); }
		public static void Register(int scene, Action make) { scenes[scene] = make; }
		public static void ReleaseKey(KeyCode key) { keyUp = key; }

		public static void Print(string line) {
			Console.WriteLine(line);
			log.Add(line);
		}

		public static void Reset() {
			objects.Clear();
			pending.Clear();
			log.Clear();
			saved.Clear();
			loading = null;
			keyUp = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}

		// Every object not kept by DontDestroyOnLoad goes, then the scene is built whole and wakes.
		public static void LoadScene(int scene) {
			foreach(GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray()) Object.Destroy(o);
			Build(scenes[scene]);
		}

		public static void Frame(float seconds = 0.02f) {
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			if(loading != null && loading.progress < 0.9f) {
				loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
			} else if(loading != null) {
				AsyncOperation done = loading;
				loading = null;
				LoadScene(done.scene);
				done.progress = 1;
				done.isDone = true;
			}
			Each(b => { if(!b.started) { b.started = true; Call(b, "Start", null); } });
			Each(b => { if(b.started) Call(b, "Update", null); });
			Each(b => { if(b.started) Call(b, "FixedUpdate", null); });
			foreach(Rigidbody body in objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic)) {
				body.transform.position += body.velocity * Time.deltaTime;
			}
			foreach(Pending p in pending.ToArray()) {
				if(p.owner.destroyed) {
					pending.Remove(p);
				} else if(p.ready()) {
					pending.Remove(p);
					if(p.routine == null) Call(p.owner, p.method, null);
					else Guard(() => Step(p.owner, p.routine));
				}
			}
			Each(b => { if(b.started) Call(b, "LateUpdate", null); });
			keyUp = null;
		}

		internal static void Build(Action make) {
			building++;
			try {
				make();
			} finally {
				building--;
			}
			Wake();
		}

		internal static void Wake() {
			if(building == 0) Each(b => { if(!b.awoken) { b.awoken = true; Call(b, "Awake", null); } });
		}

		// Runs the action on each active, enabled behaviour in creation order, checking each again
		// just before its turn since an earlier one may have destroyed or hidden it.
		static void Each(Action<MonoBehaviour> act) {
			foreach(MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray()) {
				if(!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) act(b);
			}
		}

		// Calls a lifecycle or message method by name, private ones included; an IEnumerator it
		// returns runs as a coroutine. Like Unity, an exception is logged and the frame goes on.
		internal static bool Call(MonoBehaviour b, string name, object arg) {
			MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			Guard(() => { if(m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine) Step(b, routine); });
			return true;
		}

		static void Guard(Action act) {
			try {
				act();
			} catch(Exception e) {
				Debug.LogError(e);
			}
		}

		// Runs a coroutine to its next yield and schedules the rest: null waits a frame,
		// WaitForSeconds scaled time, an AsyncOperation until it is done.
		static void Step(MonoBehaviour owner, IEnumerator routine) {
			if(!routine.MoveNext()) return;
			object wait = routine.Current;
			Schedule(owner, null, routine, wait is WaitForSeconds w ? w.seconds : 0, wait as AsyncOperation);
		}

		internal static void Schedule(MonoBehaviour owner, string method, IEnumerator routine, float seconds, AsyncOperation operation = null) {
			int since = frame;
			float due = Time.time + seconds;
			pending.Add(new Pending { owner = owner, method = method, routine = routine, ready = () => frame > since && Time.time >= due && (operation == null || operation.isDone) });
		}
	}
}
