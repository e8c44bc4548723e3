// Stand-in for the Unity engine's Resources (not the engine's code): Load runs the prefab builder the host
// registered under the path (EngineHost.RegisterPrefab) the first time, as an asset, and keeps what it made.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		// Null when nothing is registered under the path.
		public static Object Load(string path) {
			return EngineHost.LoadAsset(path);
		}

		// Nothing to free: done at once.
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation();
		}

		// Every object of the type that is loaded: the scene's objects and components and the loaded assets.
		public static Object[] FindObjectsOfTypeAll(Type type) {
			var found = new List<Object>();
			var seen = new HashSet<Object>();
			foreach (GameObject go in EngineHost.objects) {
				AddFound(go, type, found, seen);
			}
			foreach (Object asset in EngineHost.LoadedAssets) {
				if (asset is GameObject go) {
					foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
						AddFound(t.attachedTo, type, found, seen);
					}
				} else {
					AddFound(asset, type, found, seen);
				}
			}
			return found.ToArray();
		}

		private static void AddFound(Object o, Type type, List<Object> found, HashSet<Object> seen) {
			if (!(o is null) && !o.isDestroyed && type.IsInstanceOfType(o) && seen.Add(o)) {
				found.Add(o);
			}
			if (o is GameObject go) {
				foreach (Component c in go.components) {
					AddFound(c, type, found, seen);
				}
			}
		}
	}
}
