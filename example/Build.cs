// What the scene and prefab builders share: making objects and setting serialized values the way the
// engine's loader does (private [SerializeField] fields by reflection).
using System;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a builder of the scene of that name.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute {
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

/// <summary>Marks a builder of the Resources path (a prefab or an asset) that the game loads.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PrefabAttribute : Attribute {
	public readonly string Path;
	public PrefabAttribute(string path) { Path = path; }
}

public static class Build {
	public static GameObject Object(string name, GameObject parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	// An object at localPosition under its parent.
	public static GameObject At(string name, GameObject parent, Vector3 localPosition, string tag = null) {
		GameObject go = Object(name, parent, tag);
		go.transform.localPosition = localPosition;
		return go;
	}

	// An object with a UILabel showing text.
	public static UILabel Label(string name, GameObject parent, string text = "") {
		return Add<UILabel>(Object(name, parent), "text", text);
	}

	// An object with a UISprite drawing spriteName.
	public static UISprite Sprite(string name, GameObject parent, string spriteName = "") {
		return Add<UISprite>(Object(name, parent), "spriteName", spriteName);
	}

	// A button NGUI can touch (a collider for the taps) with its caption.
	public static GameObject Button(string name, GameObject parent, string text) {
		GameObject button = Object(name, parent);
		button.AddComponent<BoxCollider>();
		Label("Label", button, text);
		return button;
	}

	// The headquarters screens' way back to the map; the caller adds its label or sprite.
	public static GameObject BackToMap(GameObject parent, string sceneName) {
		GameObject back = Object("BackButton", parent);
		Add<GoToMapSceneButton>(back, "currentSceneName", sceneName);
		back.AddComponent<BoxCollider>();
		return back;
	}

	// Adds T and sets its serialized fields from name/value pairs: Add<UILabel>(go, "text", "Hi").
	public static T Add<T>(GameObject go, params object[] fields) where T : Component {
		T component = go.AddComponent<T>();
		Set(component, fields);
		return component;
	}

	// Sets target's serialized fields from name/value pairs and returns it.
	public static T Set<T>(T target, params object[] fields) {
		for (int i = 0; i + 1 < fields.Length; i += 2) {
			string name = (string)fields[i];
			MemberInfo member = Find(target.GetType(), name);
			if (member is FieldInfo field) {
				field.SetValue(target, Convert(fields[i + 1], field.FieldType));
			} else if (member is PropertyInfo property) {
				property.SetValue(target, Convert(fields[i + 1], property.PropertyType));
			} else {
				throw new ArgumentException(target.GetType().Name + " has no field " + name);
			}
		}
		return target;
	}

	// A value of a class nested out of reach in the game's code (a private [Serializable] class), with its fields
	// set, as the inspector makes it.
	public static object Nested(Type owner, string name, params object[] fields) {
		return Set(Activator.CreateInstance(owner.GetNestedType(name, BindingFlags.NonPublic), true), fields);
	}

	// Arrays are given as object[] in the builders; they become arrays of the field's element type.
	private static object Convert(object value, Type type) {
		if (value is object[] items && type.IsArray && type != typeof(object[])) {
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++) {
				array.SetValue(Convert(items[i], type.GetElementType()), i);
			}
			return array;
		}
		if (value != null && type.IsEnum && !(value.GetType().IsEnum)) {
			return Enum.ToObject(type, value);
		}
		if (value is IConvertible && type.IsPrimitive && value.GetType() != type) {
			return System.Convert.ChangeType(value, type);
		}
		return value;
	}

	private static MemberInfo Find(Type type, string name) {
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null; t = t.BaseType) {
			FieldInfo field = t.GetField(name, flags);
			if (field != null) {
				return field;
			}
			PropertyInfo property = t.GetProperty(name, flags);
			if (property != null && property.CanWrite) {
				return property;
			}
		}
		return null;
	}
}
