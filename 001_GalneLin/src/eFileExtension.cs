/// <summary>
/// Member names match the extension text through ToString; MAX at 3 ends the list.
/// </summary>
public enum eFileExtension
{
	txt,
	csv,
	xml,
	MAX
}
