/*
 * Fills one move-list row with the widgets that show a move's input sequence. SetMoveListInput
 * hides every widget, stores the row controller, then picks one of three layouts. A move whose
 * second slot is MAX gets a single input. A move starting with KNOCKDOWN gets a text label, a
 * comma and the second input. Any other move gets two icons joined by a comma. Every helper reads
 * angles, scales, connector strings and the SP prefab from the stored controller's
 * m_moveController, so the helpers only work after SetMoveListInput has stored it.
 */
using UnityEngine;
using System;
using I2.Loc;

[Serializable]
public class MoveListInputController 
{
    #region Protected members
    [SerializeField]
    private UISprite m_moveInputIcon1;

    [SerializeField]
    private UILabel m_moveInputLabel;

    [SerializeField]
    private UILabel m_moveInputConnector;

    [SerializeField]
    private UISprite m_moveInputIcon2;

	#endregion

	#region Private Members
    [SerializeField]
    private GameObject m_parent;
    /// <summary>
    /// Replaced on each SetMoveListInput call; all helpers read m_moveController through this field
    /// rather than through their own parameter.
    /// </summary>
    private MoveListRowController m_moveListController;

 
	#endregion

    #region Public functions
    public void SetMoveListInput(BasicMove a_move, MoveListRowController a_controller)
    {
        // Clears every widget first so a reused row keeps nothing from an earlier move; each
        // branch then re-enables only the widgets it fills.
        SetAllParamVisibility(false);

        m_moveListController = a_controller;

        // Index 1 is read before any length check, so the sequence needs at least two entries; MAX
        // in that slot marks a move with one input.
        if (a_move.InputSequence[1] == eBasicInput.MAX)
        {
            HandleSingleInput(a_move);
        }
        else if (a_move.InputSequence[0] == eBasicInput.KNOCKDOWN)
        {
            SetKnockDown(a_move);
        }
        else
        {
            // Two-input layout: first icon, a comma connector, then the second icon.
            SetInput(a_move.InputSequence[0], m_moveInputIcon1, m_moveListController);
            
            if (a_move.InputSequence.Length > 1)
            {
                SetCommaOrPlus(m_moveListController.m_moveController.m_comma);
                SetInput(a_move.InputSequence[1], m_moveInputIcon2, m_moveListController);
            }
        }
    }

    /// <summary>
    /// SP1 to SP3 get a spawned SP panel and leave both icons hidden. DUAL_TAP shows two tap icons
    /// joined by "+". Any other input shows one icon.
    /// </summary>
    private void HandleSingleInput(BasicMove a_move)
    {
        if (a_move.InputSequence[0] == eBasicInput.SP1_BUTTON ||
            a_move.InputSequence[0] == eBasicInput.SP2_BUTTON ||
            a_move.InputSequence[0] == eBasicInput.SP3_BUTTON)
        {
            SetSP(a_move.InputSequence[0]);
        }
        else
        {
            m_moveInputIcon1.gameObject.SetActive(true);

            if (a_move.InputSequence[0] == eBasicInput.DUAL_TAP)
            {
                m_moveInputIcon2.gameObject.SetActive(true);
                m_moveInputConnector.gameObject.SetActive(true);
                SetDualTap();
            }
            else
            {
                SetInput(a_move.InputSequence[0], m_moveInputIcon1, m_moveListController);
            }
        }
    }

    /// <summary>
    /// Swipes keep the current sprite and only rotate it by the matching angle. TAP swaps in
    /// "tap_icon" without touching rotation. Any other value leaves the sprite and angle as they
    /// are. The scale is set after MakePixelPerfect, so the configured scale is the one that stays.
    /// </summary>
    private void SetInput(eBasicInput a_input, UISprite a_inputIcon, MoveListRowController a_controller)
    {
        // True only for TAP, which selects the tap scale instead of the arrow scale.
        bool l_flag = false;

        switch (a_input)
        {
            case eBasicInput.SWIPE_DOWN:
                a_inputIcon.gameObject.transform.eulerAngles = a_controller.m_moveController.Down;
                break;

            case eBasicInput.SWIPE_RIGHT:
                a_inputIcon.gameObject.transform.eulerAngles = a_controller.m_moveController.Right;
                break;

            case eBasicInput.SWIPE_UP:
                a_inputIcon.gameObject.transform.eulerAngles = a_controller.m_moveController.Up;
                break;

            case eBasicInput.SWIPE_LEFT:
                a_inputIcon.gameObject.transform.eulerAngles = a_controller.m_moveController.Left;
                break;

            case eBasicInput.TAP:
                a_inputIcon.spriteName = "tap_icon";
                l_flag = true;
                break;
        }

        a_inputIcon.gameObject.SetActive(true);
        a_inputIcon.MakePixelPerfect();

        if(l_flag)
        {
            a_inputIcon.gameObject.transform.localScale = m_moveListController.m_moveController.m_tapSpriteScale;
        }
        else
        {
            a_inputIcon.gameObject.transform.localScale = m_moveListController.m_moveController.m_arrowSpritrScale;
        }
    }

    /// <summary>
    /// The localized knockdown text takes the place of the first icon; the second input goes into
    /// icon 2 after a comma.
    /// </summary>
    private void SetKnockDown(BasicMove a_move)
    {
        m_moveInputLabel.gameObject.SetActive(true);
        m_moveInputLabel.text = ScriptLocalization.Get("KEY_KNOCK_DOWN");
        m_moveInputLabel.gameObject.transform.localScale = m_moveListController.m_moveController.m_labelScale;

        SetCommaOrPlus(m_moveListController.m_moveController.m_comma);
        SetInput(a_move.InputSequence[1], m_moveInputIcon2, m_moveListController);
    }

    /// <summary>
    /// Both slots get TAP, so the two icons are identical and only the "+" connector separates
    /// them.
    /// </summary>
    private void SetDualTap()
    {
        SetInput(eBasicInput.TAP, m_moveInputIcon1, m_moveListController);

        SetCommaOrPlus(m_moveListController.m_moveController.m_plus);
        SetInput(eBasicInput.TAP, m_moveInputIcon2, m_moveListController);
    }

    /// <summary>
    /// Maps SP1, SP2 and SP3 to the label text "1", "2" and "3". The panel is parented under
    /// m_parent and labelled only when the new instance carries SPControlsPrefController.
    /// </summary>
    private void SetSP(eBasicInput a_input)
    {
        int l_spNum = 0;

        GameObject l_panelObj = UnityEngine.Object.Instantiate(m_moveListController.m_moveController.m_spPrefab) as GameObject;
        SPControlsPrefController l_spControlPrefObj = l_panelObj.GetComponent<SPControlsPrefController>();

        if (l_spControlPrefObj != null)
        {
            switch(a_input)
            {
                case eBasicInput.SP1_BUTTON:
                    l_spNum = 1;
                    break;

                case eBasicInput.SP2_BUTTON:
                    l_spNum = 2;
                    break;

                case eBasicInput.SP3_BUTTON:
                    l_spNum = 3;
                    break;
            }

            Utility.AddChildObject(m_parent.gameObject,l_panelObj);
            l_spControlPrefObj.SPName = l_spNum.ToString();
        }
    }

    private void SetAllParamVisibility(bool a_flag)
    {
        m_moveInputConnector.gameObject.SetActive(a_flag);
        m_moveInputIcon1.gameObject.SetActive(a_flag);
        m_moveInputIcon2.gameObject.SetActive(a_flag);
        m_moveInputLabel.gameObject.SetActive(a_flag);
    }

    /// <summary>
    /// Any string other than the controller's m_comma value shows "+"; for example, SetDualTap
    /// passes m_plus and gets "+". Both cases use font size 45.
    /// </summary>
    private void SetCommaOrPlus(string a_str)
    {
        m_moveInputConnector.gameObject.SetActive(true);

        if (a_str == m_moveListController.m_moveController.m_comma)
        {
            m_moveInputConnector.text = ",";
            m_moveInputConnector.fontSize = 45;
        }
        else
        {
            m_moveInputConnector.text = "+";
            m_moveInputConnector.fontSize = 45;
        }

        m_moveInputConnector.gameObject.transform.localScale = m_moveListController.m_moveController.m_plusCommaScale;
    }

    #endregion

}
