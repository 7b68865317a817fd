/*
 * Shows the current fight's localized description. Pressing play sets the in-game tutorial flag
 * and turns the tutorial-fight flag off through the tutorial manager.
 */
using UnityEngine;
using GalneLin;

public class TutorialPopupController :  RG.POPUP.PopUp
{
	public UILabel m_labFightInfo;

	// Use this for initialization
	void Start () 
	{
		base.Start();

		SetPopup();
	}

	private void SetPopup()
	{
		m_labFightInfo.text = I2.Loc.ScriptLocalization.Get(GameManager.Instance.CurrentFightMode.DescriptionText);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	public void OnPlayCLicked()
	{
		GameManager.Instance.ISInGameFTUE = true;

		GameManager.Instance.MyFtueManager.SetTutorialFight(false);
	}
}
