/// <summary>
/// Five states, 0 to 4; MAX is 5, the count of the entries before it.
/// </summary>
public enum eSettingStates
{
	SETTINGS,
	HELP,
	LANGUAGE,
	ABOUT,
	DEV_SUPPORT,
	MAX
}
