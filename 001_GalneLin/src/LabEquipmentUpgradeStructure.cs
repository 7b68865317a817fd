/*
 * Upgrade bar with an added text label that can only be written, through SetBarLabel.
 */
using UnityEngine;

public class LabEquipmentUpgradeStructure : UpgradeBarStructure {

	[SerializeField] private		UILabel					m_labBarLabel								= null;

	public string SetBarLabel {
		set { m_labBarLabel.text = value; }
	}
}
