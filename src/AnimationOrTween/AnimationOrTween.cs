/*
 * Playback direction and enable/disable conditions, where reverse is -1 and forward is 1.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward,
	}
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward,
	}
}
