// Stand-in for the Unity engine's WebCamTexture (not the engine's code): the device camera's picture; the device
// has one back-facing camera, "Camera 0", and the picture stays blank.
namespace UnityEngine {
	public class WebCamTexture : Texture {
		public WebCamTexture(int requestedWidth, int requestedHeight) {
			width = requestedWidth;
			height = requestedHeight;
		}

		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice("Camera 0", false) }; } }

		public string deviceName { get { return "Camera 0"; } }
		public void Play() { }
		public void Pause() { }
		public void Stop() { }
	}
}
