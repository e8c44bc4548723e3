using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A store of named string values. The serialized keys and default values, paired by index, are
/// copied in at Start for every key not already set; a key never set reads as null.
/// </summary>
public class GenericDisplayStats : MonoBehaviour {
	
	[SerializeField]
	private string[] keys = new string[0];
	[SerializeField]
	private string[] defaultValues = new string[0];
	
	private Dictionary<string, string> values = new Dictionary<string, string>();
	
	protected virtual void Start() {
		if (keys == null || defaultValues == null) {
			return;
		}
		int count = System.Math.Min(keys.Length, defaultValues.Length);
		for (int i = 0; i < count; i++) {
			if (!string.IsNullOrEmpty(keys[i]) && !values.ContainsKey(keys[i])) {
				values[keys[i]] = defaultValues[i];
			}
		}
	}
	
	public string GetValueWithKey(string key) {
		string value;
		if (key != null && values.TryGetValue(key, out value)) {
			return value;
		}
		return null;
	}
	
	public void SetValueWithKey(string key, string value) {
		values[key] = value;
	}
}
