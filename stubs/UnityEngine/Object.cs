// Stand-in for the Unity engine's Object (not the engine's code): a name; a destroyed object compares equal to
// null and is false, as in the engine; Destroy takes effect at the end of the frame; Instantiate clones a whole
// hierarchy as the engine's serializer does; DontDestroyOnLoad keeps a root across level loads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		private const int MaxCopyDepth = 10;
		private static int lastId;

		internal int instanceId = ++lastId;
		internal bool isDestroyed;
		internal string objectName = "";

		// A component's name is its game object's.
		public string name {
			get { return NameHolder.objectName; }
			set { NameHolder.objectName = value; }
		}

		private Object NameHolder {
			get {
				Component c = this as Component;
				return c is null || c.attachedTo is null ? this : c.attachedTo;
			}
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.isDestroyed;
			bool bNull = b is null || b.isDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !(o is null) && !o.isDestroyed;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj) {
			EngineHost.QueueDestroy(obj);
		}

		public static void DestroyObject(Object obj) {
			EngineHost.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.attachedTo;
			if (go is null) {
				return;
			}
			Transform root = go.tr;
			while (!(root.parentT is null)) {
				root = root.parentT;
			}
			root.attachedTo.keep = true;
		}

		// A GameObject or Component original clones its whole game object (children included) at the original's
		// world pose; the clone is awoken at once (held back while a level loads; an asset while a prefab builds).
		public static Object Instantiate(Object original) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject root = original as GameObject ?? (original as Component)?.attachedTo;
			if (root is null) {
				Object copy = (Object)original.MemberwiseClone();
				copy.instanceId = ++lastId;
				copy.objectName = original.objectName + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			var sources = new List<Component>();
			GameObject clone = CloneTree(root, null, map, sources);
			foreach (Component source in sources) {
				CopyComponent(source, (Component)map[source], map);
			}
			clone.tr.SetLocalPose(root.tr.position, root.tr.rotation, root.tr.localScale);
			clone.objectName = root.objectName + "(Clone)";
			clone.Refresh(true);
			return original is GameObject ? clone : map[original];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> sources) {
			var clone = new GameObject(source.objectName);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.activeSelf = source.activeSelf;
			map[source] = clone;
			map[source.tr] = clone.tr;
			Transform st = source.tr;
			clone.tr.SetLocalPose(st.localPosition, st.localRotation, st.localScale);
			if (!(parent is null)) {
				clone.tr.Attach(parent);
			}
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				Component copy = clone.CreateComponent(c.GetType());
				if (!(copy is null)) {
					map[c] = copy;
					sources.Add(c);
				}
			}
			foreach (Transform child in st.children) {
				CloneTree(child.attachedTo, clone.tr, map, sources);
			}
			return clone;
		}

		private static void CopyComponent(Component source, Component clone, Dictionary<Object, Object> map) {
			if (source is Behaviour b) {
				((Behaviour)clone).enabledFlag = b.enabledFlag;
			}
			// A script's serialized fields; all the inner state of an engine component.
			bool native = !(source is MonoBehaviour);
			foreach (var f in native ? Component.AllFields(source.GetType()) : Component.SerializedFields(source.GetType())) {
				f.SetValue(clone, CopyValue(f.GetValue(source), map, native, 0));
			}
		}

		// References into the cloned hierarchy go to the clones; other engine objects are shared, except that an
		// engine component's own material is copied (each renderer has its own, as with the engine's
		// renderer.material). Arrays, lists and serializable values are copied deeply; an engine component's
		// other inner state as well.
		private static object CopyValue(object value, Dictionary<Object, Object> map, bool native, int depth) {
			if (value is null || value is string) {
				return value;
			}
			if (value is Object o) {
				if (map.TryGetValue(o, out Object mapped)) {
					return mapped;
				}
				if (native && o is Material && !o.isDestroyed) {
					Object copy = (Object)o.MemberwiseClone();
					copy.instanceId = ++lastId;
					return copy;
				}
				return o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || depth > MaxCopyDepth || value is Delegate) {
				return value;
			}
			if (value is Array array) {
				if (array.Rank != 1) {
					return value;
				}
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map, native, depth + 1), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var list = (IList)value;
				var copy = (IList)Activator.CreateInstance(t, list.Count);
				foreach (object item in list) {
					copy.Add(CopyValue(item, map, native, depth + 1));
				}
				return copy;
			}
			if (native && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
				var copy = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in (IDictionary)value) {
					copy[e.Key] = CopyValue(e.Value, map, native, depth + 1);
				}
				return copy;
			}
			if (Component.IsSystemType(t) || (t.IsValueType && t.Namespace == "UnityEngine")) {
				return value;
			}
			object result;
			if (t.IsValueType) {
				result = value; // already a boxed copy
			} else if (native) {
				result = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			} else if (Component.IsSerializableType(t, true)) {
				result = Component.NewInstance(t);
			} else {
				return value;
			}
			foreach (var f in native ? Component.AllFields(t) : Component.SerializedFields(t)) {
				f.SetValue(result, CopyValue(f.GetValue(value), map, native, depth + 1));
			}
			return result;
		}
	}
}
