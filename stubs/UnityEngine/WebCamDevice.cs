// Stand-in for the Unity engine's WebCamDevice (not the engine's code): a camera of the device.
namespace UnityEngine {
	public struct WebCamDevice {
		internal WebCamDevice(string name, bool isFrontFacing) {
			this.name = name;
			this.isFrontFacing = isFrontFacing;
		}

		public string name { get; }
		public bool isFrontFacing { get; }
	}
}
