/*
 * Shows one popup at a time from a list of prefabs keyed by ID, holding others in a queue of up to
 * 50. CreatePop instantiates the prefab and links it back to this manager. It then either shows
 * the popup at once, pushing any current popup into the queue when forced on top, or queues it
 * hidden. Update promotes the next queued popup whenever none is current, and closes the current
 * one on Escape except for a few popup types or while a dialog is up. ClosePopupMessage destroys a
 * popup and, once the queue is empty, turns off the collider and background.
 */
using UnityEngine;
using System.Collections.Generic;
using Custom.Queue;

namespace RG.POPUP
{
	public class PopUpManager : MonoBehaviour
	{
		/// <summary>
		/// Serialized inspector entry that pairs a popup ID with its prefab.
		/// </summary>
		[System.Serializable]
		public class PopUpType
		{
			[SerializeField]
			private string m_resourceName;				//for instantiating the pop up
			
			[SerializeField]
			private GameObject m_PopUpGO;				//rather than the string name
			
			[SerializeField]
			private string m_popupID = string.Empty;	//to track which pop up to instantiate
			
			public string PopupID
			{
				get
				{
					return m_popupID;
				}
			}
			
			public string ResourceName
			{
				get
				{
					return m_resourceName;
				}
			}
			
			public GameObject PopUpGO
			{
				get
				{
					return m_PopUpGO;
				}
			}
			
			public PopUp OnCreatePop()
			{
				// Only the prefab reference is used here. With no prefab assigned, null comes back
				// and CreatePop returns null without touching the background.
				if(this.PopUpGO != null)
				{
					GameObject go = GameObject.Instantiate(PopUpGO) as GameObject;
					return go.GetComponent<PopUp>();
				}
				
				return null;
			}
		}
		
		
		private enum FadeState
		{
			None,
			FadingIn,
			FadingOut,
		}
		
		[SerializeField]
		private List<PopUpType> m_popUpType = new List<PopUpType>();
		
		[SerializeField]
		private GalneLin.UIManagerControllerBase	m_MyUIMgr; //the owner of this popmanager
		
		[SerializeField]
		private UnityEngine.Camera m_NguiCamera;
		
		[SerializeField]
		private GameObject	m_Bg;
		
		[SerializeField]
		private GameObject m_collider;
		
		private CustomQueue<PopUp> m_PopUpMessage =  new CustomQueue<PopUp>(50);
		
		/// <summary>
		/// Current Active Non-Shared Pop Up. Will be nulled at closure
		/// </summary>
		private PopUp m_CurrentPop;
		
		private FadeState m_fadeState;
		private Color m_fadeDelta = Color.clear;
		private Color m_targetColour =  Color.clear;
		private float m_fadeTime = 0.2f;
		private float m_lastFrameTime = 0f;
		private float m_deltaTime = 0f;							//driver for fading
		private float m_fadeTimer = 0f;							//timer for fading
		
		private UIWidget m_backgroundWidget = null;				//check that we got it
		
		#region public_methods
		// Use this for initialization
		void Start ()
		{
			m_deltaTime = m_lastFrameTime = Time.realtimeSinceStartup;
			this.SetCollider(false);
		}
		
		// Update is called once per frame
		void Update ()
		{
			// A popup queued behind another appears on the first frame after the current one is
			// cleared.
			if(m_CurrentPop == null && m_PopUpMessage.Count > 0)
			{
				m_CurrentPop = m_PopUpMessage.Dequeue();
				
				SetUpPopUp(m_CurrentPop);
			}

			if(!GalneLin.GameManager.Instance.ISDialogPop && (UnityEngine.Input.GetKeyUp(KeyCode.Escape)) && IsPopUpActive == true)
			{
				// These popup types are not closed by Escape.
				if(m_CurrentPop.GetType() == typeof(AchievementUnlockPopupController) ||
				   m_CurrentPop.GetType() == typeof(ExitConfirmationPopupController) ||
				   m_CurrentPop.GetType() == typeof(SuggestionPopupController) 
				   ) // return when we have achievement unlock popup || pause exit app popup 
				{
					return;
				}

				if(m_CurrentPop.IsIngamePause == true){
					m_CurrentPop.Close();
					
				}else{
					
					m_CurrentPop.Close();
				}
			}
		}
		
		#endregion
		
		#region private_methods
		
		
		private void PopupBG(bool _flag)
		{
			if(null != m_Bg)
			{
				m_Bg.SetActive(_flag);
			}
		}
		
		/// <summary>
		/// Linear search in which the first entry with a matching ID wins. An unknown ID returns
		/// null.
		/// </summary>
		private PopUpType FoundPopUpType(string _popType)
		{
			for(int i=0;i<m_popUpType.Count;i++)
			{
				PopUpType t = m_popUpType[i];
				if(t.PopupID == _popType)
				{
					return t;
				}
			}
			
			return null;
		}
		
		private void SetUpPopUp(PopUp _popUp)
		{
			SetCollider(true);
			
			if(_popUp != null && transform != null)
			{
				Transform trans = _popUp.transform;
				
				// The popup is reparented under the manager, then given its own stored local
				// position and unit scale, so where it was instantiated does not affect its
				// placement.
				trans.parent = this.transform;
				
				trans.localPosition = _popUp.LocalPosition;
				
				trans.localScale = new Vector3(1,1,1);
				
				_popUp.OnReset();
				
				_popUp.gameObject.SetActive(true);
			}
		}
		private void UpdateFade()
		{
			switch(m_fadeState)
			{
			case FadeState.None:
				break;
				
			case FadeState.FadingIn:
				// The colour moves by m_fadeDelta per second times m_deltaTime. Once the timer
				// passes m_fadeTime, the exact target is set so accumulated steps do not overshoot
				// it.
				m_backgroundWidget.color += m_fadeDelta * m_deltaTime;
				
				 m_fadeTimer += m_deltaTime;
				
				if(m_fadeTimer >= m_fadeTime)
				{
					m_backgroundWidget.color = m_targetColour;
			
					m_fadeState = FadeState.None;
				}
				
				break;
				
			case FadeState.FadingOut:
				m_fadeTimer -= m_deltaTime;
				
				m_backgroundWidget.color += m_fadeDelta * m_deltaTime;
				
				// Fading out counts the timer back to zero, then drops the widget reference.
				if(m_fadeTimer <= 0)
				{
					m_backgroundWidget.color = m_targetColour;
						
					m_backgroundWidget = null;
					
					m_fadeState = FadeState.None;
				}
				break;
			}
		}
		private void FadeBGIn(PopUp owner, Color start )
		{
			// The timer is only zeroed when no fade is running, so restarting mid-fade keeps the
			// elapsed time.
			if(m_fadeState == FadeState.None)
			{
				m_fadeTimer = 0f;
			}
			m_fadeState = FadeState.FadingIn;

			m_backgroundWidget = m_Bg.GetComponent<UIWidget>();
			
			m_targetColour = owner.BGColor;
			
			// Change per second: going from clear to a target alpha of 0.6 over 0.2 seconds gives
			// an alpha step of 3 per second.
			m_fadeDelta = (m_targetColour - start) / m_fadeTime;
			
			m_backgroundWidget.color = start;

		}
		#endregion

		public bool IsPopUpActive
		{
			get {
				return m_CurrentPop != null;
			}
		}
		
		public Color CurrentBGCol
		{
			get {
				if(m_Bg != null){
					
					return m_Bg.GetComponent<UIWidget>().color;
				}
				
				// Returns transparent black when no background object is set.
				return new Color(0.0f,0.0f,0.0f,0.0f);
			}
		}
		
		public void SetCollider(bool _flag)
		{
			if(null != m_collider)
			{
				m_collider.SetActive(_flag);
			}
		}

		public GalneLin.UIManagerControllerBase MyUIMgr
		{
			get
			{
				return m_MyUIMgr;
			}
		}
		
		public PopUp CurrentPopup
		{
			get
			{
				return m_CurrentPop;
			}
		}
		
		/// <summary>
		/// Create a popup.
		/// </summary>
		/// <returns>The popup.</returns>
		/// <param name="_popType">Popup ID.</param>
		/// <param name="_type">Type - By user or not.</param>
		/// <param name="a_isForcedOnTop">If set to <c>true</c> then forced popup in foreground.</param>
		public PopUp CreatePop(string _popType, ePopupType _type = ePopupType.BYUSER, bool a_isForcedOnTop = true)
		{
			PopUpType popType = FoundPopUpType(_popType);

			if(popType != null)
			{
				PopUp pop = popType.OnCreatePop();
				
				if(pop != null)
				{
					pop.PopUpManagerInstance = this;

					pop.PopUpID = _popType;

					PopupBG(true);
					
					// When forced on top, the current popup is hidden and queued and the new one
					// is shown. Otherwise the new popup waits hidden in the queue.
					if(m_CurrentPop != null)
					{
						// if the ingame popup are break then all other popup should not handled in middle of ingame popup 
						if(a_isForcedOnTop)
						{
							m_CurrentPop.gameObject.SetActive(false);
							m_PopUpMessage.Enqueue(m_CurrentPop);
							
							SetUpPopUp(pop);
							
							m_CurrentPop = pop;
							
						}else{
							
							pop.gameObject.SetActive(false);
							m_PopUpMessage.Enqueue(pop);
						}
						
					}else
					{
						SetUpPopUp(pop);
						
						m_CurrentPop = pop;
					}
				}
				
				return pop;
			}
			
			return null;
		}
		
		public void ClosePopupMessage(PopUp popupToClose, bool _flage = false)
		{
			bool isCurrentPopup = m_PopUpMessage.ListContain(popupToClose);
			if(isCurrentPopup)
			{
				m_PopUpMessage.Dequeue();
			}
			
			Destroy(popupToClose.gameObject);
			
			// The current popup is cleared whichever popup was closed, which lets Update bring in
			// the next queued one.
			m_CurrentPop = null;
			
			if(_flage == true){
				
				// With the flag set, every queued popup is destroyed as well.
				while(m_PopUpMessage.Count > 0)
				{
					m_CurrentPop = m_PopUpMessage.Dequeue();
					
					Destroy(m_CurrentPop.gameObject);
					
					m_CurrentPop = null;			
				}
			}
			
			// The collider and background stay on while anything is still queued.
			if(m_PopUpMessage.Count == 0)
			{
				SetCollider(false);
				
				// remove pop up bg
				PopupBG(false);
			}
		}
		
		private void PlayAudio(ePopupType _type)
		{
			if(_type == ePopupType.BYUSER)
			{
				MasterAudio.PlaySound("popups", 1f, null, 0f, string.Empty, false, false);
			}else{
				
				MasterAudio.PlaySound("popups", 1f, null, 0f, string.Empty, false, false);
			}
		}
		
	}
}
