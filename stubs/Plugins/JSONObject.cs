// Stand-in for the community JSONObject utility (with the static Get* helpers this game added): a JSON DOM whose
// text is read with Newtonsoft.Json's reader into a tree of JSONObject nodes. Text that is not one valid JSON
// value (empty, null, broken) gives a NULL node, never an exception. print()/ToString() write compact JSON that
// the string constructor reads back to the same tree (the saves rely on it). Fields keep their order, and a
// name added twice is kept twice (GetField finds the first). Numbers are kept as integers where they are whole
// (up to 64 bits) and written so that each float reads back as the same float.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;
using Newtonsoft.Json;

public class JSONObject {
	public enum Type {
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL
	}

	public Type type;
	// The child values: an array's elements, or an object's field values in field order.
	public List<JSONObject> list = new List<JSONObject>();

	private readonly List<string> keys = new List<string>();
	private string str;
	private bool isInteger;
	private long integer;
	private double number;
	private bool boolean;

	public JSONObject(Type t) {
		type = t;
		if (t == Type.STRING) {
			str = string.Empty;
		} else if (t == Type.NUMBER) {
			isInteger = true;
		}
	}

	public JSONObject(string json) {
		type = Type.NULL;
		if (string.IsNullOrEmpty(json)) {
			return;
		}
		JSONObject parsed;
		try {
			JsonTextReader reader = new JsonTextReader(new StringReader(json));
			reader.DateParseHandling = DateParseHandling.None;
			reader.FloatParseHandling = FloatParseHandling.Double;
			if (!Next(reader)) {
				return;
			}
			parsed = Read(reader);
			if (Next(reader)) {
				return;
			}
		} catch (JsonException) {
			return;
		}
		type = parsed.type;
		list = parsed.list;
		keys.AddRange(parsed.keys);
		str = parsed.str;
		isInteger = parsed.isInteger;
		integer = parsed.integer;
		number = parsed.number;
		boolean = parsed.boolean;
	}

	public static implicit operator bool(JSONObject o) {
		return (object)o != null;
	}

	// ---- building ----

	public void Add(JSONObject obj) {
		if (type == Type.NULL) {
			type = Type.ARRAY;
		}
		if (type != Type.ARRAY) {
			throw new InvalidOperationException("JSONObject.Add needs an array, not " + type);
		}
		list.Add(obj ?? new JSONObject(Type.NULL));
	}

	public void AddField(string name, bool val) {
		JSONObject value = new JSONObject(Type.BOOL);
		value.boolean = val;
		AddField(name, value);
	}

	public void AddField(string name, float val) {
		AddField(name, Number(val));
	}

	public void AddField(string name, int val) {
		AddField(name, Integer(val));
	}

	public void AddField(string name, string val) {
		JSONObject value = new JSONObject(val == null ? Type.NULL : Type.STRING);
		value.str = val;
		AddField(name, value);
	}

	public void AddField(string name, JSONObject obj) {
		if (type == Type.NULL) {
			type = Type.OBJECT;
		}
		if (type != Type.OBJECT) {
			throw new InvalidOperationException("JSONObject.AddField needs an object, not " + type);
		}
		keys.Add(name);
		list.Add(obj ?? new JSONObject(Type.NULL));
	}

	// ---- reading ----

	public JSONObject GetField(string name) {
		if (type != Type.OBJECT) {
			return null;
		}
		int index = keys.IndexOf(name);
		return index < 0 ? null : list[index];
	}

	public bool HasField(string name) {
		return type == Type.OBJECT && keys.Contains(name);
	}

	// Field name -> value as text (a string's own text, a number or bool as JSON writes it, an object or array as
	// its JSON); null fields are left out, and of a repeated name the first is kept. Empty for a non-object.
	public Dictionary<string, string> ToDictionary() {
		Dictionary<string, string> result = new Dictionary<string, string>();
		if (type != Type.OBJECT) {
			return result;
		}
		for (int i = 0; i < keys.Count; i++) {
			JSONObject value = list[i];
			if (value == null || value.type == Type.NULL || result.ContainsKey(keys[i])) {
				continue;
			}
			result.Add(keys[i], value.type == Type.STRING ? value.str : value.print());
		}
		return result;
	}

	public string print() {
		StringBuilder text = new StringBuilder();
		Write(text);
		return text.ToString();
	}

	public override string ToString() {
		return print();
	}

	// A number's value; a string holding a number (as the A/B data sends them) is read too. Otherwise, or for
	// null, the default.
	public static float GetNumber(JSONObject obj) {
		return GetNumber(obj, 0f);
	}

	public static float GetNumber(JSONObject obj, float defaultValue) {
		if (obj == null) {
			return defaultValue;
		}
		if (obj.type == Type.NUMBER) {
			return obj.isInteger ? (float)obj.integer : (float)obj.number;
		}
		double parsed;
		if (obj.type == Type.STRING
			&& double.TryParse(obj.str, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed)) {
			return (float)parsed;
		}
		return defaultValue;
	}

	// A string's text; a number or bool gives its JSON text. Otherwise, or for null, the default.
	public static string GetString(JSONObject obj) {
		return GetString(obj, null);
	}

	public static string GetString(JSONObject obj, string defaultValue) {
		if (obj == null) {
			return defaultValue;
		}
		if (obj.type == Type.STRING) {
			return obj.str;
		}
		if (obj.type == Type.NUMBER || obj.type == Type.BOOL) {
			return obj.print();
		}
		return defaultValue;
	}

	// A bool's value; a string "true" or "false" (any case) is read too. Otherwise, or for null, the default.
	public static bool GetBoolean(JSONObject obj) {
		return GetBoolean(obj, false);
	}

	public static bool GetBoolean(JSONObject obj, bool defaultValue) {
		if (obj == null) {
			return defaultValue;
		}
		if (obj.type == Type.BOOL) {
			return obj.boolean;
		}
		bool parsed;
		if (obj.type == Type.STRING && bool.TryParse(obj.str, out parsed)) {
			return parsed;
		}
		return defaultValue;
	}

	// ---- parsing ----

	// Moves to the next token that is not a comment; false at the end of the text.
	private static bool Next(JsonTextReader reader) {
		while (reader.Read()) {
			if (reader.TokenType != JsonToken.Comment) {
				return true;
			}
		}
		return false;
	}

	private static JSONObject Read(JsonTextReader reader) {
		switch (reader.TokenType) {
		case JsonToken.StartObject: {
			JSONObject obj = new JSONObject(Type.OBJECT);
			while (true) {
				if (!Next(reader)) {
					throw new JsonReaderException("unterminated object");
				}
				if (reader.TokenType == JsonToken.EndObject) {
					return obj;
				}
				string name = (string)reader.Value;
				if (!Next(reader)) {
					throw new JsonReaderException("missing value");
				}
				obj.keys.Add(name);
				obj.list.Add(Read(reader));
			}
		}
		case JsonToken.StartArray: {
			JSONObject array = new JSONObject(Type.ARRAY);
			while (true) {
				if (!Next(reader)) {
					throw new JsonReaderException("unterminated array");
				}
				if (reader.TokenType == JsonToken.EndArray) {
					return array;
				}
				array.list.Add(Read(reader));
			}
		}
		case JsonToken.String: {
			JSONObject value = new JSONObject(Type.STRING);
			value.str = (string)reader.Value;
			return value;
		}
		case JsonToken.Integer:
			if (reader.Value is BigInteger) {
				return Number((double)(BigInteger)reader.Value);
			}
			return Integer(Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture));
		case JsonToken.Float:
			return Number(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
		case JsonToken.Boolean: {
			JSONObject value = new JSONObject(Type.BOOL);
			value.boolean = (bool)reader.Value;
			return value;
		}
		case JsonToken.Null:
		case JsonToken.Undefined:
			return new JSONObject(Type.NULL);
		default:
			throw new JsonReaderException("unexpected " + reader.TokenType);
		}
	}

	private static JSONObject Integer(long value) {
		JSONObject obj = new JSONObject(Type.NUMBER);
		obj.isInteger = true;
		obj.integer = value;
		return obj;
	}

	private static JSONObject Number(double value) {
		JSONObject obj = new JSONObject(Type.NUMBER);
		obj.isInteger = false;
		obj.number = value;
		return obj;
	}

	// ---- writing ----

	private void Write(StringBuilder text) {
		switch (type) {
		case Type.STRING:
			text.Append(JsonConvert.ToString(str));
			break;
		case Type.NUMBER:
			text.Append(isInteger ? integer.ToString(CultureInfo.InvariantCulture) : NumberText(number));
			break;
		case Type.BOOL:
			text.Append(boolean ? "true" : "false");
			break;
		case Type.ARRAY:
			text.Append('[');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) {
					text.Append(',');
				}
				WriteValue(text, list[i]);
			}
			text.Append(']');
			break;
		case Type.OBJECT:
			text.Append('{');
			for (int i = 0; i < list.Count; i++) {
				if (i > 0) {
					text.Append(',');
				}
				text.Append(JsonConvert.ToString(i < keys.Count ? keys[i] : "field" + i));
				text.Append(':');
				WriteValue(text, list[i]);
			}
			text.Append('}');
			break;
		default:
			text.Append("null");
			break;
		}
	}

	private static void WriteValue(StringBuilder text, JSONObject value) {
		if (value == null) {
			text.Append("null");
		} else {
			value.Write(text);
		}
	}

	// The shortest text that reads back as the same value: a value that is exactly a float is written as that
	// float's shortest text, so floats stored by AddField come back as the same float.
	private static string NumberText(double value) {
		if (double.IsNaN(value)) {
			return "NaN";
		}
		if (double.IsPositiveInfinity(value)) {
			return "Infinity";
		}
		if (double.IsNegativeInfinity(value)) {
			return "-Infinity";
		}
		float single = (float)value;
		if ((double)single == value) {
			return single.ToString("R", CultureInfo.InvariantCulture);
		}
		return value.ToString("R", CultureInfo.InvariantCulture);
	}
}
