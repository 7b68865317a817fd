/*
 * Resets, shows and replays the bio screen's entry animation in a single call.
 */
using UnityEngine;

public class ZombieBioTransitionController : MonoBehaviour
{
    [SerializeField]
    private AnimationsCustom m_animController;

    public void InitialiseTransition()
    {
        m_animController.Reset();
        m_animController.SetAnimationVisibility();
        m_animController.PlayAnimation();
    }

}
