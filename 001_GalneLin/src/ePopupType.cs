/// <summary>
/// BYGAME is 0 and so the default; BYUSER is 1.
/// </summary>
public enum ePopupType
{
	BYGAME,
	BYUSER
}
