// Stand-in for the Unity engine's AndroidJavaObject (not the engine's code): there is no Java side; every call
// that would reach it is printed as one line ("ClassName.method(arg1, arg2)"). A call
// returning a Java object gives a new stand-in object named after the call; one returning a string gives null
// (but the push service's getRegId gives a stand-in registration id, as on a device registered for push), any
// other type its default.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		internal readonly string className;

		internal AndroidJavaObject(string className) {
			this.className = className;
		}

		public void Call(string methodName, params object[] args) { Record(methodName, args); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			string call = Record(methodName, args);
			if (typeof(ReturnType) == typeof(string) && className.EndsWith(".GCMIntentService") && methodName == "getRegId") {
				return (ReturnType)(object)"standin-push-registration-id";
			}
			return Result<ReturnType>(call);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			return Result<FieldType>(className + "." + fieldName);
		}

		public override string ToString() { return className; }

		private string Record(string methodName, object[] args) {
			string call = className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")";
			Console.WriteLine("AndroidJavaObject: " + call);
			return call;
		}

		private static T Result<T>(string call) {
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default(T);
		}
	}
}
