/*
 * Popup with a single store action. OnStoreClicked runs the callback from RegisterCallbacks, if
 * any, and then closes. Start sets IsRemoveAllPopUp.
 */
using UnityEngine;
using RG.POPUP;
public class InsufficientCurrencyPopup : PopUp  {

	private MyDelegates.DelegateVoid m_onStoreClicked;
	
	public override void Start ()
	{
		base.Start();
		
		IsRemoveAllPopUp = true;
	}
	
	public void RegisterCallbacks(MyDelegates.DelegateVoid a_onChangeState)
	{
		m_onStoreClicked = a_onChangeState;
	}
	
	public void OnStoreClicked()
	{
		if(m_onStoreClicked != null)
		{
			m_onStoreClicked();
		}

		Close();
	}
}
