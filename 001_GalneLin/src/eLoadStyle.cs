/// <summary>
/// Four load styles, 0 to 3; MAX equals 4, their count.
/// </summary>
public enum eLoadStyle
{
	LOAD_DIRECT,
	LOAD_ASYNC,
	LOAD_ADDITIVE,
	LOAD_ASYNC_ADDITIVE,
	MAX
}
