/// <summary>
/// Ten states numbered 0 to 9; NONE is zero, the default value.
/// </summary>
public enum StoreStae
{
	NONE,
	PROCESSING,
	CHECK_CONNECTION,
	ISBILLING,
	PURCHASED,
	VERIFICATION_FAILED,
	CANCELLED,
	SUSSESSED,
	FAILED,
	REFUND
}
