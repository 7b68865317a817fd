/*
 * Shows a yes/no skip prompt with settable message and title text, and reports the player's choice
 * through SkipAction before closing itself. Start wires both buttons to ClosePop, so clicking
 * either one ends the popup.
 */
using UnityEngine;

public class FtueSkipPop : RG.POPUP.PopUp
{
    [SerializeField]
    UILabel m_label;
    [SerializeField]
    UILabel m_Titlelabel;
    [SerializeField]
    UILabel m_yeslabel;
    [SerializeField]
    UILabel m_noLabel;

    [SerializeField]
    GameObject m_yesButtonObj;
    [SerializeField]
    GameObject m_noButtonObj;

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
            m_Titlelabel.text = value;
        }
    }
    /// <summary>
    /// Shows or hides only the yes button; the no button keeps its state.
    /// </summary>
    public bool IsbuttonActive
    {
        set
        {
            m_yesButtonObj.SetActive(value);
        }
    }

    // Use this for initialization
    public override void Start()
    {
        UIEventListener.Get(m_yesButtonObj).onClick += ClosePop;
        UIEventListener.Get(m_noButtonObj).onClick += ClosePop;

        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void OnDestroy()
    {
        UIEventListener.Get(m_yesButtonObj).onClick -= ClosePop;
        
        base.OnDestroy();
    }

    /// <summary>
    /// The clicked object is matched to the yes button by name, so any other sender, including the
    /// no button, reports false. The popup closes even when SkipAction is null.
    /// </summary>
    void ClosePop(GameObject _ob)
    {
        if(SkipAction != null)
        {
            if (_ob.name.Equals(m_yesButtonObj.name))
            {
                SkipAction(true);
            }
            else
            {
                SkipAction(false);
            }
            
        }

        this.Close();
    }

}
