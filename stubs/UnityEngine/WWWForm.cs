// Stand-in for the Unity engine's WWWForm (not the engine's code): fields to POST with a WWW, sent url-encoded.
using System.Collections.Generic;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}
}
