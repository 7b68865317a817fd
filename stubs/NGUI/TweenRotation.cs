// Stand-in for the NGUI UI package: TweenRotation, which turns its object (local rotation) from the
// Euler angles `from` to `to`.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
    }
}
