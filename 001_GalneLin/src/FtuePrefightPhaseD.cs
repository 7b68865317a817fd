/*
 * Shows the armor and weapon icon prompts on the prefight screen when the game manager's flags ask
 * for them, and hides and stops both when the phase is left.
 */
using UnityEngine;

public class FtuePrefightPhaseD : FtuePhaseBase 
{
	[SerializeField]
	private CallToAction m_ctaArmorIcon;
	
	//CTA for armor/weapon icon
	[SerializeField]
	private CallToAction m_ctaWeaponIcon;
	
	/// <summary>
	/// DELAL WITH EXTERNAL CONDITION
	/// </summary>
	public override void SetThisPhase()
	{
		base.SetThisPhase();
		
		if(GalneLin.GameManager.Instance.ISZombieArmorFTUE)
		{
			m_ctaArmorIcon.gameObject.SetActive(true);
			m_ctaArmorIcon.StartCallToAction = true;
		}
		if(GalneLin.GameManager.Instance.ISZombieWeaponFTUE)
		{
			m_ctaWeaponIcon.gameObject.SetActive(true);
			m_ctaWeaponIcon.StartCallToAction = true;
		} 
	}
    
    public override void RegisterDel (MyDelegates.DelegateVoid a_onEnd)
	{
		m_onEnd = a_onEnd;
	}
	
	public override void OnLeave()
	{
		// The base OnLeave runs first; both prompts are then turned off whether or not
		// SetThisPhase showed them.
		base.OnLeave();
		m_ctaArmorIcon.gameObject.SetActive(false);
		m_ctaArmorIcon.StartCallToAction = false;
		m_ctaWeaponIcon.gameObject.SetActive(false);
		m_ctaWeaponIcon.StartCallToAction = false;
	}
}
