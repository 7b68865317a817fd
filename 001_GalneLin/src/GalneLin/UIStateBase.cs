/*
 * Pairs a state machine entry with a screen. InitStateController finds the screen's
 * UIControllerBase and links it back to this state, and Enter and Leave then show and hide that
 * screen's GameObject.
 */
using UnityEngine;

namespace GalneLin
{
	public class UIStateBase : CZF_StateBase
	{
		protected UIManagerControllerBase m_uiController;

		protected UIControllerBase m_stateController;

		public UIManagerControllerBase MenuController
		{
			get
			{
				return this.m_uiController;
			}
		}

		public UIControllerBase StateController
		{
			get
			{
				return this.m_stateController;
			}
			set
			{
				this.m_stateController = value;
			}
		}

		public UIStateBase(uint a_stateNumber, string a_stateName, CZF_SharedStateData a_sharedStateData) : base(a_stateNumber, a_stateName, a_sharedStateData)
		{
		}

		public override void Init()
		{
		}

		/// <summary>
		/// Requires InitStateController or the StateController setter to have run first; otherwise
		/// m_stateController is null and this throws.
		/// </summary>
		public override void Enter()
		{
			this.m_stateController.SetActive(true);
		}

		public override void Leave()
		{
			this.m_stateController.SetActive(false);
		}

		public override void OnUpdate()
		{
		}

		public override void OnLateUpdate()
		{
		}

		public override void OnFixedUpdate()
		{
		}

		public override void OnDestroy()
		{
			Debug.Log("OnDestroy " + this.m_stateNumber + " " + this.m_stateName);
		}

		public override void OnParentInit(GameObject a_base)
		{
		}

		public void InitUIController(UIManagerControllerBase a_mainMenuUIController)
		{
			this.m_uiController = a_mainMenuUIController;
		}

		/// <summary>
		/// GetComponent returns null when the object has no UIControllerBase, and the registration
		/// call on the next line then throws.
		/// </summary>
		public void InitStateController(GameObject a_baseGO)
		{
			this.m_stateController = a_baseGO.GetComponent<UIControllerBase>();
			this.m_stateController.RegisterStateManager(this);
		}
	}
}
