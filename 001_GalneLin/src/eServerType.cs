/// <summary>
/// Two servers, 0 and 1; the lowercase max at 2 equals their count.
/// </summary>
public enum eServerType
{
	India_Server,
	CDN_Server,
	max
}
