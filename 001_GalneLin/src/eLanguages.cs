/// <summary>
/// Nine languages, 0 to 8, with English first as the default; MAX is 9.
/// </summary>
public enum eLanguages
{
	English,
	French,
	Italian,
	German,
	Korean,
	Chinese,
	Japanese,
	Russian,
	Spanish,
	MAX
}
