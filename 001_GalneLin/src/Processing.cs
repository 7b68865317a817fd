/*
 * Busy popup that only sets a localized processing message in Start.
 */
using UnityEngine;
using RG.POPUP;

public class Processing : PopUp
{
    [SerializeField]
    private UILabel m_label;

    public override void Start()
    {
        m_label.text = I2.Loc.ScriptLocalization.Get("KEY_PROCESS");

        base.Start();
    }

    void Update()
    {
    }

    private void ClosePop(GameObject _ob)
    {
        Close();
    }
}
