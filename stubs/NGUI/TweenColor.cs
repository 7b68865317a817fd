// Stand-in for the NGUI UI package: TweenColor, which changes the colour of its object's widget from
// `from` to `to`.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, factor);
    }
}
