/*
 * Shows the pre-fight popup for the game manager's current fight, with an NPC texture, boss name,
 * description, currency reward and a play button. SetPopUp must be called before the popup is
 * used. It loads the texture, stores the play callback, decides whether a boss fight is locked and
 * then fills the widgets through PopulatePopUp. A locked fight shows a lock message and a dimmed,
 * unclickable play button. Pressing play runs the stored callback and closes the popup, and
 * destroying the popup releases the texture and the callback.
 */
using UnityEngine;

public class BossFightPopupController : RG.POPUP.PopUp 
{
	[SerializeField]
	private UITexture m_textureNpc;

	[SerializeField]
	private UILabel m_labBossName;
	
	[SerializeField]
	private UILabel m_labReward;

	[SerializeField]
	private UILabel m_labFightInfo;

	[SerializeField]
	private UILabel m_labLockMsg;

	[SerializeField]
	private UIButton m_btnPlay;

	[SerializeField]
	private UILabel m_labBtnPlay;

	[SerializeField]
	private UISprite m_rewardCurrencyIcon;

	/// <summary>
	/// Alpha given to the play label's color while the button is disabled.
	/// </summary>
	[SerializeField]
	private int m_playDisableAlpha;

	/// <summary>
	/// Uniform x and y scale for the reward icon, applied after the icon is resized to its sprite's
	/// native size.
	/// </summary>
	public float m_currencyRewardScale;

	private FightModeBase m_currentFight;

	private bool m_isBossFightLocked;

	private MyDelegates.DelegateVoid m_moveToFight;
	
	// Use this for initialization
	public override void Start() 
	{
		base.Start ();
	}

	void OnDestroy()
	{
		UnloadTexture ();
		m_moveToFight = null;
	}

	public void SetPopUp(MyDelegates.DelegateVoid a_moveToFight)
	{
		// The manager is stored before LoadTexture, because LoadTexture reads the current fight
		// through this field.
		m_myGameManager = GalneLin.GameManager.Instance;
		m_currentFight = GalneLin.GameManager.Instance.CurrentFightMode;
		LoadTexture ();

		m_moveToFight = a_moveToFight;
		// The lock is only evaluated for boss fights. A boss fight unlocks when both the collected
		// stars and the collected sunshine reach the fight's requirements, so 12 required and 12
		// collected counts as met. For any other fight type the flag keeps its previous value,
		// which is false on a new popup.
		if (m_currentFight.FightType == eFightType.BOSS_FIGHT) 
		{
			if (m_currentFight.StarsToUnlock <= GalneLin.GameManager.Instance.PlayerProfile.StarsCollected && 
				m_currentFight.ReqSunShine <= GalneLin.GameManager.Instance.PlayerProfile.SunShine.Collected) 
			{
				m_isBossFightLocked = false;
			} 
			else 
			{
				m_isBossFightLocked = true;
			}
		}
		PopulatePopUp ();
	}
	
	private void PopulatePopUp()
	{
		SetCommonTextOnScreen ();

		if (m_isBossFightLocked) 
		{
			SetLockMsgOnScreen();
			DisableBtn(m_btnPlay, m_labBtnPlay);
		} 
		else 
		{
			m_labLockMsg.gameObject.SetActive(false);
			EnableButton(m_btnPlay, m_labBtnPlay);
		}
	}

	private void SetLockMsgOnScreen()
	{
		m_labLockMsg.gameObject.SetActive (true);
		string l_lockMsgBase = I2.Loc.ScriptLocalization.Get ("KEY_BOSS_FIGHT_LOCK_MSG");
		string l_zombieName = I2.Loc.ScriptLocalization.Get(m_currentFight.OppZombieConfig.MyZombie.Name);
		// The localized template gets the required star count as argument 0 and the localized boss
		// name as argument 1.
		m_labLockMsg.text = string.Format (l_lockMsgBase, m_currentFight.StarsToUnlock, l_zombieName);
	}

	private void SetCommonTextOnScreen()
	{
		SetReward ();
		m_labBossName.text = I2.Loc.ScriptLocalization.Get (m_currentFight.OppZombieConfig.MyZombie.Name).ToUpper (); 
		m_labFightInfo.text = I2.Loc.ScriptLocalization.Get (m_currentFight.DescriptionText); 
	}

	private void SetReward()
	{
		string l_rewardText;
		// Gold takes precedence. A positive gold reward is shown with the cash icon; otherwise the
		// silver amount is shown with the coin icon, even when it is zero.
		if (m_currentFight.RewardOnWin.CurrencyReward.GoldCoins > 0) 
		{
			l_rewardText = I2.Loc.ScriptLocalization.Get("KEY_REWARD") + " " + m_currentFight.RewardOnWin.CurrencyReward.GoldCoins;	
			m_rewardCurrencyIcon.spriteName = "cash_topbar_icon";
		} 
		else 
		{
			l_rewardText = I2.Loc.ScriptLocalization.Get("KEY_REWARD") + " " + m_currentFight.RewardOnWin.CurrencyReward.SilverCoins;
			m_rewardCurrencyIcon.spriteName = "coin_topbar_icon";
		}

		m_labReward.text = l_rewardText.ToUpper();

		// Resizing to the new sprite's native size comes first, so the configured scale is applied
		// on top of it.
		m_rewardCurrencyIcon.MakePixelPerfect ();
		m_rewardCurrencyIcon.transform.localScale = new Vector3 (m_currencyRewardScale,m_currencyRewardScale,1);
	}
	
	public void OnPlayCLicked()
	{
		// The callback runs before Close, while the popup still exists.
		if (m_moveToFight != null) 
		{
			m_moveToFight();	
		}
		Close ();
	}

	private void DisableBtn(UIButton a_button, UILabel a_label)
	{
		// Every UIButton on the button's object is changed, not only the one passed in.
		UIButton[] l_buttons = a_button.gameObject.GetComponents<UIButton>();
		
		for(int i = 0; i < l_buttons.Length; i++)
		{
			// Disabling and re-enabling each component around the collider change makes its enable
			// logic run again with the new collider state. With the collider off, the button no
			// longer receives clicks.
			l_buttons[i].enabled = false;
			l_buttons[i].collider.enabled = false;		
			l_buttons[i].enabled = true;
			
		}
		
		Color l_newCol = new Color (a_label.color.r, a_label.color.g, a_label.color.b, m_playDisableAlpha);
		a_label.color = l_newCol;
	}
	
	private void EnableButton(UIButton a_button,UILabel a_label)
	{
		UIButton[] l_buttons = a_button.gameObject.GetComponents<UIButton>();
		
		for(int i = 0; i < l_buttons.Length; i++)
		{
			l_buttons[i].enabled = false;
			// This is the same toggle as in DisableBtn, here turning the collider back on so the
			// button takes clicks again.
			l_buttons[i].collider.enabled = true;		
			l_buttons[i].enabled = true;
		}
		
		Color l_newCol = new Color (a_label.color.r, a_label.color.g, a_label.color.b, 255);
		a_label.color = l_newCol;
	}

	private void LoadTexture()
	{
		// The NPC image is loaded by the current fight's NPC key, through the path that
		// StringIdentifier builds. The cast yields null if the loaded object is not a Texture.
		m_textureNpc.mainTexture = (AssetBundles.LoadResource(StringIdentifier.GetNPCPath(m_myGameManager.CurrentFightMode.NPCKey), typeof(Texture)) as Texture);	
	}
	
	private void UnloadTexture()
	{
		// Unloads the texture set by LoadTexture and clears the reference so the widget no longer
		// points at it.
		Resources.UnloadAsset (m_textureNpc.mainTexture);
		m_textureNpc.mainTexture = null;
	}
}
