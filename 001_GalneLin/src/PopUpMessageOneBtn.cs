/*
 * Message popup with one button. Its write-only properties set the message, title, button label
 * and button visibility. Start wires the button to close the popup, and OnDestroy removes that
 * handler.
 */
using UnityEngine;
using RG.POPUP;

public class PopUpMessageOneBtn : PopUp 
{
    [SerializeField]
    private UILabel m_label;

    [SerializeField]
    private UILabel m_Titlelabel;
    [SerializeField]
    private UILabel m_buttonlabel;

    [SerializeField]
    private GameObject m_buttonObj;


    public string SetMessage
    {
        set
        {
            m_label.text = value;
        }
    }

    public string SetTitle
    {
        set
        {
            m_Titlelabel.text = value;
        }
    }

    public string SetButtonLabel
    {
        set
        {
            m_buttonlabel.text = value;
        }
    }

    public bool IsbuttonActive
    {
        set
        {
            m_buttonObj.SetActive(value);
        }
    }
    /// <summary>
    /// Start overwrites the button label with the localized OK text, so a label set through
    /// SetButtonLabel before Start is replaced.
    /// </summary>
    public override void Start()
    {
        UIEventListener.Get(m_buttonObj).onClick += ClosePop;
        m_buttonlabel.text = I2.Loc.ScriptLocalization.Get("KEY_OK");
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Removes the same handler Start added, so the listener keeps no reference to this destroyed
    /// popup.
    /// </summary>
    public override void OnDestroy()
    {
        UIEventListener.Get(m_buttonObj).onClick -= ClosePop;
        base.OnDestroy();
    }

    private void ClosePop(GameObject _ob)
    {
        Close();
    }


}
