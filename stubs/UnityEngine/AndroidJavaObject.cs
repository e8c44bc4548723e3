// Stand-in for the Unity engine's AndroidJavaObject (not the engine's code): there is no Java side; every call
// that would reach it is recorded in Calls ("ClassName.method(arg1, arg2)") and printed as one line. A call
// returning a Java object gives a new stand-in object named after the call; one returning a string gives null
// (but the push service's getRegId gives a stand-in registration id, as on a device registered for push), any
// other type its default.
using System;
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
			string call = Record(methodName, args);
			if (typeof(ReturnType) == typeof(string) && className.EndsWith(".GCMIntentService") && methodName == "getRegId") {
				return (ReturnType)(object)"standin-push-registration-id";
			}
			return Result<ReturnType>(call);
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
			Console.WriteLine("AndroidJavaObject: " + call);
			return call;
		}

		private static T Result<T>(string call) {
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(call) : default(T);
		}
	}
}
