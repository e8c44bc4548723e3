using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Finite state machine keyed by the runtime type of each state. No state is active until the
/// first ChangeState.
/// </summary>
public class FSM {
	
	private Dictionary<Type, IState> states = new Dictionary<Type, IState>();
	
	private IState currentState;
	
	public IState CurrentState {
		get { return currentState; }
	}
	
	/// <summary>
	/// A second state of the same type replaces the first.
	/// </summary>
	public void AddState(IState state) {
		states[state.GetType()] = state;
	}
	
	/// <summary>
	/// OnExit runs on the old state, then OnEnter on the new one, which is already current by then so
	/// it may change state again. A type that was never added is ignored and the current state stays.
	/// </summary>
	public void ChangeState(Type stateType) {
		IState nextState;
		if (stateType == null || !states.TryGetValue(stateType, out nextState)) {
			Debug.LogWarning("FSM: no state of type " + stateType + " was added; the change is ignored.");
			return;
		}
		
		if (currentState != null) {
			currentState.OnExit();
		}
		currentState = nextState;
		currentState.OnEnter();
	}
	
	public void Update() {
		if (currentState != null) {
			currentState.Update();
		}
	}
	
	public void FixedUpdate() {
		if (currentState != null) {
			currentState.FixedUpdate();
		}
	}
	
	/// <summary>
	/// Lets every added state release what it holds, active or not.
	/// </summary>
	public void Destroy() {
		foreach (IState state in states.Values) {
			state.Destroy();
		}
	}
}
