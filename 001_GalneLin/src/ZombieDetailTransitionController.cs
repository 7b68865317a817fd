/*
 * Splits the zombie detail entry animation into a reset step and a play step, so the screen is set
 * up and shown between the two.
 */
using UnityEngine;

public class ZombieDetailTransitionController : MonoBehaviour
{
    [SerializeField]
    private AnimationsCustom m_animController;
    [SerializeField]
    private LabZombieStatsController m_statsController;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialiseTransition()
    {
        m_animController.Reset();
    }

    public void PlayTransitionAnimation()
    {
        m_animController.SetAnimationVisibility();
        m_animController.PlayAnimation();
    }
}
