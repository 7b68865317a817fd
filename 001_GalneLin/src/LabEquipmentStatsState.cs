/*
 * UI state for the lab equipment stats screen. Init hides its controller's GameObject, and Enter
 * casts the controller to LabEquipmentController and calls SetInitialState; Leave adds nothing to
 * the base behaviour.
 */
using GalneLin;
using UnityEngine;

public class LabEquipmentStatsState : UIStateBase {

	public LabEquipmentStatsState(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData) : base(a_stateNumber, a_stateName, a_sharedStateData) {
	}

	~LabEquipmentStatsState() {

	}

	public override void Init() {
		base.Init					();

		m_stateController.gameObject.SetActive(false);
	}

	public override void Enter() {
		base.Enter					();

		((LabEquipmentController)m_stateController).SetInitialState();
	}

	public override void Leave() {
		base.Leave					();
	}

	public override void OnDestroy() {
	}
}
