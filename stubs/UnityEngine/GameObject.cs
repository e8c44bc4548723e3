// Stand-in for the Unity engine's GameObject (not the engine's code): an object of the scene with its
// components, tag, layer and active flag. Activation is hierarchical: an object is active when it and every
// parent are; the old `active` reads that and sets the object's own flag. Find and FindWithTag see active scene
// objects only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tr;
		internal bool activeSelf = true;
		internal bool isAsset;  // made by a prefab builder: not in the scene, never sent a message
		internal bool held;     // made while a level loads: not awoken until its builder has returned
		internal bool keep;     // a root kept across level loads (DontDestroyOnLoad)

		public GameObject(string name) {
			objectName = name;
			EngineHost.Register(this);
			tr = (Transform)CreateComponent(typeof(Transform));
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public bool active {
			get { return activeInHierarchy; }
			set {
				if (activeSelf != value) {
					activeSelf = value;
					Refresh(true);
				}
			}
		}

		internal bool activeInHierarchy {
			get {
				for (Transform t = tr; !(t is null); t = t.parentT) {
					if (!t.attachedTo.activeSelf) {
						return false;
					}
				}
				return true;
			}
		}

		// In the scene and awake-able: not destroyed, not an asset, not held back by a level load.
		internal bool IsLive { get { return !isDestroyed && !isAsset && !held; } }

		public void SetActiveRecursively(bool state) {
			SetFlags(tr, state);
			Refresh(true);
		}

		private static void SetFlags(Transform t, bool state) {
			t.attachedTo.activeSelf = state;
			foreach (Transform child in t.children) {
				SetFlags(child, state);
			}
		}

		// Sends the engine's messages that a change of activation or of enabling calls for (see
		// MonoBehaviour.ReconcileMessages), on this object and, if asked, its descendants.
		internal void Refresh(bool recursive) {
			if (!IsLive) {
				return;
			}
			for (int i = 0; i < components.Count; i++) {
				if (components[i] is MonoBehaviour script) {
					script.ReconcileMessages();
				}
			}
			if (recursive) {
				foreach (Transform child in tr.children.ToArray()) {
					child.attachedTo.Refresh(true);
				}
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		// A new component, its empty serialized fields filled in as the serializer does; a script on an active
		// live object is awoken at once.
		public Component AddComponent(Type componentType) {
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract
				|| componentType == typeof(Transform)) {
				Console.Error.WriteLine("AddComponent: '" + componentType + "' is not a component that can be added.");
				return null;
			}
			Component c = CreateComponent(componentType);
			if (c is MonoBehaviour script) {
				Component.FillNew(script, new HashSet<Type>());
				script.ReconcileMessages();
			}
			return c;
		}

		// Makes and attaches a component without the serializer's work and without messages.
		internal Component CreateComponent(Type componentType) {
			Component c;
			try {
				c = (Component)Activator.CreateInstance(componentType, true);
			} catch (System.Reflection.TargetInvocationException e) {
				EngineHost.Report(e.InnerException ?? e);
				return null;
			}
			c.attachedTo = this;
			components.Add(c);
			EngineHost.Register(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		internal Component FindComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		// The first on an active object, this one first, then its descendants depth first.
		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) {
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null) {
				return found;
			}
			foreach (Transform child in tr.children) {
				found = child.attachedTo.GetComponentInChildren<T>();
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var found = new List<T>();
			Collect(tr, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(Transform t, bool includeInactive, List<T> found) {
			if (!includeInactive && !t.attachedTo.activeInHierarchy) {
				return;
			}
			foreach (Component c in t.attachedTo.components) {
				if (c is T match) {
					found.Add(match);
				}
			}
			foreach (Transform child in t.children) {
				Collect(child, includeInactive, found);
			}
		}

		public void SendMessage(string methodName) {
			Deliver(methodName, null, false, true);
		}

		public void SendMessage(string methodName, object value) {
			Deliver(methodName, value, true, true);
		}

		// As Unity's SendMessageOptions.DontRequireReceiver, which NGUI sends its messages with.
		internal void SendMessageUnrequired(string methodName, object value) {
			Deliver(methodName, value, true, false);
		}

		// To every script of the object, disabled ones too; an inactive object gets nothing.
		private void Deliver(string methodName, object value, bool hasValue, bool requireReceiver) {
			if (!IsLive || !activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour script && !script.isDestroyed) {
					received |= script.ReceiveSendMessage(methodName, value, hasValue);
				}
			}
			if (!received && requireReceiver) {
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		// The first active scene object of that name; "a/b" is an object b whose parent is a ("/a/b": a is a root).
		public static GameObject Find(string name) {
			if (name == null) {
				return null;
			}
			string[] path = name.Split('/');
			bool rooted = path.Length > 1 && path[0].Length == 0;
			string last = path[path.Length - 1];
			foreach (GameObject go in EngineHost.objects) {
				if (go.isDestroyed || go.objectName != last || !go.activeInHierarchy) {
					continue;
				}
				Transform t = go.tr;
				int i = path.Length - 2;
				for (; i >= (rooted ? 1 : 0); i--) {
					t = t.parentT;
					if (t is null || t.attachedTo.objectName != path[i]) {
						break;
					}
				}
				if (i < (rooted ? 1 : 0) && (!rooted || t.parentT is null)) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			foreach (GameObject go in EngineHost.objects) {
				if (!go.isDestroyed && go.tag == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var found = new List<GameObject>();
			foreach (GameObject go in EngineHost.objects) {
				if (!go.isDestroyed && go.tag == tag && go.activeInHierarchy) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
