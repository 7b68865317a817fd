/*
 * UI state for the result screen. Init hides its controller, and each Enter asks the
 * NewResultScreenController to build the screen.
 */
using UnityEngine;
using GalneLin;

public class ResultState : UIStateBase
{
    /// <summary>
    /// True only from Init until the first Enter, so only that first entry plays the result
    /// animation.
    /// </summary>
    private bool m_isToPlayResultAnim = true;


    public ResultState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {

    }

    public override void Init()
    {
        m_stateController.SetActive(false);
        m_isToPlayResultAnim = true;
    }

    public override void Enter()
    {
        base.Enter();


        

        ((NewResultScreenController)m_stateController).SetResultScreen(m_isToPlayResultAnim);

        m_isToPlayResultAnim = false;
    }

	public override void Leave()
	{
		base.Leave();
	}
}
