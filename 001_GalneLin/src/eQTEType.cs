/// <summary>
/// Six QTE kinds numbered 0 to 5, with SP1QTE as the default.
/// </summary>
public enum eQTEType
{
	SP1QTE,
	SP2QTE,
	SP3QTE,
	RIP,
	PROJECTILE,
	QTEDOUBLETAP
}
