// Stand-in for the Unity engine's Component (not the engine's code): a part of a game object. Also holds what
// the engine's serializer does for components here: which fields are serialized, and the filling in of a new
// component's empty serialized fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Component : Object {
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
		private static readonly Dictionary<Type, FieldInfo[]> allFields = new Dictionary<Type, FieldInfo[]>();

		internal GameObject attachedTo;

		public GameObject gameObject { get { return attachedTo; } }
		public Transform transform { get { return attachedTo is null ? null : attachedTo.tr; } }
		public string tag { get { return attachedTo.tag; } }
		public Collider collider { get { return attachedTo.GetComponent<Collider>(); } }
		public Renderer renderer { get { return attachedTo.GetComponent<Renderer>(); } }

		public T GetComponent<T>() {
			return attachedTo.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return attachedTo.FindComponent(type);
		}

		public T GetComponentInChildren<T>() {
			return attachedTo.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() {
			return attachedTo.GetComponentsInChildren<T>(false);
		}

		// --- The serializer's rules ---

		// Public or [SerializeField] instance fields of a serializable type, not [NonSerialized], not readonly,
		// declared by the type or a base class below the engine's own classes.
		internal static FieldInfo[] SerializedFields(Type t) {
			if (!serializedFields.TryGetValue(t, out FieldInfo[] fields)) {
				var list = new List<FieldInfo>();
				for (Type k = t; !IsEngineBase(k); k = k.BaseType) {
					foreach (FieldInfo f in k.GetFields(Declared)) {
						if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
							&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
							&& IsSerializableType(f.FieldType, false)) {
							list.Add(f);
						}
					}
				}
				fields = list.ToArray();
				serializedFields[t] = fields;
			}
			return fields;
		}

		// Every instance field declared by the type or a base class below the engine's own classes.
		internal static FieldInfo[] AllFields(Type t) {
			if (!allFields.TryGetValue(t, out FieldInfo[] fields)) {
				var list = new List<FieldInfo>();
				for (Type k = t; !IsEngineBase(k); k = k.BaseType) {
					list.AddRange(k.GetFields(Declared));
				}
				fields = list.ToArray();
				allFields[t] = fields;
			}
			return fields;
		}

		private static bool IsEngineBase(Type t) {
			return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component)
				|| t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		// What the engine serializes: primitives, enums, strings, engine objects, the engine's structs,
		// [Serializable] classes and structs of one's own, and one-dimensional arrays and List<T> of those.
		internal static bool IsSerializableType(Type t, bool element) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) {
				return true;
			}
			if (t.IsArray) {
				return !element && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), true);
			}
			if (t.IsGenericType) {
				return !element && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0], true);
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") {
				return true;
			}
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface
				&& !typeof(Delegate).IsAssignableFrom(t) && !IsSystemType(t);
		}

		internal static bool IsSystemType(Type t) {
			string ns = t.Namespace;
			return ns != null && (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal));
		}

		internal static object NewInstance(Type t) {
			try {
				return Activator.CreateInstance(t, true);
			} catch (MissingMethodException) {
				return RuntimeHelpers.GetUninitializedObject(t);
			}
		}

		// As the serializer does for a new script: an empty serialized string becomes "", an empty array or list
		// an empty one, an empty serializable class value a new one (filled in the same way, cycles left empty).
		internal static void FillNew(object target, HashSet<Type> filling) {
			foreach (FieldInfo f in SerializedFields(target.GetType())) {
				Type t = f.FieldType;
				object value = f.GetValue(target);
				if (t == typeof(string)) {
					if (value == null) {
						f.SetValue(target, "");
					}
				} else if (t.IsArray) {
					if (value == null) {
						f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
					}
				} else if (t.IsGenericType) {
					if (value == null) {
						f.SetValue(target, Activator.CreateInstance(t));
					}
				} else if (!t.IsPrimitive && !t.IsEnum && !typeof(Object).IsAssignableFrom(t)
					&& !(t.IsValueType && t.Namespace == "UnityEngine") && filling.Add(t)) {
					if (value == null) {
						value = NewInstance(t);
					}
					FillNew(value, filling);
					f.SetValue(target, value); // a struct is filled in its box, then stored back
					filling.Remove(t);
				}
			}
		}
	}
}
