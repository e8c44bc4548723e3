// The host's side of the engine stand-in (not Unity API, not the engine's code): it runs frames, loads the levels
// and prefabs that the host registered builders for, and holds the world (the scene's objects, their scripts,
// colliders and cameras, the running coroutines and what is pending until the end of the frame).
//
// A frame (Step): pending Start calls -> FixedUpdate -> trigger messages -> Update -> coroutines -> LateUpdate
// -> WaitForEndOfFrame coroutines -> pending level load -> pending Destroys -> Input.EndFrame -> time advances.
// While a level builder runs, new objects are held back: Awake/OnEnable come once it has returned, object by
// object in creation order. While a prefab builder runs, new objects are assets: not in the scene, no messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class EngineHost {
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour.RunningRoutine> routines = new List<MonoBehaviour.RunningRoutine>();
		internal static string loadedLevelName = "";
		internal static bool inFrame;       // Step is running (the host's calls come between frames)
		internal static bool inEndOfFrame;

		private static readonly List<Object> pendingDestroys = new List<Object>();
		private static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
		private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Func<Object>> prefabs = new Dictionary<string, Func<Object>>();
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		private static List<GameObject> loading;  // the objects made by the level builder that is running
		private static int buildingAssets;        // depth of prefab builders running
		private static bool removals;             // something was destroyed: the lists need a sweep

		public static void RegisterScene(string name, Action build) {
			levels[name] = build;
		}

		public static void RegisterPrefab(string path, Func<Object> build) {
			prefabs[path] = build;
		}

		public static bool QuitRequested { get; private set; }

		public static IEnumerable<GameObject> SceneObjects {
			get { return objects.FindAll(go => !go.isDestroyed); }
		}

		public static void Step() {
			inFrame = true;
			try {
				RunStarts();
				Broadcast(MonoBehaviour.EngineMessage.FixedUpdate);
				Physics.Step();
				Broadcast(MonoBehaviour.EngineMessage.Update);
				StepRoutines(false);
				Broadcast(MonoBehaviour.EngineMessage.LateUpdate);
				StepRoutines(true);
				RunLoads();
				RunDestroys();
				Sweep();
			} finally {
				inFrame = false;
				inEndOfFrame = false;
			}
			Input.EndFrame();
			Time.Advance();
		}

		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3));
			for (int i = 0; i < frames; i++) {
				Step();
			}
		}

		// Forgets everything without sending a message: the objects (which then read as destroyed), the
		// registrations, loaded prefabs, pending loads and Destroys, time, physics contacts and input; PlayerPrefs
		// is read again from its file on its next use.
		public static void Reset() {
			foreach (GameObject go in objects) {
				Forget(go.tr);
			}
			foreach (Object asset in assets.Values) {
				if (asset is GameObject go) {
					Forget(go.tr);
				} else if (!(asset is null)) {
					asset.isDestroyed = true;
				}
			}
			foreach (MonoBehaviour.RunningRoutine r in routines) {
				r.done = true;
			}
			objects.Clear();
			scripts.Clear();
			colliders.Clear();
			cameras.Clear();
			pendingStarts.Clear();
			routines.Clear();
			pendingDestroys.Clear();
			pendingLoads.Clear();
			levels.Clear();
			prefabs.Clear();
			assets.Clear();
			loading = null;
			buildingAssets = 0;
			removals = false;
			inFrame = inEndOfFrame = false;
			loadedLevelName = "";
			QuitRequested = false;
			Time.Reset();
			Physics.Reset();
			Input.Reset();
			PlayerPrefs.Reload();
		}

		// A tap on target, as NGUI's UICamera sends it: OnPress(true), OnPress(false), then OnClick, none of them
		// needing a receiver.
		public static void Tap(GameObject target) {
			target.SendMessageUnrequired("OnPress", true);
			target.SendMessageUnrequired("OnPress", false);
			target.SendMessageUnrequired("OnClick", null);
		}

		public static void SendApplicationPause(bool paused) {
			for (int i = 0, n = scripts.Count; i < n; i++) {
				MonoBehaviour s = scripts[i];
				if (s.awakeSent && !s.isDestroyed && s.attachedTo.activeInHierarchy) {
					s.SendEngineMessage(MonoBehaviour.EngineMessage.OnApplicationPause, paused);
				}
			}
		}

		public static void SendApplicationQuit() {
			for (int i = 0, n = scripts.Count; i < n; i++) {
				MonoBehaviour s = scripts[i];
				if (s.awakeSent && !s.isDestroyed) {
					s.SendEngineMessage(MonoBehaviour.EngineMessage.OnApplicationQuit, null);
				}
			}
			QuitRequested = true;
		}

		// --- The world ---

		internal static void Register(GameObject go) {
			if (buildingAssets > 0) {
				go.isAsset = true;
				return;
			}
			objects.Add(go);
			if (!(loading is null)) {
				go.held = true;
				loading.Add(go);
			}
		}

		internal static void Register(Component c) {
			if (c.attachedTo.isAsset) {
				return;
			}
			if (c is MonoBehaviour script) {
				scripts.Add(script);
			} else if (c is Collider collider) {
				colliders.Add(collider);
			} else if (c is Camera camera) {
				cameras.Add(camera);
			}
		}

		// An exception from a script, printed as the engine's console shows it (the reflection calls left out).
		internal static void Report(Exception e) {
			var text = new System.Text.StringBuilder(e.GetType().Name + ": " + e.Message);
			foreach (string line in (e.StackTrace ?? "").Split('\n')) {
				if (line.Length > 0 && !line.Contains("System.Reflection.") && !line.Contains("InvokeStub_")) {
					text.Append('\n').Append(line.TrimEnd('\r'));
				}
			}
			Console.Error.WriteLine(text.ToString());
		}

		internal static void RequestQuit() {
			QuitRequested = true;
		}

		// Start for each awoken script that is enabled and active and has not started, until no more are left.
		private static void RunStarts() {
			bool more = true;
			while (more) {
				more = false;
				for (int i = 0; i < pendingStarts.Count; i++) {
					MonoBehaviour s = pendingStarts[i];
					if (s.isDestroyed || s.startSent) {
						pendingStarts.RemoveAt(i--);
					} else if (s.enabledFlag && s.attachedTo.activeInHierarchy) {
						pendingStarts.RemoveAt(i--);
						s.startSent = true;
						s.SendEngineMessage(MonoBehaviour.EngineMessage.Start, null);
						more = true;
					}
				}
			}
		}

		// Update, LateUpdate or FixedUpdate to the started scripts that are enabled and active (scripts made
		// during this frame wait for their Start in the next).
		private static void Broadcast(int message) {
			for (int i = 0, n = scripts.Count; i < n; i++) {
				MonoBehaviour s = scripts[i];
				if (s.startSent && !(s.messageHandlers[message] is null) && !s.isDestroyed && s.enabledFlag && s.attachedTo.activeInHierarchy) {
					s.SendEngineMessage(message, null);
				}
			}
		}

		private static void StepRoutines(bool endOfFrame) {
			inEndOfFrame = endOfFrame;
			for (int i = 0, n = routines.Count; i < n; i++) {
				MonoBehaviour.RunningRoutine r = routines[i];
				if (r.done) {
					continue;
				}
				if (r.owner.isDestroyed || !r.owner.attachedTo.activeInHierarchy) {
					r.Stop();
				} else if (r.Ready(endOfFrame)) {
					r.Resume();
				}
			}
			routines.RemoveAll(r => r.done);
			inEndOfFrame = false;
		}

		// --- Destroy ---

		internal static void QueueDestroy(Object o) {
			if (o is null || o.isDestroyed) {
				return;
			}
			if (o is Transform) {
				Console.Error.WriteLine("Can't destroy Transform component of '" + o.name + "'. Destroy its game object instead.");
				return;
			}
			pendingDestroys.Add(o);
		}

		private static void RunDestroys() {
			for (int i = 0; i < pendingDestroys.Count; i++) {
				DestroyNow(pendingDestroys[i]);
			}
			pendingDestroys.Clear();
		}

		// A game object goes with its descendants: OnDisable to every script that had OnEnable, then OnDestroy
		// to every script that had Awake.
		private static void DestroyNow(Object o) {
			if (o.isDestroyed) {
				return;
			}
			removals = true;
			MonoBehaviour[] going = o is GameObject tree ? tree.GetComponentsInChildren<MonoBehaviour>(true)
				: o is MonoBehaviour script ? new[] { script } : new MonoBehaviour[0];
			foreach (MonoBehaviour s in going) {
				if (s.onEnableSent) {
					s.onEnableSent = false;
					s.SendEngineMessage(MonoBehaviour.EngineMessage.OnDisable, null);
				}
			}
			foreach (MonoBehaviour s in going) {
				if (s.awakeSent) {
					s.SendEngineMessage(MonoBehaviour.EngineMessage.OnDestroy, null);
				}
			}
			if (o is GameObject go) {
				go.tr.Detach();
				Forget(go.tr);
			} else if (o is Component c) {
				if (c is MonoBehaviour s) {
					s.StopRoutines(null);
				}
				c.attachedTo.components.Remove(c);
				c.isDestroyed = true;
			} else {
				o.isDestroyed = true;
			}
		}

		// Marks the object, its components and its descendants destroyed, without messages.
		private static void Forget(Transform t) {
			t.attachedTo.isDestroyed = true;
			foreach (Component c in t.attachedTo.components) {
				c.isDestroyed = true;
				if (c is MonoBehaviour s) {
					s.StopRoutines(null);
				}
			}
			foreach (Transform child in t.children) {
				Forget(child);
			}
		}

		private static void Sweep() {
			if (!removals) {
				return;
			}
			removals = false;
			objects.RemoveAll(go => go.isDestroyed);
			scripts.RemoveAll(s => s.isDestroyed);
			colliders.RemoveAll(c => c.isDestroyed);
			cameras.RemoveAll(c => c.isDestroyed);
			pendingStarts.RemoveAll(s => s.isDestroyed);
			routines.RemoveAll(r => r.done);
		}

		// --- Levels and prefabs ---

		internal static AsyncOperation QueueLoad(string name, bool additive) {
			var operation = new AsyncOperation();
			if (name == null || !levels.ContainsKey(name)) {
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it has not been registered (EngineHost.RegisterScene).");
				return operation;
			}
			operation.isDone = false;
			pendingLoads.Add(new PendingLoad { name = name, additive = additive, operation = operation });
			return operation;
		}

		// The loads asked for before this point of the frame: a non-additive one first destroys every root not
		// kept by DontDestroyOnLoad.
		private static void RunLoads() {
			int count = pendingLoads.Count;
			for (int i = 0; i < count; i++) {
				PendingLoad load = pendingLoads[i];
				if (!load.additive) {
					foreach (GameObject go in objects.ToArray()) {
						if (!go.isDestroyed && go.tr.parentT is null && !go.keep) {
							DestroyNow(go);
						}
					}
					loadedLevelName = load.name;
					Time.LevelLoaded();
				}
				Build(levels[load.name]);
				load.operation.isDone = true;
			}
			pendingLoads.RemoveRange(0, count);
		}

		private static void Build(Action build) {
			List<GameObject> outer = loading;
			var made = new List<GameObject>();
			loading = made;
			try {
				build();
			} catch (Exception e) {
				Report(e);
			} finally {
				loading = outer;
			}
			foreach (GameObject go in made) {
				go.held = false;
			}
			foreach (GameObject go in made) {
				go.Refresh(false);
			}
		}

		internal static Object LoadAsset(string path) {
			if (path == null) {
				return null;
			}
			if (assets.TryGetValue(path, out Object asset)) {
				return asset;
			}
			if (!prefabs.TryGetValue(path, out Func<Object> build)) {
				return null;
			}
			buildingAssets++;
			try {
				asset = build();
			} catch (Exception e) {
				Report(e);
				asset = null;
			} finally {
				buildingAssets--;
			}
			assets[path] = asset;
			return asset;
		}

		internal static IEnumerable<Object> LoadedAssets {
			get { return assets.Values; }
		}

		private sealed class PendingLoad {
			internal string name;
			internal bool additive;
			internal AsyncOperation operation;
		}
	}
}
