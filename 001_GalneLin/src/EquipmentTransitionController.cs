/*
 * Restarts the equipment detail screen's entry animation and records the stats screen controller
 * the animation was started for.
 */
using UnityEngine;

public class EquipmentTransitionController : MonoBehaviour
{
    [SerializeField] private AnimationsCustom m_animController;
    [SerializeField] private LabEquipmentStatsScreenController m_statsController;

    public void InitialiseTransition(LabEquipmentStatsScreenController a_statsController)
    {
        m_statsController = a_statsController;
        // Falls back to an AnimationsCustom on the same GameObject when none was assigned in the
        // inspector.
        if (m_animController == null)
        {
            m_animController = GetComponent<AnimationsCustom>();
        }
        m_animController.Reset();
        m_animController.SetAnimationVisibility();
        m_animController.PlayAnimation();
    }

}
