/*
 * UI state for the social panel that, beyond UIStateBase, only hides its state controller on Init;
 * its finalizer does nothing.
 */
using UnityEngine;
using GalneLin;

public class SocialState : UIStateBase 
{
    public SocialState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData)
        : base(a_stateNumber, a_stateName, a_sharedStateData)
    {

    }
	
	~SocialState() 
    {
        
	}

    public override void Init()
    {
        m_stateController.SetActive(false);
    }
}
