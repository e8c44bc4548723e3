// Stand-in for the Unity engine's Material (not the engine's code): its colour and texture; nothing is rendered, so
// the shader values are not kept.
namespace UnityEngine {
	public class Material : Object {
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }

		public void SetFloat(string propertyName, float value) { }
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
	}
}
