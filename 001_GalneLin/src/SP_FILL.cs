/// <summary>
/// Which special-move gauge of the HUD has just filled; None when none has.
/// </summary>
public enum SP_FILL
{
	None,
	SP1,
	SP2,
	SP3
}
