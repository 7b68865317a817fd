/// <summary>
/// None is -1, so the zero default is Bronze, and Max is 3.
/// </summary>
public enum eSpinningWheel
{
	None = -1,
	Bronze,
	Silver,
	Gold,
	Max
}
