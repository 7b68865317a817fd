using UnityEngine;
using System;

/// <summary>
/// Lab class selector.
/// </summary>
public class LabClassSelector : MonoBehaviour
{
	#region VARIABLES
	[SerializeField]
	protected LabClassButton[] m_classBtnGO;

	[SerializeField]
	private GameObject m_classRoot;

	/// <summary>
	/// NONE means no button is toggled on, so Reset and ToggleSelectedClass have nothing to switch
	/// off.
	/// </summary>
	GalneLin.eZombieType m_currentSelectedClass = GalneLin.eZombieType.NONE;

	MyDelegates.DelegateVoidSingleParam<GalneLin.eZombieType> m_onZombieTypeSelected;
	#endregion

	#region UNITY_METHODS
	// Use this for initialization
	void Start()
	{

		for (int counter = 0; counter < m_classBtnGO.Length; counter++)
		{
			UIEventListener.Get(m_classBtnGO[counter].gameObject).onClick = OnClassClick;
			// Each button is renamed to its array index. The class enum values are used as indexes
			// into this same array.
			m_classBtnGO[counter].name = string.Empty + counter;
			// The localisation key table is read by button index, so it must have at least as many
			// entries as there are buttons.
			m_classBtnGO[counter].TabLabel = I2.Loc.ScriptLocalization.Get(StringIdentifier.ZOMBIE_CLASS_KEY[counter]).ToUpper();
			// Toggle is called once per button at start. This puts every button in the unselected
			// state that later toggles flip away from.
			m_classBtnGO[counter].Toggle();
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	private void OnDestroy()
	{
		m_onZombieTypeSelected = null;
		//Remove the callback handlers
		for (int l_counter = 0; l_counter < m_classBtnGO.Length; l_counter++)
		{
			UIEventListener.Get(m_classBtnGO[l_counter].gameObject).onClick = null;
		}
	}

	#endregion

	#region PRIVATE_METHODS
	/// <summary>
	/// Handles the selection of a class
	/// </summary>
	/// <param name="a_clickedObject">A clicked object.</param>
	private void OnClassClick(GameObject a_clickedObject)
	{
		LabClassButton l_classBtn = a_clickedObject.GetComponent<LabClassButton>();

		ToggleSelectedClass(l_classBtn.ZombieClass);
	}
	#endregion
	#region PUBLIC_METHODS
	/// <summary>
	/// Need to reset it to final toggling
	/// </summary>
	public void Reset()
	{
		//Set the button to initial satte
		if (m_currentSelectedClass != GalneLin.eZombieType.NONE)
		{
			// The enum value is used directly as the array index, so the buttons must be ordered
			// to match the eZombieType values.
			m_classBtnGO[(int)m_currentSelectedClass].GetComponent<TabButton>().Toggle();
			m_classBtnGO[(int)m_currentSelectedClass].Animation.Play(false);
		}

		m_currentSelectedClass = GalneLin.eZombieType.NONE;
	}

	/// <summary>
	/// Sets the selected class of the zombie
	/// </summary>
	/// <param name="a_type">A type.</param>
	public void ToggleSelectedClass(GalneLin.eZombieType a_type, bool m_isCallBackReq = true)
	{
		// Re-selecting the current class does nothing and fires no callback. Because of this,
		// Reset must clear the selection before a forced reselect.
		if (m_currentSelectedClass != a_type)
		{
			//Set the button to initial satte
			if (m_currentSelectedClass != GalneLin.eZombieType.NONE)
			{
				m_classBtnGO[(int)m_currentSelectedClass].GetComponent<TabButton>().Toggle();
				m_classBtnGO[(int)m_currentSelectedClass].Animation.Play(false);
			}

			m_currentSelectedClass = a_type;
			m_classBtnGO[(int)a_type].GetComponent<TabButton>().Toggle();
			//Play the tweener
			m_classBtnGO[(int)m_currentSelectedClass].Animation.Play(true);

			//Send call back to let others know about this
			if (m_isCallBackReq && m_onZombieTypeSelected != null)
				m_onZombieTypeSelected(a_type);
		}
	}

	/// <summary>
	/// Registers the callback against zombie type getting selected 
	/// </summary>
	/// <param name="a_delegate">A delegate.</param>
	public void RegisterCallbackOnZombieTypeSelection(MyDelegates.DelegateVoidSingleParam<GalneLin.eZombieType> a_delegate)
	{
		// The single slot is overwritten, so only the most recent registration receives
		// selections.
		m_onZombieTypeSelected = a_delegate;
	}
	/// <summary>
	/// Unregisters the callback against zombie type getting selected 
	/// </summary>
	/// <param name="a_delegate">A delegate.</param>
	public void UnRegisterCallbackOnZombieTypeSelection(MyDelegates.DelegateVoidSingleParam<GalneLin.eZombieType> a_delegate)
	{
		// The slot is cleared without checking a_delegate, so any caller's unregister removes
		// whoever is registered.
		m_onZombieTypeSelected = null;
	}

	/// <summary>
	/// Sets the visibility of the buttons.
	/// </summary>
	/// <param name="a_isVisible"></param>
	public void SetVisibilityOfClassButtons(bool a_isVisible)
	{
		m_classRoot.SetActive(a_isVisible);
	}
	#endregion

	[Serializable]
	public class AnimTweener
	{
		[SerializeField]
		private UITweener[] m_tweener;

		public void Play(bool a_isForward)
		{
			 for(int l_counter = 0; l_counter<m_tweener.Length; l_counter++)
			{
				m_tweener[l_counter].Play(a_isForward);
			}
		}
	}
}
