/*
 * Plays the knuckles-only intro message beside an NPC picture. The popup closes when the message
 * finishes, not on OK. It also records in saved data that the message has been shown.
 */
using UnityEngine;

public class KnucklesOnlyMsgPopup : RG.POPUP.PopUp {
	
	public LeagueUnlockMsgController m_knucklesOnlyFirstTimeMsg;
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	public void SetPopup () 
	{
		string localizedMsg = I2.Loc.ScriptLocalization.Get("KNCKLSONLY_INTRO");
		
		m_knucklesOnlyFirstTimeMsg.LoadTexture("npc1_Lucrezia");
		
		m_knucklesOnlyFirstTimeMsg.SetAnim(ref localizedMsg);

			m_knucklesOnlyFirstTimeMsg.CallBackOnOkClicked = null;
		
			m_knucklesOnlyFirstTimeMsg.CallBackOnMsgOver = Onclose;
		
			DataSaveUtility.Instance.SetBool("key_KnucklesOnlyMsgShownAtPrefight", true);

	}

	private void Onclose()
	{
		Close();
	}

}
