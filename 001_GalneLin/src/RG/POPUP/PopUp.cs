using UnityEngine;

namespace RG.POPUP
{
	/// <summary>
	/// Base of every popup that PopUpManager creates, queues, shows and closes. It carries what the
	/// manager reads when it shows the popup (ID, position, background colour) and the close path:
	/// Close hands the popup back to its manager and then tells the OnClosed listeners.
	/// </summary>
	public class PopUp : MonoBehaviour
	{
		#region declaration
		/// <summary>
		/// Popup ID of the move list popup (MoveControlsController) in the PopUpManager's popup types.
		/// </summary>
		public const string MoveControls = "MoveControls";

		/// <summary>
		/// Colour the manager's background fades to behind this popup.
		/// </summary>
		[SerializeField]
		private Color m_bgColor = new Color(0.0f, 0.0f, 0.0f, 0.6f);

		/// <summary>
		/// Local position the manager gives the popup once it is parented under it.
		/// </summary>
		[SerializeField]
		private Vector3 m_localPosition = Vector3.zero;

		/// <summary>
		/// Full-screen collider behind the popup's panel; tapping it closes the popup once
		/// SetClosPopUpOnTap has been called. A popup without one cannot be closed by a tap outside.
		/// </summary>
		[SerializeField]
		private GameObject m_closeOnTapCollider = null;

		protected GalneLin.GameManager m_myGameManager;

		private string m_popUpID = string.Empty;

		private PopUpManager m_popUpManager;

		private bool m_isIngamePause = false;

		private bool m_isRemoveAllPopUp = false;
		#endregion

		#region properties
		/// <summary>
		/// The ID the popup was created with; set by PopUpManager.CreatePop.
		/// </summary>
		public string PopUpID
		{
			get { return m_popUpID; }
			set { m_popUpID = value; }
		}

		/// <summary>
		/// The manager that created the popup and closes it; set by PopUpManager.CreatePop.
		/// </summary>
		public PopUpManager PopUpManagerInstance
		{
			get { return m_popUpManager; }
			set { m_popUpManager = value; }
		}

		public Color BGColor
		{
			get { return m_bgColor; }
		}

		public Vector3 LocalPosition
		{
			get { return m_localPosition; }
		}

		/// <summary>
		/// Marks the in-game pause popup.
		/// </summary>
		public bool IsIngamePause
		{
			get { return m_isIngamePause; }
			set { m_isIngamePause = value; }
		}

		/// <summary>
		/// When set, closing this popup also destroys every popup still waiting in the queue.
		/// </summary>
		public bool IsRemoveAllPopUp
		{
			get { return m_isRemoveAllPopUp; }
			set { m_isRemoveAllPopUp = value; }
		}

		/// <summary>
		/// Called once the popup has been handed back to its manager.
		/// </summary>
		public MyDelegates.DelegateVoid OnClosed { get; set; }

		/// <summary>
		/// Skip request carried by the popup: true for yes/skip, false for no.
		/// </summary>
		public MyDelegates.DelegateVoidSingleParam<bool> SkipAction { get; set; }
		#endregion

		#region UNITY_METHODS
		public virtual void Start()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void OnDestroy()
		{
		}
		#endregion

		#region public_methods
		/// <summary>
		/// Called by the manager each time the popup is put on screen, just before it is activated.
		/// The base popup has nothing to prepare.
		/// </summary>
		public virtual void OnReset()
		{
		}

		/// <summary>
		/// Hands the popup back to its manager, which destroys it (and, with IsRemoveAllPopUp, the
		/// queued ones) and lets the next queued popup show; then the OnClosed listeners run.
		/// </summary>
		public void Close()
		{
			m_popUpManager.ClosePopupMessage(this, m_isRemoveAllPopUp);

			if (OnClosed != null)
			{
				OnClosed();
			}
		}

		/// <summary>
		/// A tap on the collider behind the popup closes it from now on.
		/// </summary>
		public void SetClosPopUpOnTap()
		{
			if (m_closeOnTapCollider != null)
			{
				UIEventListener.Get(m_closeOnTapCollider).onClick += OnTapOutside;
			}
		}

		/// <summary>
		/// Undoes SetClosPopUpOnTap: a tap outside no longer closes the popup.
		/// </summary>
		public void RemoveClosPopUpOnTap()
		{
			if (m_closeOnTapCollider != null)
			{
				UIEventListener.Get(m_closeOnTapCollider).onClick -= OnTapOutside;
			}
		}
		#endregion

		#region private_methods
		private void OnTapOutside(GameObject a_tapped)
		{
			Close();
		}
		#endregion
	}
}
