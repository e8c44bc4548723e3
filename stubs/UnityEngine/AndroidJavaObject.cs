// Stand-in for the Unity engine's AndroidJavaObject (not the engine's code): there is no Java side; every call
// that would reach it is recorded in Calls ("ClassName.method(arg1, arg2)"). A call returning a Java object gives a
// new stand-in object named after the call; one returning a string gives null, any other type its default.
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		// Host- and test-visible (not Unity's API): every call, static field read and construction, in order.
		public static readonly List<string> Calls = new List<string>();

		internal readonly string className;

		internal AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			return Result<ReturnType>(Record(methodName, args));
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			string call = className + "." + fieldName;
			Calls.Add(call);
			return Result<FieldType>(call);
		}

		public override string ToString() { return className; }

		private string Record(string methodName, object[] args) {
			string call = className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")";
			Calls.Add(call);
			return call;
		}

		private static T Result<T>(string call) {
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default(T);
		}
	}
}
