// Stand-in for the Unity engine's Color32 (not the engine's code): an RGBA colour of bytes.
namespace UnityEngine {
	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public static implicit operator Color32(Color c) {
			return new Color32 { r = ToByte(c.r), g = ToByte(c.g), b = ToByte(c.b), a = ToByte(c.a) };
		}

		private static byte ToByte(float f) { return (byte)(Mathf.Clamp01(f) * 255f); }
	}
}
