/*
 * The second weapon tutorial step runs on the Weapons tab. Its behaviour depends on m_isMessage,
 * which the manager writes before calling OnReset. When m_isMessage is true, it shows an NPC
 * message naming the selected zombie and turns the call-to-action on. When it is false, the phase
 * ends at once. Update polls the message animation and asks the manager for a one-time currency
 * grant. The HUD buttons are hidden shortly after enable, and the call-to-action is hidden on
 * disable.
 */
using UnityEngine;

public class WeaponFtuePhase2 : FtuePhaseBase
{
    #region Variable Defination
    [SerializeField]
    private ZombieWeaponFtueManager m_Manager = null;

    [SerializeField]
    private LabEquipmentStatsScreenController m_StateControl = null;

    [SerializeField]
    private MenuFTUEManager m_menuFtueMag = null;

    [SerializeField]
    private FTUEMessage m_npcMessage = null;

    [SerializeField]
    private CallToAction m_callToAction = null;

    /// <summary>
    /// Set by the manager's OnCheckNonPurchaseEvent: false for an Equiped item state, true for any
    /// other state.
    /// </summary>
    public bool m_isMessage = true;
    #endregion variable define
    protected override void Start()
    {
        m_Manager.OnNextCalltoAction(false);
        m_Manager.OnBackCalltoAction(false);
        base.Start();
    }

    protected override void Update()
    {
        // Checked every frame; AddCurrency sets SetGetZombieWeaponCurrency to true, so the grant
        // happens once the animation at index 1 has finished and then stops.
        if (m_npcMessage.GetAnimation.ISAnimationFinish(1) && !GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieWeaponCurrency)
        {
            m_Manager.AddCurrency();
        }
        base.Update();
    }

    protected override void OnEnable()
    {
        // Invoke calls OnHud by its string name after 0.2 s.
        Invoke("OnHud", 0.2f);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        CallToActionIsEnabled(false);
        base.OnDisable();
    }

    protected override void OnDestroy()
    {

    }

    protected override void EndPhase()
    {
        base.EndPhase();
    }

    /// <summary>Registers the end delegate.</summary>
    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
    {
        m_onEnd = a_onEnd;
    }

    /// <summary>Called on reset.</summary>
    public void OnReset()
    {
        // Does nothing unless the lab is on the Weapons tab.
        if (m_menuFtueMag.GetLabManager.LabManager.SelectedTab == eStoreTab.Weapons)
        {
            if (m_isMessage)
            {
                m_npcMessage.SetCharacter = "npc_lucrezia_small";
                string a_string = I2.Loc.ScriptLocalization.Get("WFTUE_02");
                // The localized template receives the localized zombie name as its format argument
                // 0.
                a_string = string.Format(a_string, I2.Loc.ScriptLocalization.Get(m_Manager.GetZombieName));
                m_npcMessage.SetMessage = a_string;
                m_npcMessage.ShowMessage();
                CallToActionIsEnabled(true);
            }
            else
            {
                // An equipped item skips the message, and the phase ends straight away.
                NonPurchaseClick();
                CallToActionIsEnabled(false);
            }
        }
    }

    private void NonPurchaseClick()
    {
        Debug.Log("Weapon.NonPurchaseClick");
        // Clears the NPC message so no text from this phase remains when it ends.
        m_npcMessage.OnReset();
        CallToActionIsEnabled(false);
        EndPhase();
    }

    /// <summary>
    /// OnHuds the button.
    /// </summary>
    private void OnHud()
    {
        m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false, false);
    }

    /// <summary>
    /// Callses to action item was seject  or not .
    /// </summary>
    private void CallToActionIsEnabled(bool _flag)
    {
        // A missing call-to-action is tolerated; otherwise its active state and StartCallToAction
        // are kept equal.
        if (m_callToAction != null)
        {
            m_callToAction.gameObject.SetActive(_flag);
            m_callToAction.StartCallToAction = _flag;
        }
    }
}
