// Stand-in for the Unity engine's MonoBehaviour (not the engine's code): a script. The engine's messages (Awake,
// OnEnable, Start, Update, ...) are its methods of those names, found by reflection as the engine does (any
// access level, the most derived class first); coroutines are stepped by EngineHost each frame. An exception
// in a message or a coroutine is printed and the engine goes on; a coroutine that threw ends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		private static readonly string[] messageNames = {
			"Awake", "OnEnable", "OnDisable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDestroy",
			"OnApplicationPause", "OnApplicationQuit", "OnTriggerEnter", "OnTriggerExit"
		};

		// The messages the engine sends, as indexes into messageHandlers.
		internal static class EngineMessage {
			internal const int Awake = 0, OnEnable = 1, OnDisable = 2, Start = 3, Update = 4, LateUpdate = 5,
				FixedUpdate = 6, OnDestroy = 7, OnApplicationPause = 8, OnApplicationQuit = 9, OnTriggerEnter = 10,
				OnTriggerExit = 11;
		}

		private static readonly Dictionary<Type, MethodInfo[]> handlersByType = new Dictionary<Type, MethodInfo[]>();
		private static readonly Dictionary<(Type, string), MethodInfo[]> methodsByName = new Dictionary<(Type, string), MethodInfo[]>();

		internal readonly MethodInfo[] messageHandlers;
		internal bool awakeSent;       // Awake has been sent
		internal bool onEnableSent;    // OnEnable has been sent, and OnDisable not since
		internal bool startSent;       // Start has been sent
		internal int runningRoutines;  // coroutines of this script that have not ended

		public MonoBehaviour() {
			messageHandlers = HandlersOf(GetType());
		}

		public object StartCoroutine(IEnumerator routine) {
			if (routine == null || !CanStartCoroutine()) {
				return null;
			}
			return RunRoutine(routine, null);
		}

		public object StartCoroutine(string methodName) {
			if (!CanStartCoroutine()) {
				return null;
			}
			foreach (MethodInfo m in MethodsNamed(GetType(), methodName)) {
				if (m.GetParameters().Length == 0 && typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
					IEnumerator routine;
					try {
						routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					} catch (Exception e) {
						EngineHost.Report(e);
						return null;
					}
					return routine == null ? null : RunRoutine(routine, methodName);
				}
			}
			Console.Error.WriteLine("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		// Stops the coroutines of this script that were started by that method name.
		public void StopCoroutine(string methodName) {
			StopRoutines(methodName);
		}

		public void StopAllCoroutines() {
			StopRoutines(null);
		}

		private bool CanStartCoroutine() {
			if (isDestroyed || attachedTo.isAsset || !attachedTo.activeInHierarchy) {
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return false;
			}
			return true;
		}

		internal RunningRoutine RunRoutine(IEnumerator body, string methodName) {
			var routine = new RunningRoutine(this, body, methodName);
			EngineHost.routines.Add(routine);
			runningRoutines++;
			routine.Resume();
			return routine;
		}

		internal void StopRoutines(string methodName) {
			if (runningRoutines == 0) {
				return;
			}
			foreach (RunningRoutine r in EngineHost.routines) {
				if (!r.done && ReferenceEquals(r.owner, this) && (methodName == null || r.methodName == methodName)) {
					r.Stop();
				}
			}
		}

		// Brings the engine's view of this script in line with its state: Awake when its object is first
		// active (live, not held back by a level load, not an asset), then OnEnable/OnDisable as being enabled
		// and active changes; coroutines end when the object is inactive.
		internal void ReconcileMessages() {
			if (isDestroyed || !attachedTo.IsLive) {
				return;
			}
			bool active = attachedTo.activeInHierarchy;
			if (active && !awakeSent) {
				awakeSent = true;
				EngineHost.pendingStarts.Add(this);
				SendEngineMessage(EngineMessage.Awake, null);
				if (isDestroyed) {
					return;
				}
				active = attachedTo.activeInHierarchy;
			}
			bool on = active && enabledFlag;
			if (on && !onEnableSent) {
				onEnableSent = true;
				SendEngineMessage(EngineMessage.OnEnable, null);
			} else if (!on && onEnableSent) {
				onEnableSent = false;
				SendEngineMessage(EngineMessage.OnDisable, null);
			}
			if (!active) {
				StopRoutines(null);
			}
		}

		// Sends one of the engine's messages, with its argument if the method takes one.
		internal void SendEngineMessage(int message, object arg) {
			MethodInfo m = messageHandlers[message];
			if (!(m is null)) {
				CallHandler(m, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
		}

		private void CallHandler(MethodInfo m, object[] args) {
			try {
				object result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator routine && !isDestroyed && attachedTo.activeInHierarchy) {
					RunRoutine(routine, null);
				}
			} catch (Exception e) {
				EngineHost.Report(e);
			}
		}

		// SendMessage: a method of that name with no parameter, or one taking the value (null or the default when
		// none is given). False when this script has no method of that name.
		internal bool ReceiveSendMessage(string methodName, object value, bool hasValue) {
			MethodInfo none = null, anyOne = null, fitting = null;
			foreach (MethodInfo m in MethodsNamed(GetType(), methodName)) {
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0) {
					none = m;
				} else if (p.Length == 1) {
					anyOne = anyOne ?? m;
					if (hasValue && fitting is null && Fits(p[0].ParameterType, value)) {
						fitting = m;
					}
				}
			}
			if (none is null && anyOne is null) {
				return false;
			}
			if (!(fitting is null)) {
				CallHandler(fitting, new[] { value });
			} else if (!(none is null)) {
				CallHandler(none, null);
			} else if (hasValue) {
				EngineHost.Report(new ArgumentException("SendMessage " + methodName + ": the value does not fit its parameter."));
			} else {
				Type t = anyOne.GetParameters()[0].ParameterType;
				CallHandler(anyOne, new[] { t.IsValueType ? Activator.CreateInstance(t) : null });
			}
			return true;
		}

		private static bool Fits(Type t, object value) {
			return value == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(value);
		}

		private static MethodInfo[] HandlersOf(Type t) {
			if (!handlersByType.TryGetValue(t, out MethodInfo[] table)) {
				table = new MethodInfo[messageNames.Length];
				for (int i = 0; i < messageNames.Length; i++) {
					foreach (MethodInfo m in MethodsNamed(t, messageNames[i])) {
						int count = m.GetParameters().Length;
						// OnApplicationPause and OnTrigger* take their argument; the others none.
						bool takesArg = i == EngineMessage.OnApplicationPause || i == EngineMessage.OnTriggerEnter || i == EngineMessage.OnTriggerExit;
						if (count == (takesArg ? 1 : 0) || (table[i] is null && count <= 1)) {
							table[i] = m;
						}
					}
				}
				handlersByType[t] = table;
			}
			return table;
		}

		// The instance methods of that name declared by the most derived class that declares any (a derived
		// class's method hides its base classes' ones of the same name).
		private static MethodInfo[] MethodsNamed(Type t, string methodName) {
			var key = (t, methodName);
			if (!methodsByName.TryGetValue(key, out MethodInfo[] found)) {
				found = new MethodInfo[0];
				for (Type k = t; k != typeof(MonoBehaviour) && k != null; k = k.BaseType) {
					var list = new List<MethodInfo>();
					foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == methodName && !m.IsGenericMethodDefinition) {
							list.Add(m);
						}
					}
					if (list.Count > 0) {
						found = list.ToArray();
						break;
					}
				}
				methodsByName[key] = found;
			}
			return found;
		}

		// One running coroutine: the iterator and what it waits for.
		internal sealed class RunningRoutine {
			private const int NextFrame = 0, Seconds = 1, EndOfFrame = 2, Other = 3, Operation = 4, Download = 5;

			internal readonly MonoBehaviour owner;
			internal readonly string methodName;
			internal bool done;
			private readonly IEnumerator body;
			private RunningRoutine child;   // a nested routine started from a yielded IEnumerator
			private int waitKind;
			private int waitFrame;   // the first frame it may go on in
			private double waitUntil;
			private object waitFor;

			internal RunningRoutine(MonoBehaviour owner, IEnumerator body, string methodName) {
				this.owner = owner;
				this.body = body;
				this.methodName = methodName;
			}

			// Whether it goes on in this phase of the frame (the end-of-frame phase or the one after Update).
			internal bool Ready(bool endOfFrame) {
				if (endOfFrame != (waitKind == EndOfFrame)) {
					return false;
				}
				switch (waitKind) {
					case Seconds:
						return Time.frameCount >= waitFrame && Time.exactTime >= waitUntil - 1e-6;
					case Other:
						return ((RunningRoutine)waitFor).done;
					case Operation:
						return ((AsyncOperation)waitFor).isDone;
					case Download:
						return ((WWW)waitFor).isDone;
					default:
						return Time.frameCount >= waitFrame;
				}
			}

			// Runs the routine up to its next yield and takes what it waits for.
			internal void Resume() {
				bool more;
				try {
					more = body.MoveNext();
				} catch (Exception e) {
					EngineHost.Report(e);
					more = false;
				}
				if (done) {
					return; // stopped while it ran
				}
				if (!more) {
					End();
					return;
				}
				object y = body.Current;
				waitKind = NextFrame;
				waitFrame = Time.frameCount + (EngineHost.inFrame ? 1 : 0); // the host's calls come between frames
				waitFor = null;
				if (y is WaitForSeconds w) {
					waitKind = Seconds;
					waitUntil = Time.exactTime + w.seconds;
				} else if (y is WaitForEndOfFrame) {
					waitKind = EndOfFrame;
					waitFrame = Time.frameCount + (EngineHost.inEndOfFrame ? 1 : 0);
				} else if (y is RunningRoutine r) {
					waitKind = Other;
					waitFor = r;
				} else if (y is AsyncOperation op) {
					waitKind = Operation;
					waitFor = op;
				} else if (y is WWW www) {
					waitKind = Download;
					waitFor = www;
				} else if (y is IEnumerator nested) {
					child = owner.RunRoutine(nested, null);
					waitKind = Other;
					waitFor = child;
				}
			}

			internal void Stop() {
				End();
				if (!(child is null)) {
					child.Stop();
				}
			}

			private void End() {
				if (!done) {
					done = true;
					owner.runningRoutines--;
				}
			}
		}
	}
}
