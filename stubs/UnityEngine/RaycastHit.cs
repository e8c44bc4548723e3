// Stand-in for the Unity engine's RaycastHit (not the engine's code): what Physics.Raycast hit.
namespace UnityEngine {
	public struct RaycastHit {
		private readonly Collider hitCollider;

		internal RaycastHit(Collider hitCollider) {
			this.hitCollider = hitCollider;
		}

		public Collider collider { get { return hitCollider; } }
	}
}
