/// <summary>
/// None sits at 5, not 0, so the default value is TweenScale.
/// </summary>
public enum eAnimationType
{
	TweenScale,
	TweenPosition,
	TweenAlpha,
	TweenColor,
	TweenRotate,
	None,
	TweenTransform
}
