// Stand-in for the Unity engine's Behaviour (not the engine's code): a component that can be enabled; a script
// gets OnEnable/OnDisable when that changes on an active object.
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool enabledFlag = true;

		public bool enabled {
			get { return enabledFlag; }
			set {
				if (enabledFlag == value) {
					return;
				}
				enabledFlag = value;
				if (this is MonoBehaviour script) {
					script.ReconcileMessages();
				}
			}
		}
	}
}
