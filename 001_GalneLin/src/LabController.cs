using UnityEngine;
using I2.Loc;
using SimpleJSON;

/// <summary>
/// Class to hold the lab flow controller
/// </summary>
public class LabController : GalneLin.UIControllerBase
{
	#region VARIABLES
	[SerializeField]
	public LabManagerController m_labManagerController;

	[SerializeField]
	Player3DController m_player3dController;
	[SerializeField]
	GameObject m_uiRoot3d;
	#endregion

	#region UNITY_METHODS
	public MenuTopBarController TopBarController
	{
		set { m_labManagerController.TopBarController = value; }
	}

	public LabManagerController LabManagerController
	{
		get { return m_labManagerController; }
	}

	public MainMenuUIController MenuUIController
	{
		set { m_labManagerController.MenuUIController = value; }
	}

	/// <summary>
	/// This is done cos on reset the clean up of prefabs is unregistered
	/// </summary>
	public void Reset()
	{
		// The controller is found by the scene object name "LabStore". If that object is missing
		// or renamed, this throws.
		m_labManagerController = GameObject.Find("LabStore").GetComponent<LabManagerController>();	
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
	}


	private void OnDestroy()
	{
	}
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// Creates the lab manager and the state machine associated with it
	/// </summary>
	public void CreateLabStateMachine()
	{
		// The manager is created before the state machine, which is built on top of it.
		m_labManagerController.CreateManager();
		m_labManagerController.CreateLabStateMachine();
	}

	/// <summary>
	/// Deactivates the three d object in the lab
	/// </summary>
	public void Deactivate3DObject()
	{
		m_player3dController.gameObject.SetActive(false);
		m_uiRoot3d.SetActive(false);

		//If there is a weapon, disable the same
		if (m_player3dController.Weapon != null)
		{
			// The weapon is switched off separately, because it may not be a child of the player
			// object.
			m_player3dController.Weapon.SetActive(false);
		}
	}
	#endregion
}
