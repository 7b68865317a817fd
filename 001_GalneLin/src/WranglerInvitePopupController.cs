/*
 * Invitation popup for a fight gated by wrangler level, built by SetPopUp from the current fight
 * mode. A finished fight shows only the completed message. An unfinished fight shows the scaled
 * reward plus either the lock message, when the player's wrangler level is below ReqWranglerLevel,
 * or the fight description and the play button. Play runs the callback given to SetPopUp and then
 * closes.
 */
using UnityEngine;
using System;
using GalneLin;

public class WranglerInvitePopupController : RG.POPUP.PopUp 
{

	[SerializeField] private UILabel m_labReward;
	
	[SerializeField] private UISprite m_rewardCurrencyIcon;
	
	[SerializeField] private UITexture m_npc;
	
	[SerializeField] private UILabel m_labLockMsg;
	
	[SerializeField] private UILabel m_labFightInfo;
	
	[SerializeField] private UIButton m_btnPlay;
	
	[SerializeField] private GameObject m_labCompletedGo;

	[SerializeField] private GameObject m_rewardGo;
	
	public float m_currencyRewardScale;
	
	private FightModeBase m_currentFight;
	
	private bool m_isWranglerFightLocked;
	
	private MyDelegates.DelegateVoid m_moveToFight;
	
	public Vector3 m_characterSpecificTransform;

	private string m_wranglerInvite_completed_msg = "KEY_WRANGLER_INVITE_COMPLETE_MSG";
	
	public override void Start()
	{
		base.Start();
		SetClosPopUpOnTap();
	}
	
	void OnDestroy () 
	{
		m_moveToFight = null;
	}

	public void SetPopUp(MyDelegates.DelegateVoid a_moveToFight)
	{
		m_currentFight = GameManager.Instance.CurrentFightMode;
		
		m_myGameManager = GameManager.Instance;
		
		m_moveToFight = a_moveToFight;

		// Reaching the required level unlocks the fight. Example: with ReqWranglerLevel 3, level 3
		// unlocks and level 2 locks.
		if(m_currentFight.ReqWranglerLevel <= 
		   (int)GameManager.Instance.PlayerProfile.WranglerInfo.WranglerLevel)
		{
			m_isWranglerFightLocked = false;
		}
		else
		{
			m_isWranglerFightLocked = true;
		}
		
		PopulatePopUp();
	}
	
	
	private void PopulatePopUp()
	{
		// A finished fight hides the reward and play button whatever the lock state.
		if(m_currentFight.IsFinished)
		{
			m_rewardGo.SetActive(false);
			m_labLockMsg.gameObject.SetActive(true);
			
			m_labLockMsg.text = I2.Loc.ScriptLocalization.Get(m_wranglerInvite_completed_msg)
				;
			
			m_labFightInfo.gameObject.SetActive(false);
			
			m_labCompletedGo.SetActive(true);
			
			m_btnPlay.gameObject.SetActive(false);
		}
		else
		{
			
			SetCommonTextOnScreen();
			
			m_labCompletedGo.SetActive(false);
			
			if(m_isWranglerFightLocked)
			{
				SetLockMsgOnScreen();
				m_btnPlay.gameObject.SetActive(false);
			}
			else
			{
				m_labLockMsg.gameObject.SetActive(false);
				m_labFightInfo.gameObject.SetActive(true);
				
				m_labFightInfo.text = I2.Loc.ScriptLocalization.Get(m_currentFight.DescriptionText)
					;
				
				m_btnPlay.gameObject.SetActive(true);
			}
		}
	}
	
	private void SetLockMsgOnScreen()
	{
		m_labLockMsg.gameObject.SetActive(true);
		m_labFightInfo.gameObject.SetActive(false);
		
		string lockMsg = I2.Loc.ScriptLocalization.Get("KEY_WRANGLER_FIGHT_LOCK_MSG");
		
		// The lock message receives the required wrangler level as {0}.
		m_labLockMsg.text = string.Format(lockMsg,m_currentFight.ReqWranglerLevel);
	}
	
	/// <summary>
	/// Gold is shown when the win reward has positive gold, otherwise silver, multiplied by
	/// GetRewardMultiplier for FightWins. Example: 50 gold with a multiplier of 2 shows "100" with
	/// the cash icon. The icon is made pixel perfect and then scaled in x and y by
	/// m_currencyRewardScale.
	/// </summary>
	private void SetCommonTextOnScreen()
	{
		string text;
		
		if((int)m_currentFight.RewardOnWin.CurrencyReward.GoldCoins > 0)
		{
			text = ((int)m_currentFight.RewardOnWin.CurrencyReward.GoldCoins 
			        * GameManager.Instance.GetRewardMultiplier(m_currentFight.FightWins)).
				ToString();
			
			m_rewardCurrencyIcon.spriteName = "cash_topbar_icon";
		}
		else
		{
			text = ((int)m_currentFight.RewardOnWin.CurrencyReward.SilverCoins
			        * GameManager.Instance.GetRewardMultiplier(m_currentFight.FightWins)).
				ToString();
			
			m_rewardCurrencyIcon.spriteName = "coin_topbar_icon";
		}
		
		m_labReward.text = text.ToUpper();
		
		
		m_rewardCurrencyIcon.MakePixelPerfect();
		
		m_rewardCurrencyIcon.transform.localScale 
			= new Vector3(m_currencyRewardScale,m_currencyRewardScale,1);
	}

	public void OnPlayCLicked()
	{
		// The callback runs before Close.
		if(m_moveToFight != null)
		{
			m_moveToFight();
		}
		
		Close();
	}
	
	private void LoadTexture()
	{
		m_npc.mainTexture = AssetBundles.LoadResource(StringIdentifier.GetNPCPath(m_myGameManager.CurrentFightMode.NPCKey),typeof(Texture)) as Texture;
	}
	
	private void UnloadTexture()
	{
		Resources.UnloadAsset(m_npc.mainTexture);
		m_npc.mainTexture = null;		
	}
}
