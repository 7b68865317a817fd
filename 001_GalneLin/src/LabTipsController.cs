/*
 * Shows a localised tip for the selected store tab once the first-time user flow is complete or
 * force-completed, and hides the icon and label otherwise. The tips system is fetched lazily from
 * GameManager on first use. When the lab was entered from the pre-fight screen, a fight-specific
 * tip replaces the generic one. That tip names a zombie class, a character, or the knuckles-only
 * rule.
 */
using UnityEngine;
using GalneLin;

public class LabTipsController : MonoBehaviour
{
    [SerializeField]
    private GameObject m_classIcon;
    [SerializeField]
    private UILabel m_label;

    private TipsSystem m_tipsSystem;

	public LabManagerController m_labController;
    
	// Use this for initialization
	void Start ()
    {
	    
	}
    
    public void ChangeTip(eStoreTab a_tabSelected)
    {
        GameManager t_gameMgr = GameManager.Instance;
        if (t_gameMgr.MyFtueManager.CurrentStage == eFtuePhases.FTUE_COMPLET || t_gameMgr.MyFtueManager.CurrentStage == eFtuePhases.FTUE_FORCE_COMPLETE)
        {
            m_classIcon.SetActive(true);
            m_label.gameObject.SetActive(true);
            SetTip(a_tabSelected);
        }
        else
        {
            m_classIcon.SetActive(false);
            m_label.gameObject.SetActive(false);
        }
    }

    private string GetTipId(eStoreTab a_tabSelected)
    {
        switch (a_tabSelected)
        {
            case eStoreTab.Zombies:
            	return m_tipsSystem.GetTip(eTipType.TIPS_STORE_ZOMBIE);

            case eStoreTab.Armors:
            	return m_tipsSystem.GetTip(eTipType.TIPS_STORE_ARMOR);

            case eStoreTab.Weapons:
			    return m_tipsSystem.GetTip(eTipType.TIPS_STORE_WEAPON);

            // Any tab other than zombies, armors or weapons, including New, gets the armor tip.
            default:
                return m_tipsSystem.GetTip(eTipType.TIPS_STORE_ARMOR);
        }
    }

    private void SetTip(eStoreTab a_tabSelected)
    {
        GameManager t_gameMgr = GameManager.Instance;
        if (m_tipsSystem == null)
        {
            m_tipsSystem = t_gameMgr.Tips;
        }
        string tipKey = GetTipId(a_tabSelected);
        m_label.text = I2.Loc.ScriptLocalization.Get(tipKey);

	    if(m_labController.ParentStateMachine.PreviousState == (uint)eMenuStates.PRE_FIGHT)
	    {
	        if (a_tabSelected == eStoreTab.Zombies)
	        {
	            // A requested class takes priority over a specific zombie key; MAX means no class
	            // was requested.
	            if (t_gameMgr.MenuConfigObj.ZombieTypeToBeSelectedInStore != eZombieType.MAX)
	            {
	                // The class name key is found by the zombie type's integer value in
	                // ZOMBIE_CLASS_KEY and inserted into the localised format string.
	                m_label.text = string.Format(I2.Loc.ScriptLocalization.Get("KEY_CLASS_FIGHT_TIP"),
	                    I2.Loc.ScriptLocalization.Get(StringIdentifier.ZOMBIE_CLASS_KEY[(int) t_gameMgr.MenuConfigObj.ZombieTypeToBeSelectedInStore]));
	            }
	            else if (t_gameMgr.MenuConfigObj.ZombieKeyToBeHightlightdInStore != "NULL")
	            {
	                // If the looked-up config holds no zombie, the generic tip set above stays.
	                Zombie tempZombie = m_labController.LabManager.GetZombieConfig(t_gameMgr.MenuConfigObj.ZombieKeyToBeHightlightdInStore).MyZombie;
	                if (tempZombie != null)
	                {
	                    m_label.text = string.Format(I2.Loc.ScriptLocalization.Get("KEY_CHAR_SPECIFIC_TIP"),
	                        I2.Loc.ScriptLocalization.Get(tempZombie.Name));
	                }
	            }
	        }
	        else if (a_tabSelected == eStoreTab.Weapons && t_gameMgr.CurrentFightMode.KnucklesOnly == eFightEquipmentPermission.YES)
	        {
	            // Overwrites the weapon tip when the current fight permits only knuckles.
	            m_label.text = string.Format(I2.Loc.ScriptLocalization.Get("KEY_KNUCKLES_ONLY_TIP"));
	        }
	    } 
    }
}
