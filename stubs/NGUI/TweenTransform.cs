// Stand-in for the NGUI UI package: TweenTransform, which moves its object from the place, rotation
// and scale of the transform `from` to those of `to`; without a `from`, from where it first was.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    private bool m_haveStart;
    private Vector3 m_startPosition;
    private Quaternion m_startRotation;
    private Vector3 m_startScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        if (from == null && !m_haveStart)
        {
            m_haveStart = true;
            m_startPosition = transform.position;
            m_startRotation = transform.rotation;
            m_startScale = transform.localScale;
        }
        Vector3 position = from != null ? from.position : m_startPosition;
        Quaternion rotation = from != null ? from.rotation : m_startRotation;
        Vector3 scale = from != null ? from.localScale : m_startScale;
        transform.position = position * (1f - factor) + to.position * factor;
        transform.rotation = Quaternion.Slerp(rotation, to.rotation, factor);
        transform.localScale = scale * (1f - factor) + to.localScale * factor;
    }
}
