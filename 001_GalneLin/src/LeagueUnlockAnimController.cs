/*
 * Runs the league unlock sequence. SetTotalFights gathers a league's fights, orders them left to
 * right, blocks input with a full-screen collider and schedules one reveal step per fight. When
 * the league animation started by PlayLeagueUnlockAnim ends, the league is unlocked, the fight
 * reveals play and camera panning is scheduled. When the reveals end, localized NPC messages are
 * shown one after another. After the last message the camera pans back, OnDone clears the
 * animation list and collider, and the FTUE callback fires.
 * HandleLeagueLockedUnlockedAndFinishCondition separately sets the locked label and crown button.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections;
using System;
using GalneLin;
using ZalreLia;
using UnityEngine;


#region ZalreLia
public class LeagueUnlockAnimController : MonoBehaviour {
	[SerializeField]
	private float m_timeToUnlockFights = 2.0f;
	[SerializeField]
	private LeagueUnlockMsgController m_leagueUnlockMsg;
	[SerializeField]
	private AnimationsCustom m_leagueUnlockAnim;	
	[SerializeField]
	private AnimationsCustom m_fightUnlockAnim;
	[SerializeField]
	public LeagueSelectionScreen m_leagueScreen;
	[SerializeField]
	private GameObject m_labLeagueLocked;
	[SerializeField]
	private GameObject m_corwnIconBtnGo;
	[SerializeField]
	private CallToAction m_crownCTA;
	[SerializeField]
	public string[] m_formattedText;

	
	private string m_isCrownIconClicked = "CrownPopupSeen";
	
	private float m_timeForEachFight;
	private List<FightInfo> m_totalFights;
	[SerializeField]
	
	private Vector3 m_labLockedposition;
	
	private LeagueMode m_currentLeague;
	
	private MainMenuUIController m_menuUIController;
	private BoxCollider m_collider;
	private UIWidget m_widget;
	private bool m_isCrownPopupSeen;

	public MainMenuUIController UIController {
		set {
			m_menuUIController = value;
		}
	}

	public string CrownKey {
		get {
			return m_isCrownIconClicked;
		}
	}
	public MyDelegates.DelegateVoid CallBackToFtueStarAnim {
		get; set; 
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
	/// <summary>
	/// Nulls each animation entry and then the list, so the next AddFightUnlockMechanism builds a
	/// new list instead of appending to old entries. It also drops the messages and removes the
	/// input-blocking collider.
	/// </summary>
	void OnDone() {
		if(m_fightUnlockAnim.TweenAnimList != null) {
			for(int i = 0; i < m_fightUnlockAnim.TweenAnimList.Count; i++) {
				m_fightUnlockAnim.TweenAnimList[i] = null;
			}
			m_fightUnlockAnim.TweenAnimList = null;
		}
		
		m_formattedText = null;

		RemoceCollider();
	}
	/// <summary>
	/// Main, grind and wrangler fights are merged before sorting, so reveal order depends only on
	/// horizontal position, not on fight type. This must run before PlayLeagueUnlockAnim, because
	/// the completion callback and the reveal list are set up here.
	/// </summary>
	public void SetTotalFights(UILeagueHandler a_leagueHandler, LeagueMode a_currentLeague) {
		m_currentLeague = a_currentLeague;
		m_isCrownPopupSeen = DataSaveUtility.Instance.GetBool(m_isCrownIconClicked);
		int totalFights = a_leagueHandler.FightsInLeague.Length + a_leagueHandler.GrindFightsInLeague.Length + a_leagueHandler.WranglerFightsInLeague.Length;

		m_totalFights = new List<FightInfo>();
		for(int i = 0; i < a_leagueHandler.FightsInLeague.Length; i++) {
			m_totalFights.Add(a_leagueHandler.FightsInLeague[i]);
		}
		for(int i = 0; i < a_leagueHandler.GrindFightsInLeague.Length; i++) {
			m_totalFights.Add(a_leagueHandler.GrindFightsInLeague[i]);
		}
		for(int i = 0; i < a_leagueHandler.WranglerFightsInLeague.Length; i++) {
			m_totalFights.Add(a_leagueHandler.WranglerFightsInLeague[i]);
		}
		
		LeagueFightSorter fightsSorter = new LeagueFightSorter();
		m_totalFights.Sort(fightsSorter);
		SetLeagueUnlock();
		AddFightUnlockMechanism();			
	}
	private void SetLeagueUnlock() {
		m_leagueUnlockAnim.CallBackOnDone = OnLeagueAnimOver;
		AddCollider();
	}
	
	/// <summary>
	/// A null handler changes nothing. Locked: the crown is hidden, the CTA stops and the locked
	/// label shows. Unlocked and finished: the crown shows, and its CTA starts only if the saved
	/// popup key is unset and the tween has not started. Unlocked but unfinished: the crown is
	/// hidden and the CTA stops.
	/// </summary>
	public void HandleLeagueLockedUnlockedAndFinishCondition(UILeagueHandler a_currentLeagues) {
		m_isCrownPopupSeen = DataSaveUtility.Instance.GetBool(m_isCrownIconClicked);
		if(a_currentLeagues != null) {
			if(a_currentLeagues.IsLocked) {
				m_corwnIconBtnGo.SetActive(false);
				m_crownCTA.gameObject.SetActive(false);
				m_labLeagueLocked.SetActive(true);
				m_crownCTA.StartCallToAction = false;
			} else {
				m_labLeagueLocked.SetActive(false);
				if(a_currentLeagues.IsFinished) {
					m_corwnIconBtnGo.SetActive(true);
					m_crownCTA.gameObject.SetActive(true);
					if(!m_isCrownPopupSeen) {
						if(! m_crownCTA.m_tweener.ISAnimationStart) {
							m_crownCTA.StartCallToAction = true;
						}
					}
				} else {
					m_corwnIconBtnGo.SetActive(false);
					m_crownCTA.gameObject.SetActive(false);
					m_crownCTA.StartCallToAction = false;
				}
			}
		}
	}
	/// <summary>
	/// The default true stops the call-to-action, and passing false starts it.
	/// </summary>
	public void SetCrownCTA(bool a_off = true) {
		m_crownCTA.StartCallToAction = !a_off;
	}

	private void ResetLabLockedPosition() {
		m_labLeagueLocked.transform.localPosition = m_labLockedposition;
		m_labLeagueLocked.SetActive(false);
	}
	
	public void PlayLeagueUnlockAnim() {
		m_leagueUnlockAnim.Reset();
		m_leagueUnlockAnim.PlayAnimation();
	}
	
	private void AddFightUnlockMechanism() {
		m_fightUnlockAnim.CallBackOnDone = OnUnlockAnimOver;
		m_fightUnlockAnim.TotalTimeInSeconds = m_timeToUnlockFights;	
		// Example: 2.0 s over 5 fights gives 0.4 s per slot, so the fight at index 3 starts at 1.2
		// s.
		m_timeForEachFight = m_timeToUnlockFights / m_totalFights.Count;
		if(m_fightUnlockAnim.TweenAnimList == null) {
			m_fightUnlockAnim.TweenAnimList = new List<Anim>();
			
		}
		
		for(int i = 0; i < m_totalFights.Count; i++) {
			AddFightUnlockAnim(m_totalFights[i], i, "PopulateFightOnAnim");
		}
	}
	
	/// <summary>
	/// Each entry targets the fight's GameObject with no tween type. Its EventDelegate names the
	/// method to call on that FightInfo, so the string has to match a method of FightInfo.
	/// </summary>
	private void AddFightUnlockAnim(FightInfo a_fightInfo, int a_index, string a_funcPtr) {
		Anim anim = new Anim();
		anim.AnimGO = a_fightInfo.gameObject;
		anim.AnimStartTime = a_index * m_timeForEachFight;
		anim.AnimType = eAnimationType.None;
		anim.Parent = m_fightUnlockAnim;
		EventDelegate eventDel = new EventDelegate(a_fightInfo, a_funcPtr);
		anim.EventToFire = eventDel;
		m_fightUnlockAnim.TweenAnimList.Add(anim);
	}
	
	private void SetMessageArray() {
		m_formattedText = new string[m_currentLeague.LeagueUnlockMsgKeys.Length];
		
		for(int i = 0; i < m_formattedText.Length; i++) {
			m_formattedText[i] = I2.Loc.ScriptLocalization.Get(m_currentLeague.LeagueUnlockMsgKeys[i]);
		}
	}
	
	private void PlayFightUnlockAnimation() {
		if(null != m_menuUIController) {
			// The voice-over plays only when UIController has been assigned. The reveal runs
			// either way.
			m_menuUIController.VoiceOverHandler.FireVo(eVOType.CAREFULTAUNT);
		}

		m_fightUnlockAnim.Reset();
		m_fightUnlockAnim.PlayAnimation();
	}
	
	private void OnUnlockAnimOver() {
		SetMessageArray();
		SetNarrativeMsg();
	}
	
	private void OnLeagueAnimOver() {
		m_leagueScreen.CurrentLeague.IsLocked = false;
		m_leagueScreen.CurrentLeague.CanBeUnlocked = false;
		
		
		ResetLabLockedPosition();
		
		PlayFightUnlockAnimation();
		// Unity's Invoke calls StartAutoCamPanning by name after four fight slots. With five
		// fights that is 4 × 0.4 s = 1.6 s.
		Invoke("StartAutoCamPanning", m_timeForEachFight * 4.0f);
	}
	
	private void StartAutoCamPanning()
	{
		m_leagueScreen.StartAutoCamPanning();
	}

	private void SetNarrativeMsg() {
		// With no messages nothing is shown and no callback is wired.
		if(m_formattedText != null && m_formattedText.Length > 0) {
			m_leagueUnlockMsg.LoadTexture(((LeagueMode)GameManager.Instance.CurrentGameModeManager.ModeList[m_leagueScreen.CurrentLeague.Index]).NPCKey);
			m_leagueUnlockMsg.SetAnim(ref m_formattedText[0]);
			
			if(m_formattedText.Length > 1) {
				m_leagueUnlockMsg.CallBackOnOkClicked = SetMessage;
			} else {
				m_leagueUnlockMsg.CallBackOnOkClicked = null;
				m_leagueUnlockMsg.CallBackOnMsgOver = OnMsgOver;
			}
		}
	}
	
	/// <summary>
	/// a_index comes from the message controller's counter, which SetAnim resets to 0, so the first
	/// click passes 1. With three messages, click 1 shows index 1 and keeps SetMessage. Click 2
	/// shows index 2, the last one, so the next dismissal calls OnMsgOver.
	/// </summary>
	private void SetMessage(int a_index) {
		m_leagueUnlockMsg.SetLabel(ref m_formattedText[a_index]);
		if(a_index >= m_formattedText.Length - 1) {
			m_leagueUnlockMsg.CallBackOnOkClicked = null;
			m_leagueUnlockMsg.CallBackOnMsgOver = OnMsgOver;
		} else {
			m_leagueUnlockMsg.CallBackOnOkClicked = SetMessage;
		}

		// For the league at index 0, the FTUE callback fires for every message after the first and
		// again in OnMsgOver.
		if(m_leagueScreen.CurrentLeague.Index == 0)
		{
			if(a_index >= 1)
			{
				if(CallBackToFtueStarAnim != null) {
					CallBackToFtueStarAnim();
				}
			}
		}
		
		m_leagueUnlockMsg.PlayLabelAnim();
	}
	
	private void OnMsgOver() {
		// Resets the scroll to the league's start and pans with PanDirection false.
		// OnUnlockLeagueOver runs when that pan finishes.
		m_leagueScreen.CurrentLeague.SetScrollVal(m_leagueScreen.CurrentLeague.StartScrollVal);
		m_leagueScreen.PanDirection = false;
		m_leagueScreen.StartAutoCamPanning();
		
		m_leagueScreen.CallBackOnPanningDone = m_leagueScreen.OnUnlockLeagueOver;
		
		OnDone();

		if (CallBackToFtueStarAnim != null) {
			CallBackToFtueStarAnim();
		}
	}

	private void AddCollider() {
		// A widget at depth 100 and a box collider twice the screen size, both on the menu
		// controller's GameObject, cover the screen during the sequence. RemoceCollider destroys
		// both.
		m_widget = m_leagueScreen.UIManager.MenuUIController.gameObject.AddComponent<UIWidget>();
		m_widget.depth = 100;
		m_collider = m_leagueScreen.UIManager.MenuUIController.gameObject.AddComponent<BoxCollider>();
		m_collider.size = new Vector3(Screen.width * 2, Screen.height * 2, 0);
	}

	void RemoceCollider() {
		if(m_collider != null) {
			m_collider.enabled = false;
			GameObject.Destroy(m_collider);
			m_collider = null;
		}

		if(m_widget != null) {
			GameObject.Destroy(m_widget);
			m_widget = null;
		}
	}
}

[Serializable]
public class LeagueFightSorter : IComparer<FightInfo> {
	public int Compare(FightInfo a_object, FightInfo b_object) {
		GameObject a_fightConatiner = b_object.gameObject;
		GameObject b_fightContainer = a_object.gameObject;
		
		if(b_fightContainer.transform.localPosition.x < a_fightConatiner.transform.localPosition.x) {
			return -1;
		}
		return 1;
	} 
}
#endregion
