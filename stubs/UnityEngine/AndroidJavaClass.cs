// Stand-in for the Unity engine's AndroidJavaClass (not the engine's code): a Java class, for its static members.
namespace UnityEngine {
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
