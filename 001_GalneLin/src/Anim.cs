using System;
using UnityEngine;

/// <summary>
/// One entry of an AnimationsCustom sequence: the object it animates, the kind of tween on that
/// object it plays, when it starts, and an event fired as it starts.
/// </summary>
[Serializable]
public class Anim
{
    #region PROPERTIES
    public GameObject AnimGO;
    /// <summary>
    /// Seconds after the sequence starts.
    /// </summary>
    public float AnimStartTime;
    /// <summary>
    /// Which tween component of AnimGO plays; None plays no tween (only the event fires).
    /// </summary>
    public eAnimationType AnimType = eAnimationType.None;
    public EventDelegate EventToFire;
    /// <summary>
    /// The sequence this entry belongs to.
    /// </summary>
    public AnimationsCustom Parent;

    /// <summary>
    /// The tween of type AnimType on AnimGO; null for None or when there is none.
    /// </summary>
    public UITweener Tweener
    {
        get
        {
            if (AnimGO == null)
            {
                return null;
            }
            switch (AnimType)
            {
                case eAnimationType.TweenScale:
                    return AnimGO.GetComponent<TweenScale>();
                case eAnimationType.TweenPosition:
                    return AnimGO.GetComponent<TweenPosition>();
                case eAnimationType.TweenAlpha:
                    return AnimGO.GetComponent<TweenAlpha>();
                case eAnimationType.TweenColor:
                    return AnimGO.GetComponent<TweenColor>();
                case eAnimationType.TweenRotate:
                    return AnimGO.GetComponent<TweenRotation>();
                case eAnimationType.TweenTransform:
                    return AnimGO.GetComponent<TweenTransform>();
                default:
                    return null;
            }
        }
    }
    #endregion
}
