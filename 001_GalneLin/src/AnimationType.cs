using UnityEngine;

/// <summary>
/// Base of a list row that slides into its slot with a tween: it holds the row's tween (which a
/// list animation collects) and puts that tween's path at the height of the row's slot.
/// </summary>
public class AnimationType : MonoBehaviour
{
    #region PROPERTIES
    public UITweener m_Tweener;
    /// <summary>
    /// Local y distance from one slot to the next; slot 0 is at y 0.
    /// </summary>
    [SerializeField]
    private float m_slotHeight = -125f;
    #endregion

    #region UNITY_METHODS
    /// <summary>
    /// Takes the tween on this object when none is assigned.
    /// </summary>
    public virtual void Awake()
    {
        if (m_Tweener == null)
        {
            m_Tweener = GetComponent<UITweener>();
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// A position tween slides the row in at the height of slot a_index: both ends of its path
    /// get that y (x and z stay as set). Other tweens are left as they are.
    /// </summary>
    public void SetTweenPosition(int a_index)
    {
        TweenPosition tween = m_Tweener as TweenPosition;
        if (tween == null)
        {
            return;
        }
        float y = a_index * m_slotHeight;
        tween.from = new Vector3(tween.from.x, y, tween.from.z);
        tween.to = new Vector3(tween.to.x, y, tween.to.z);
    }
    #endregion
}
