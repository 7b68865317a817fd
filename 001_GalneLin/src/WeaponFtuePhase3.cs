/*
 * The closing weapon tutorial step runs a short time after Start. It shows a final NPC message and
 * at that moment marks the weapon tutorial finished in GameManager and the FTUE pref data, setting
 * the stage to pending. Update waits for the message animation to finish and then plays two
 * further animation entries once. Clicking OK restores the HUD navigation, unlocks the cards and
 * re-enables their colliders, and resets the zombie store tutorial state. It then marks the stage
 * complete and ends the phase, which shows the zombie icon again.
 */
using UnityEngine;

public class WeaponFtuePhase3 : FtuePhaseBase
{
    [SerializeField]
    private ZombieWeaponFtueManager m_Manager = null;

    [SerializeField]
    private MenuFTUEManager m_menuFtueMag = null;

    [SerializeField]
    private LabEquipmentDamageUpgradeController m_DamageControl = null;

    [SerializeField]
    private LabEquipmentBattleUseUpgradeController m_DurabiltyControl = null;

    [SerializeField]
    private FTUEMessage m_npcMessage = null;

    [SerializeField]
    private GameObject m_okButton = null;

    [SerializeField]
    private CallToAction[] m_indecator = null;

    #region Variable Defination
    private int m_messageCount;
    /// <summary>
    /// Stays false until the message animation at index 1 finishes; once set it is never cleared,
    /// so the follow-up animations play only once.
    /// </summary>
    private bool m_isOkButtonEnable;
    private bool m_isTouch = true;
    #endregion variable define

    protected override void Start()
    {
        // OnOkClick removes this handler first, so later clicks on the button do nothing.
        UIEventListener.Get(m_okButton).onClick += OnOkClick;
        m_npcMessage.OnReset();
        // Invoke calls ShowMessage by its string name after 0.1 s.
        Invoke("ShowMessage", 0.1f);
        base.Start();
    }

    protected override void Update()
    {
        if (m_isOkButtonEnable == false)
        {
            if (m_npcMessage.GetAnimation.ISAnimationFinish(1) == true)
            {
                // Plays the animation entries at indexes 3 and 4 once the entry at index 1 reports
                // finished.
                m_npcMessage.GetAnimation.playForward(3, true);
                m_npcMessage.GetAnimation.playForward(4, true);
                m_isOkButtonEnable = true;
            }
        }
        base.Update();
    }

    /// <summary>Raises the enable event.</summary>
    protected override void OnEnable()
    {
        Invoke("OnHud", 0.2f);
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnDestroy()
    {
    }

    /// <summary>Ons the end.</summary>
    protected override void EndPhase()
    {
        // Shows the zombie icon again, which Phase1 hid on the Weapons tab.
        m_Manager.OnEnableZombieIcon(true);
        base.EndPhase();
    }

    /// <summary>Registers the end event.</summary>
    public override void RegisterDel(MyDelegates.DelegateVoid a_onEnd)
    {
        m_onEnd = a_onEnd;
    }

    /// <summary>Shows the message.</summary>
    private void ShowMessage()
    {
        m_npcMessage.SetMessage = I2.Loc.ScriptLocalization.Get("WFTUE_03");
        m_npcMessage.SetCharacter = "npc1_Lucrezia";
        m_npcMessage.ShowMessage();
        // Clearing this flag stops the manager's back-button handler from scheduling the card CTA
        // again.
        GalneLin.GameManager.Instance.ISZombieWeaponFTUE = false;
        // Reads the flag that was just cleared, so the pref data stores false.
        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieWeaponState = GalneLin.GameManager.Instance.ISZombieWeaponFTUE;
        // The stage stays pending until OK is clicked, when OnOkClick sets it to complete.
        GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_PENDING;
        GalneLin.GameManager.Instance.MyFtueManager.FtuePrefData.SetGetZombieStoreFtueState = ZombieStoreFtueState.NONE;
    }

    /// <summary>
    /// OnHuds the button.
    /// </summary>
    private void OnHud()
    {
        m_menuFtueMag.GetZombieStoreFtue.OnHudButton(false, false);
    }

    /// <summary>Adds the coliderW idget.</summary>
    private void AddColiderWidget(GameObject obj, bool _flag)
    {
        BoxCollider collider = null;
        UIWidget mWidget = null;
        // Existing BoxCollider and UIWidget components are reused, and missing ones are added.
        collider = obj.GetComponent<BoxCollider>();
        if (collider == null)
        {
            collider = obj.AddComponent<BoxCollider>();
        }
        mWidget = obj.GetComponent<UIWidget>();
        if (mWidget == null)
        {
            mWidget = obj.AddComponent<UIWidget>();
        }
        collider.center = new Vector3(90.0f, -327.0f, 0);
        collider.size = new Vector3(515.0f, 150.0f, 1);
        // The collider and widget are switched on or off together by _flag.
        collider.enabled = _flag;
        mWidget.depth = 1000;
        mWidget.enabled = _flag;
    }

    /// <summary>Ons the ok click.</summary>
    private void OnOkClick(GameObject _obj)
    {
        UIEventListener.Get(m_okButton).onClick -= OnOkClick;
        m_Manager.OnNextCalltoAction(true);
        m_Manager.OnBackCalltoAction(true);
        // Passing true re-enables the colliders and sets DisabledBg false on every card Phase1 had
        // locked.
        m_Manager.SelectedZombieCard(true);
        m_Manager.OnIsLock(false);
        // Moves the zombie store tutorial to ZOMBIE_WEAPONE before asking it to apply its current
        // state.
        m_menuFtueMag.GetZombieStoreFtue.ResetAll(ZombieStoreFtueState.ZOMBIE_WEAPONE);
        m_menuFtueMag.GetZombieStoreFtue.SetCurrentState();
        m_menuFtueMag.GetZombieStoreFtue.DisableZombieCardCollider(false);
        // The stage is marked complete before EndPhase runs.
        GalneLin.GameManager.Instance.MyFtueManager.CurrentStage = GalneLin.eFtuePhases.FTUE_COMPLET;
        EndPhase();
    }
}
