/// <summary>
/// Contract for a state with per-frame, fixed-step, enter, exit and teardown hooks.
/// </summary>
public interface IState
{
	void Update();
	void FixedUpdate();
	void OnEnter();
	void OnExit();
	void Destroy();
}
