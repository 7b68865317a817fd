using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

[System.Serializable]
public abstract class LabItemBase : MonoBehaviour
{
	#region VARIABLES
	[SerializeField]
	protected GameObject m_itemNameLabGO;

	[SerializeField]
	protected GameObject m_itemInfoLab1GO;

	[SerializeField]
	protected GameObject m_itemInfoLab2GO;

	[SerializeField]
	protected GameObject m_itemLockedInfoLabGO;

	protected LabController m_labController;

	protected eStoreTab m_storeTabType;

	protected string m_selectedObjectKey;
	#endregion
	#region PROPERTIES
	public LabController LabController
	{
		get { return m_labController; }
		set { m_labController = value; }
	}
	#endregion
	#region PRIVATE_METHODS
	/// <summary>
	/// Callback method for Object stops
	/// </summary>
	private void OnObjectCenteresFinish()
	{
	}

	/// <summary>
	/// Activates or deactivates the button
	/// </summary>
	/// <param name="a_btnGO">A button.</param>
	/// <param name="a_flag">If set to <c>true</c> a flag.</param>
	protected void SetActiveBtn(GameObject a_btnGO, bool a_flag)
	{
		// a_flag decides whether the button is shown or hidden.
		a_btnGO.SetActive(a_flag);
	}

	/// <summary>
	/// Enables the button.
	/// </summary>
	/// <param name="a_btnGO">A button go.</param>
	/// <param name="a_flag">If set to <c>true</c> a flag.</param>
	protected void EnableButton(GameObject a_btnGO, bool a_flag)
	{
		a_btnGO.GetComponent<UIButton>().enabled = a_flag;
	}
	#endregion
	#region ABSTRACT_METHODS

	/// <summary>
	/// Will be called once soft buy is clicked
	/// </summary>
	/// <param name="a_clickedObject">A clicked object.</param>
	protected abstract void OnSoftBuyClicked(GameObject a_clickedObject);

	/// <summary>
	/// Will be called once hard buy button is clicked
	/// </summary>
	/// <param name="a_clickedObject">A clicked object.</param>
	protected abstract void OnHardBuyClicked(GameObject a_clickedObject);

	/// <summary>
	/// Called when equip is clicked
	/// </summary>
	/// <param name="a_clickedObject">A clicked object.</param>
	protected abstract void OnEquipClicked(GameObject a_clickedObject);

	/// <summary>
	/// Sets the content for name and info label
	/// </summary>
	protected abstract void SetNameInfoLabel();
	#endregion
}
