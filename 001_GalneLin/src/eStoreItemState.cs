/// <summary>
/// OwnedCompatible is 0 and so the default; Max at 6 counts the six states.
/// </summary>
public enum eStoreItemState
{
	OwnedCompatible,
	NonPurchased,
	Locked,
	OwnedNonCompatible,
	Equiped,
	Offer,
	Max
}
