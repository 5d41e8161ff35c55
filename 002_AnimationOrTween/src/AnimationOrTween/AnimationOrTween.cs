/*
 * Declares three small enums whose signed values encode a play direction and the conditions for
 * enabling or disabling.
 */
namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
	public enum EnableCondition { DoNothing = 0, EnableThenPlay, }
}
