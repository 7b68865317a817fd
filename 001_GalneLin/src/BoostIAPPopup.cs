/*
 * Popup that passes the pre-fight UI manager and itself to its boost tab controller.
 */
using RG.POPUP;

public class BoostIAPPopup : PopUp
{
    [UnityEngine.SerializeField]
    BoostTabController m_tabController;
    public override void Start()
    {
        base.Start();
    }

    public void SetPopup(PreFightUIManager m_uiManager)
    {
        m_tabController.SetBoostPopup(m_uiManager, this);
    }
}
