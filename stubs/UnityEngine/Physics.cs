// Stand-in for the Unity engine's Physics (not the engine's code): raycasts against the colliders' shapes, and
// trigger messages: each fixed step, every pair of colliders in the world of which at least one is a trigger
// gets OnTriggerEnter when their world bounding boxes begin to overlap and OnTriggerExit when they stop (no
// rigid body is needed; a pair that ends by a collider leaving the world ends without a message).
using System.Collections.Generic;

namespace UnityEngine {
	public static class Physics {
		private const int IgnoreRaycastLayer = 2;
		private static readonly Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		private static readonly List<Collider> inWorld = new List<Collider>();
		private static readonly List<Vector3> mins = new List<Vector3>();
		private static readonly List<Vector3> maxs = new List<Vector3>();
		private static readonly List<Contact> began = new List<Contact>();
		private static readonly List<long> ended = new List<long>();
		private static int stamp;

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		// The nearest collider (triggers included) that the ray enters, as far as it goes.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			hitInfo = default(RaycastHit);
			if (direction.magnitude < 1e-6f) {
				return false;
			}
			Vector3 unit = direction.normalized;
			Collider nearest = null;
			float best = float.PositiveInfinity;
			foreach (Collider c in EngineHost.colliders) {
				if (c.InWorld && c.attachedTo.layer != IgnoreRaycastLayer && c.Raycast(origin, unit, out float distance) && distance < best) {
					best = distance;
					nearest = c;
				}
			}
			if (nearest is null) {
				return false;
			}
			hitInfo = new RaycastHit(nearest);
			return true;
		}

		// One fixed step of the trigger contacts.
		internal static void Step() {
			stamp++;
			foreach (Collider c in EngineHost.colliders) {
				if (c.InWorld && c.GetWorldBox(out Vector3 min, out Vector3 max)) {
					inWorld.Add(c);
					mins.Add(min);
					maxs.Add(max);
				}
			}
			for (int i = 0; i < inWorld.Count; i++) {
				for (int j = i + 1; j < inWorld.Count; j++) {
					if ((inWorld[i].isTrigger || inWorld[j].isTrigger) && Overlap(i, j)) {
						Collider a = inWorld[i], b = inWorld[j];
						long key = a.instanceId < b.instanceId ? ((long)a.instanceId << 32) | (uint)b.instanceId : ((long)b.instanceId << 32) | (uint)a.instanceId;
						if (contacts.TryGetValue(key, out Contact contact)) {
							contact.stamp = stamp;
						} else {
							contact = new Contact { a = a, b = b, stamp = stamp };
							contacts[key] = contact;
							began.Add(contact);
						}
					}
				}
			}
			foreach (KeyValuePair<long, Contact> pair in contacts) {
				if (pair.Value.stamp != stamp) {
					ended.Add(pair.Key);
				}
			}
			foreach (long key in ended) {
				Contact contact = contacts[key];
				contacts.Remove(key);
				if (contact.a.InWorld && contact.b.InWorld) {
					Tell(contact.a, contact.b, MonoBehaviour.EngineMessage.OnTriggerExit);
					Tell(contact.b, contact.a, MonoBehaviour.EngineMessage.OnTriggerExit);
				}
			}
			foreach (Contact contact in began) {
				if (contact.a.InWorld && contact.b.InWorld) {
					Tell(contact.a, contact.b, MonoBehaviour.EngineMessage.OnTriggerEnter);
					Tell(contact.b, contact.a, MonoBehaviour.EngineMessage.OnTriggerEnter);
				}
			}
			inWorld.Clear();
			mins.Clear();
			maxs.Clear();
			began.Clear();
			ended.Clear();
		}

		internal static void Reset() {
			contacts.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}

		private static bool Overlap(int i, int j) {
			Vector3 aMin = mins[i], aMax = maxs[i], bMin = mins[j], bMax = maxs[j];
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y
				&& aMin.z <= bMax.z && bMin.z <= aMax.z;
		}

		// To every script of the collider's object, disabled ones too, as the engine does.
		private static void Tell(Collider self, Collider other, int message) {
			List<Component> components = self.attachedTo.components;
			for (int i = 0; i < components.Count; i++) {
				if (components[i] is MonoBehaviour script && script.awakeSent && !script.isDestroyed) {
					script.SendEngineMessage(message, other);
				}
			}
		}

		private sealed class Contact {
			internal Collider a, b;
			internal int stamp;
		}
	}
}
