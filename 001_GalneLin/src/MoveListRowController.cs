using UnityEngine;
using GalneLin;
using I2.Loc;

/// <summary>
/// One row of the move list.
/// </summary>
public class MoveListRowController : MonoBehaviour
{
    // Use this for Holding reference of m_moveName label
    [SerializeField]
    private UILabel m_moveName;

    // Use this for Holding reference of Background gameObject.
    [SerializeField]
    private GameObject m_bgGo;

    // Use this for holding refrence of MoveListInputController.
    [SerializeField]
    private MoveListInputController m_moveListInput;

    // use this for comunicating with MoveControlController
    public MoveControlsController m_moveController;

    // Use this method for setting the row.
    public void SetRow(BasicMove a_move, bool a_isSetRow, MoveControlsController a_controller, bool a_isMoveLocked)
    {
        m_moveController = a_controller;
        SetMoveName(a_move, a_isMoveLocked);
        m_moveListInput.SetMoveListInput(a_move, this);
        gameObject.SetActive(true);
        // The flag only toggles the striped background, not the row itself.
        m_bgGo.SetActive(a_isSetRow);
    }

    private void SetMoveName(BasicMove a_move, bool a_isMoveLocked)
    {
        if (a_isMoveLocked)
        {
            // m_lockMoveColor is a colour tag that "[-]" closes, and locked moves show their
            // description key rather than their name key.
            m_moveName.text = m_moveController.m_lockMoveColor + ScriptLocalization.Get(a_move.DescText) + "[-]";
        }
        else
        {
            m_moveName.text = ScriptLocalization.Get(a_move.TextKey);
        }
    }
}
