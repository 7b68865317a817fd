using UnityEngine;

/// <summary>
/// A floating damage number of the fight: its label, the tween that carries it sideways and the
/// play tween that runs its tweens.
/// </summary>
public class UIDamageText : MonoBehaviour
{
    public UILabel Label;
    public UIPlayTween PlayTween;
    public TweenPosition TweenPos;
}
