// Stand-in for the Unity engine's Camera (not the engine's code): renders nothing; a perspective projection from
// its transform (vertical field of view `fov`, the screen's aspect) for WorldToScreenPoint. Camera.main is the
// first enabled camera on an active object tagged "MainCamera".
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fov { get; set; } = 60f;
		public RenderTexture targetTexture { get; set; }

		public static Camera main {
			get {
				foreach (Camera c in EngineHost.cameras) {
					if (!c.isDestroyed && c.enabledFlag && c.attachedTo.tag == "MainCamera" && c.attachedTo.IsLive && c.attachedTo.activeInHierarchy) {
						return c;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// Pixels from the screen's bottom left; z is the distance in front of the camera along its forward.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		// 0..1 across the view from the bottom left.
		private Vector3 WorldToViewportPoint(Vector3 position) {
			Transform t = transform;
			Vector3 p = Transform.Inverse(t.rotation) * (position - t.position);
			float tanHalf = (float)Math.Tan(fov * Math.PI / 360.0);
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + 0.5f * p.x / (p.z * tanHalf * aspect), 0.5f + 0.5f * p.y / (p.z * tanHalf), p.z);
		}
	}
}
