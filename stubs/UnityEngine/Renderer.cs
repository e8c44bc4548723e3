// Stand-in for the Unity engine's Renderer (not the engine's code): draws nothing; keeps its material and tells
// whether it would be seen. Its mesh is taken as the unit cube around the object's position.
namespace UnityEngine {
	public class Renderer : Component {
		private Material ownMaterial;

		public bool enabled { get; set; } = true;

		// Enabled, and its object and every parent active.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		// This renderer's own material, made on first use.
		public Material material {
			get {
				if (ownMaterial == null) {
					ownMaterial = new Material();
				}
				return ownMaterial;
			}
		}

		// The unit cube scaled by the scales of the object and its parents (rotation ignored).
		public Bounds bounds {
			get {
				Vector3 size = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
			}
		}
	}
}
