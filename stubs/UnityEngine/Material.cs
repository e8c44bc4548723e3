// Stand-in for the Unity engine's Material (not the engine's code): its colour, texture and shader values.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		public void SetFloat(string propertyName, float value) { values[propertyName] = value; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { values[propertyName + ".offset"] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { values[propertyName + ".scale"] = scale; }
	}
}
