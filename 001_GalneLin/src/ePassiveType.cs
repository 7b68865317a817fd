/// <summary>
/// Six passives take 0 to 5; NONE is fixed at 999, outside them.
/// </summary>
public enum ePassiveType
{
	VENOM,
	RAGE,
	SPVENOM,
	SPEVADER,
	HEALTHDEGRADER,
	BRUTETAMER,
	NONE = 999
}
