/// <summary>
/// Four callbacks marking the start and end of enter and leave animations.
/// </summary>
public interface MenuAnimInterface
{
	void OnEnterAnimationStart();

	void OnEnterAnimationEnd();

	void OnLeaveAnimationStart();

	void OnLeaveAnimationEnd();
}
