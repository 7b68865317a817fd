/// <summary>
/// Successful is value 0, so an unset result reads as Successful.
/// </summary>
public enum TransactionResult
{
	Successful,
	Failed,
	Cancelled
}
