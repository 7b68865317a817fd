/// <summary>
/// Saved-data keys shared between screens.
/// </summary>
public static class DataConstants
{
	/// <summary>
	/// True while the in-fight move hints (gesture feedback) are switched off in the pause screen.
	/// </summary>
	public const string KEY_MOVE_FEEDBACK_FLAG = "KEY_MOVE_FEEDBACK_FLAG";
}
