/*
 * Yes/no popup whose two handlers pass true or false to m_onButtonPress, if set, and then close.
 */
using UnityEngine;
using RG.POPUP;

public class RatingFeedBack : PopUp 
{
    public delegate void CallbackButton(bool _pressedYes);
    public CallbackButton m_onButtonPress = null;
    public CallbackButton m_onNo = null;
    public UILabel m_msg;
    public UILabel m_yesButton;
    public UILabel m_noButton;

    // Use this for initialization
    public override void Start () 
    {
        base.Start();
    }

    public void OnButtonYes()
    {
        if (m_onButtonPress != null)
        {
            m_onButtonPress(true);
        }

        Close();
    }

    public void OnButtonNo()
    {
        if (m_onButtonPress != null)
        {
            m_onButtonPress(false);
        }

        Close();
    }

    /// <summary>
    /// All three arguments are localization keys, not display text.
    /// </summary>
    public void SetUp(string _keyMsg, string _keyYesButton, string _noButton)
    {
        m_msg.text = I2.Loc.ScriptLocalization.Get(_keyMsg);
        m_yesButton.text = I2.Loc.ScriptLocalization.Get(_keyYesButton);
        m_noButton.text = I2.Loc.ScriptLocalization.Get(_noButton);
    }
}
