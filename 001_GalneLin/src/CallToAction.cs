using UnityEngine;

/// <summary>
/// The tutorial pointer that draws the player to a button: started, it moves onto its parent
/// object (when one is given) and plays its tween animation; stopped, the animation goes back to
/// its start.
/// </summary>
public class CallToAction : MonoBehaviour
{
    #region PROPERTIES
    /// <summary>
    /// The object pointed at.
    /// </summary>
    public GameObject m_Parent;
    public TweenAnimation m_tweener = new TweenAnimation();

    private bool m_isStartCallToAction;

    public bool StartCallToAction
    {
        get { return m_isStartCallToAction; }
        set
        {
            m_isStartCallToAction = value;
            if (value)
            {
                if (m_Parent != null)
                {
                    transform.position = m_Parent.transform.position;
                }
                m_tweener.Reset(true);
                m_tweener.PlayAnimation(true);
            }
            else
            {
                OnReset();
            }
        }
    }
    #endregion

    #region PUBLIC_METHODS
    /// <summary>
    /// Stops the pointer's animation and puts it back at its start.
    /// </summary>
    public void OnReset()
    {
        m_tweener.Reset(true);
    }
    #endregion
}
