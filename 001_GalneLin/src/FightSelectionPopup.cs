/*
 * Fills the pre-fight popup from GameManager.Instance.CurrentFightMode: the NPC picture, the
 * sunshine state, a win/lose bar plus one bar per secondary objective, the description, and the
 * boss or grind variant with its play-button lock. The owner calls RegisterPlayCallBack and then
 * PopulateScreen. PopulateScreen stores the menu controller that OnPlayClick, SetAudioSettings and
 * OnDestroy rely on. On the league selection screen, SetAudioSettings switches the league audio
 * state off and OnDestroy switches it back on. OnDestroy also unloads the NPC texture that was
 * loaded on populate.
 */
using UnityEngine;
using System.Collections.Generic;
using GalneLin;
public class FightSelectionPopup : RG.POPUP.PopUp {
	public enum eFightPopup
	{
		WinLose,
		SecObj1,
		SecObj2,
		SecObj3
	}
	
	[SerializeField] private UILabel m_fightDescText;
	[SerializeField] private UILabel m_grindFightLabel;
	
	[SerializeField] private UITexture m_npc;
	
	[SerializeField] private Color m_bulletChallangeUncompleteColor;
	
	[SerializeField] private Color m_bulletChallengeCompleteColor;
	
	[SerializeField] private Color m_tickColor;
	
	[SerializeField] private Color m_fontChallengeComplete;

	[SerializeField] private Color m_fontChallengeUnComplete;
	
	[SerializeField] private Color m_fontGoldCurrency;
	
	[SerializeField] private Color m_fontSilverCurrency;
	
	[SerializeField] private Color m_challngeCompleteBgColor;
	
	/// <summary>
	/// Index 0 holds the win/lose bar. Indexes 1 onward hold one bar for each secondary objective
	/// of the current fight, in the dictionary's enumeration order.
	/// </summary>
	[SerializeField] private ChallengeBarHandler[] m_challengeBarHandler;
	
	[SerializeField] private GameObject m_sunshineEmpty;
	
	[SerializeField] private GameObject m_sunshineCollected;
	
	[SerializeField] private GameObject m_knucklesOnlyIndicator;

	[SerializeField] private GameObject m_bossRoot;
	
	[SerializeField] private UILabel m_bossName;
	
	[SerializeField] private UILabel m_bossConditionLabel;

	[SerializeField] private UIGrid m_knucklesAndSunshineGrid;

	public UIButton m_playBtn;
	
	public UILabel m_playLabel;
	
	[SerializeField] private CallToAction m_cta;

	public float m_currencyRewardScale;
	
	/// <summary>
	/// OnPlayClick invokes this once and then clears it, so a second tap cannot fire it again.
	/// </summary>
	private MyDelegates.DelegateVoid m_playClicked;

	private MainMenuUIController m_menuUIController;


	/// <summary>
	/// DisableBtn applies this alpha to the play label when a boss fight is locked.
	/// </summary>
	public float m_playAlphaInDisableState = 0.25f;

	public override void Start ()
	{
		base.Start ();
		SetClosPopUpOnTap();
	}

	void OnEnable()
	{
		// The grid is repositioned on every enable so its layout follows the current state of the
		// indicators inside it.
		m_knucklesAndSunshineGrid.Reposition();
	}

	public override void Update()
	{
		base.Update();
	}
	
	public void RegisterPlayCallBack(MyDelegates.DelegateVoid a_delegate)
	{
		m_playClicked = a_delegate;
	}

	public void PopulateScreen(MainMenuUIController a_uiController)
	{
		m_menuUIController = a_uiController;
		
		// This must be set before LoadTexture, which reads the current fight's NPC key through it.
		m_myGameManager = GameManager.Instance;

		LoadTexture();
		
		SetSunshine();
		
		PopulateMyChallenges();
		
		SetFightBasicInfo();
		
		SetPopUPByFightType();
		
		// Call to action has been removed
		StartCTA();
		
		SetAudioSettings();


		// The grid is laid out again because SetSunshine and SetPopUPByFightType have just toggled
		// the objects inside it.
		m_knucklesAndSunshineGrid.Reposition();
	}

	/// <summary>
	/// SetFightWinLose fills bar 0 first. Each secondary objective then counts as complete when
	/// ObjCollection holds a count above zero for its key; a missing key leaves count at 0 and
	/// produces the incomplete bar. The bar array must be longer than the number of objectives.
	/// </summary>
	private void PopulateMyChallenges()
	{
		int barCount = 0;
		
		SetFightWinLose();
		
		Dictionary<string, int> completedObjectives = GameManager.Instance.CurrentFightMode.ObjCollection;
		
		Dictionary<string, SecondaryObjective> secObjMap = GameManager.Instance.SecObjMgr.CollectionCurrentFightSecObj;

		foreach(KeyValuePair<string, SecondaryObjective> item in secObjMap)
		{
			int count =0;

			completedObjectives.TryGetValue(item.Key, out count);
			
			if(count>0)
			{
				m_challengeBarHandler[1 + barCount].SetChallengeCOmpleteBar(
					m_currencyRewardScale,
					item.Value, 
					count, 
					m_bulletChallengeCompleteColor,
					m_tickColor,
					m_fontChallengeComplete,
					m_fontSilverCurrency,
					m_fontGoldCurrency);
				
				m_challengeBarHandler[1 + barCount].
					SetChallengeCompleteAttemptStatus(m_challngeCompleteBgColor, true, false);
			}
			else
			{
				m_challengeBarHandler[1 + barCount].SetChallengeInCompleteBar(m_currencyRewardScale
				                                                             ,item.Value, 
				                                                             m_bulletChallangeUncompleteColor,
				                                                             m_fontChallengeUnComplete,
				                                                             m_fontSilverCurrency,
				                                                             m_fontGoldCurrency);
			}
			
			barCount++;
		}
		
		
		// handling remaining bars
		for(int count = barCount+1; count < m_challengeBarHandler.Length; count++)
		{
			m_challengeBarHandler[count].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Bar 0 is always set through SetWonBar. A finished fight gets the complete colours and the
	/// complete background status; an unfinished one gets the incomplete colours and no status
	/// call.
	/// </summary>
	private void SetFightWinLose()
	{
		FightModeBase fightMode = GameManager.Instance.CurrentFightMode;
		
		if(fightMode.IsFinished)
		{
			m_challengeBarHandler[0].SetWonBar(m_currencyRewardScale,fightMode, 
			                                   m_bulletChallengeCompleteColor, 
			                                   m_tickColor, 
			                                   m_fontChallengeComplete,
			                                   m_fontGoldCurrency,
			                                   m_fontSilverCurrency);
			
			m_challengeBarHandler[0].SetChallengeCompleteAttemptStatus(m_challngeCompleteBgColor, true, false);
		}
		else
		{
			m_challengeBarHandler[0].SetWonBar(m_currencyRewardScale, fightMode, 
			                                   m_bulletChallangeUncompleteColor, 
			                                   m_tickColor,
			                                   m_fontChallengeUnComplete,
			                                   m_fontGoldCurrency,
			                                   m_fontSilverCurrency);
		}
	}

	private void SetFightBasicInfo()
	{
		FightModeBase fightMode = GameManager.Instance.CurrentFightMode;

		m_fightDescText.text = I2.Loc.ScriptLocalization.Get(fightMode.DescriptionText);
	}

	/// <summary>
	/// The boss root and grind label are hidden first, so a fight that is neither grind nor boss
	/// shows neither. Only the boss branch touches the play button. The knuckles-only indicator
	/// shows only when KnucklesOnly is YES.
	/// </summary>
	private void SetPopUPByFightType()
	{
		FightModeBase fightMode = GameManager.Instance.CurrentFightMode;

		m_bossRoot.SetActive(false);
		
		m_grindFightLabel.gameObject.SetActive(false);

		if(fightMode.FightType == eFightType.GRIND_FIGHT)
		{
			SetGrindFight();
		}
		else if(fightMode.FightType == eFightType.BOSS_FIGHT)
		{
			SetBossFight();
		}

		if(fightMode.KnucklesOnly == eFightEquipmentPermission.YES)
		{
			m_knucklesOnlyIndicator.SetActive(true);
		}
		else{
			m_knucklesOnlyIndicator.SetActive(false);
		}
	}
	
	/// <summary>
	/// Play is enabled only when the player has at least StarsToUnlock stars and at least
	/// ReqSunShine collected sunshine. Otherwise the lock message gets the star requirement as {0}
	/// and the localized boss name as {1}. Example: StarsToUnlock 12 with 9 stars collected locks
	/// the fight.
	/// </summary>
	private void SetBossFight()
	{
		FightModeBase fightMode = GameManager.Instance.CurrentFightMode;
		
		if( fightMode.StarsToUnlock <= GameManager.Instance.PlayerProfile.StarsCollected
		   && fightMode.ReqSunShine <= GameManager.Instance.PlayerProfile.SunShine.Collected)
		{
			m_bossConditionLabel.gameObject.SetActive(false);	
			EnableButton(m_playBtn,m_playLabel);
		}
		else
		{
			string bossName = I2.Loc.ScriptLocalization.Get(fightMode.OppZombieConfig.MyZombie.Name);
			string messege = I2.Loc.ScriptLocalization.Get("KEY_BOSS_FIGHT_LOCK_MSG");
			
			m_bossConditionLabel.text = string.Format(messege,fightMode.StarsToUnlock,bossName);
			DisableBtn(m_playBtn, m_playLabel);
		}
		
		m_bossRoot.SetActive(true);

		m_bossName.text = I2.Loc.ScriptLocalization.Get(fightMode.OppZombieConfig.MyZombie.Name).ToUpper();
		
		m_grindFightLabel.gameObject.SetActive(false);		
	}
	

	private void SetGrindFight()
	{
		m_grindFightLabel.gameObject.SetActive(true);
		m_bossRoot.SetActive(false);
	}
	
	public void OnCloseClick()
	{
	}

	/// <summary>
	/// The voice line plays only if a menu controller was passed to PopulateScreen. The popup
	/// closes whether or not a callback was registered.
	/// </summary>
	public void OnPlayClick()
	{
		if(null != m_menuUIController)
		{
			m_menuUIController.VoiceOverHandler.FireVo(eVOType.MARVELOUS);
		}

		if(m_playClicked!= null)
		{
			m_playClicked();
			
			m_playClicked = null;
		}
		
		Close();
	}

	/// <summary>
	/// Both sunshine objects stay hidden when SunshineBonus is zero or less. Otherwise exactly one
	/// shows: the collected one if IsSunShineCollected is set, the empty one if not.
	/// </summary>
	private void SetSunshine()
	{
		FightModeBase fightMode = GameManager.Instance.CurrentFightMode;
		
		if(fightMode.SunshineBonus > 0)
		{
			if(fightMode.IsSunShineCollected)
			{
				m_sunshineCollected.SetActive(true);
				m_sunshineEmpty.SetActive(false);
				return;
			}
			
			m_sunshineCollected.SetActive(false);
			m_sunshineEmpty.SetActive(true);
			return;
		}
		
		m_sunshineCollected.SetActive(false);
		m_sunshineEmpty.SetActive(false);
	}

    public void StartCTA(bool a_flag = false) {
		m_cta.StartCallToAction = a_flag;
	}


	 /// <summary>
	 /// This reverses SetAudioSettings while the menu is still in league selection. The NPC texture
	 /// is unloaded on every destroy.
	 /// </summary>
	 void OnDestroy () 
	{
		if(null != m_menuUIController
		   && m_menuUIController.MenuManager.StateMachine.CurrentState == eMenuStates.LEAGUE_SELECTION)
		{
			LeagueSelectionScreen leagueScr = m_menuUIController.GetGameObjectForState(eMenuStates.LEAGUE_SELECTION).GetComponent<LeagueSelectionScreen>();

			leagueScr.AudioPLListController.ToggleLeagueState(true);
		
		}
		 
		UnloadTexture();
	}

	private void LoadTexture()
	{
		m_npc.mainTexture = AssetBundles.LoadResource(StringIdentifier.GetNPCPath(m_myGameManager.CurrentFightMode.NPCKey),typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// Clearing mainTexture after UnloadAsset stops the UITexture from referencing the unloaded
	/// asset.
	/// </summary>
	private void UnloadTexture()
	{
		Resources.UnloadAsset(m_npc.mainTexture);
		m_npc.mainTexture = null;		
	}

	private void SetAudioSettings()
	{
		if(null != m_menuUIController
		   && m_menuUIController.MenuManager.StateMachine.CurrentState == eMenuStates.LEAGUE_SELECTION)
		{
			LeagueSelectionScreen leagueScr = m_menuUIController.GetGameObjectForState(eMenuStates.LEAGUE_SELECTION).GetComponent<LeagueSelectionScreen>();
			
			leagueScr.AudioPLListController.ToggleLeagueState(false);
		}
	}

	/// <summary>
	/// The BoxCollider is switched off so the button stops receiving taps, with the object and
	/// component cycled off and on around that change. The label fades to m_playAlphaInDisableState
	/// even when no BoxCollider exists.
	/// </summary>
	private void DisableBtn(UIButton a_button, UILabel a_label)
	{
		BoxCollider boxCollider = a_button.gameObject.GetComponent<BoxCollider>();

		if(boxCollider != null)
		{
			a_button.gameObject.SetActive(false);
			a_button.enabled = false;
			boxCollider.enabled = false;
			a_button.enabled = true;
			a_button.gameObject.SetActive(true);
		}
		
	
		Color currentColor = new Color(a_label.color.r,a_label.color.g,a_label.color.b,m_playAlphaInDisableState);
		a_label.color = currentColor;
	}

	
	/// <summary>
	/// Re-enables the collider of every UIButton on the object, cycling each component off and on,
	/// then resets the label alpha while keeping its RGB.
	/// </summary>
	private void EnableButton(UIButton a_button, UILabel a_label)
	{
		UIButton [] btnArr = a_button.gameObject.GetComponents<UIButton>();

		for(int i =0 ; i < btnArr.Length ; i++)
		{
			btnArr[i].enabled = false;
			btnArr[i].collider.enabled = true;
			btnArr[i].enabled = true;

		}
		
		Color currentColor = new Color(a_label.color.r,a_label.color.g,a_label.color.b,255);
		a_label.color = currentColor;
	}
}
