/*
 * Drives one challenge row on a result or challenge screen: background tints, a circle and tick,
 * the challenge text, a currency reward with its icon, a completed label and a row of stars.
 * SetWonBar shows the main fight's win reward. SetChallengeCOmpleteBar and
 * SetChallengeInCompleteBar show a secondary objective. SetChallengeCompleteAttemptStatus overlays
 * a tinted full background for the attempt's outcome. Stars fill from the last array element
 * backwards, so the star reward decides how many trailing stars stay visible, and the rest are
 * made transparent.
 */
using UnityEngine;


public class ChallengeBarHandler : MonoBehaviour 
{
	[SerializeField]
	private UISprite m_spr0;

	[SerializeField]
	private UISprite m_spr1;

	[SerializeField]
	private UISprite m_spr2;

	[SerializeField]
	private UISprite m_spr3;

	[SerializeField]
	private UISprite m_sprFullBg;

	[SerializeField]
	private UISprite m_spr_circle;

	[SerializeField]
	private UISprite m_spr_tick;

	[SerializeField]
	private UILabel m_challengeInfo;
		
	[SerializeField]
	private GameObject m_rewardRoot;

	[SerializeField]
	private UILabel m_rewardLabel;

	[SerializeField]
	private UISprite m_rewardTypeIcon;

	[SerializeField]
	private UILabel m_labCompleted;

	/// <summary>
	/// The setter methods fill these stars starting from the last element.
	/// </summary>
	[SerializeField]
	public ChallengeBarStar[] m_challengeBarStar;

	// Use this for initialization
	void Start () 
	{	

	}

	/// <summary>
	/// Gold takes precedence over silver, and the multiplier is applied before the result is
	/// truncated to an integer, so 15 gold at 1.5 shows 22. The icon changed is always
	/// m_rewardTypeIcon, whichever label is passed.
	/// </summary>
	private void SetLabelOnCurrencyCheck(float a_currencyRewardScale, UILabel a_label,GalneLin.CurrencyHolder a_currency,
	                               Color32 a_gold,Color32 a_silver, float a_rewardMultiplier = 1f)
	{
		if (a_currency.GoldCoins > 0) 
		{
			a_label.color = a_gold;
			a_label.text = ((int)(a_currency.GoldCoins * a_rewardMultiplier)).ToString();
			m_rewardTypeIcon.spriteName = "cash_topbar_icon";
		} 
		else 
		{
			a_label.color = a_silver;
			a_label.text = ((int)(a_currency.SilverCoins * a_rewardMultiplier)).ToString();
			m_rewardTypeIcon.spriteName = "coin_topbar_icon";
		}

		m_rewardTypeIcon.MakePixelPerfect ();
		m_rewardTypeIcon.transform.localScale = new Vector3 (a_currencyRewardScale,a_currencyRewardScale,1);
	}

	public void SetWonBar(float a_currencyRewardScale, 
	                      FightModeBase a_base ,Color32 a_circleColor,Color32 a_tickColor,Color32 a_fontCol,
	                      Color32 a_fontGold, Color32 a_fontSilver, bool a_isAfterMatch  = true)
	{
		m_spr_circle.color = a_circleColor;
		m_rewardLabel.color = a_fontCol;
		m_challengeInfo.color = a_fontCol;

		m_sprFullBg.gameObject.SetActive (false);

		int l_starReward = a_base.RewardOnWin.StarReward;
		int l_totalStars;

		// A finished fight shows the tick and the completed label and counts all of its star
		// reward as earned. An unfinished fight shows the reward and counts none.
		if (a_base.IsFinished) 
		{
			m_spr_tick.gameObject.SetActive (true);
			m_spr_tick.color = a_tickColor;

			m_rewardRoot.SetActive (false);
			m_labCompleted.gameObject.SetActive (true);

			if (a_base.RewardOnWin.CurrencyReward != null)
			{
				// The game manager computes the multiplier from the fight's win count and from
				// whether this is after a match.
				SetLabelOnCurrencyCheck(a_currencyRewardScale,m_rewardLabel,a_base.RewardOnWin.CurrencyReward,a_fontGold,a_fontSilver,
				                        GalneLin.GameManager.Instance.GetRewardMultiplier(a_base.FightWins, a_isAfterMatch));
			}
			l_totalStars = l_starReward;
		} 
		else 
		{
			m_rewardRoot.SetActive (true);
			m_labCompleted.gameObject.SetActive (false);

			if (a_base.RewardOnWin.CurrencyReward != null) 
			{
				SetLabelOnCurrencyCheck(a_currencyRewardScale,m_rewardLabel,a_base.RewardOnWin.CurrencyReward,a_fontGold,a_fontSilver,
				                        GalneLin.GameManager.Instance.GetRewardMultiplier(a_base.FightWins, a_isAfterMatch));
			}
			m_spr_tick.gameObject.SetActive (false);
			l_totalStars = 0;
		}

		// The loop walks from the last star backwards and uses up one star of reward per step.
		// With three stars, a finished fight and StarReward 2, the last two stars are highlighted
		// and the first is made transparent. If the fight is unfinished, those same two show as
		// normal stars.
		for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
		{
			if(l_starReward > 0)
			{
				if(l_totalStars > 0)
				{
					m_challengeBarStar[i].HighLightStar();
				}
				else
				{
					m_challengeBarStar[i].NormalStar();
				}
				l_totalStars--;
			}
			else
			{
				m_challengeBarStar[i].AlphaBothStar(0);
			}
			l_starReward--;
		}
	}

	public void SetChallengeCOmpleteBar(float a_currencyRewardScale, SecondaryObjective a_obj, int a_starsWon ,Color32 a_circleColor,Color32 a_tickColor,Color32 a_fontCol,
	                                 Color32 a_silverCOl,Color32 a_goldCol)
	{
		m_spr_circle.color = a_circleColor;
		m_rewardLabel.color = a_fontCol;
		m_challengeInfo.color = a_fontCol;

		m_spr_tick.gameObject.SetActive (true);
		m_spr_tick.color = a_tickColor;

		m_challengeInfo.text = I2.Loc.ScriptLocalization.Get(a_obj.TextKeyID);

		if (a_obj.SecObjRewardAvailable.CurrencyReward != null) 
		{
			SetLabelOnCurrencyCheck(a_currencyRewardScale,m_rewardLabel,a_obj.SecObjRewardAvailable.CurrencyReward,a_goldCol,a_silverCOl);
		}

		m_rewardRoot.SetActive (false);
		m_labCompleted.gameObject.SetActive (true);

		// Only object-based and boss fights show stars on objective rows; every other fight type
		// makes all of them transparent.
		if (GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.IN_GAME_OBJECT_BASED && 
		    GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.BOSS_FIGHT)
		{
			for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
			{
				m_challengeBarStar[i].AlphaBothStar(0);
			}
		} 
		else if( a_obj.SecObjRewardAvailable.StarReward != 0)
		{
			// Among the objective's reward stars, the first a_starsWon counted from the end are
			// highlighted and the others are shown plain. With three stars, StarReward 2 and
			// a_starsWon 1, the last star is highlighted, the middle one is normal and the first
			// is transparent. A StarReward of 0 leaves the stars as they were.
			int l_totalStars = a_obj.SecObjRewardAvailable.StarReward;
			
			for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
			{	
				if(l_totalStars > 0)
				{
					if(a_starsWon > 0)
					{
						m_challengeBarStar[i].HighLightStar();
					}
					else
					{
						m_challengeBarStar[i].NormalStar();
					}
					a_starsWon--;
				}
				else
				{
					m_challengeBarStar[i].AlphaBothStar(0);
				}
				l_totalStars--;
			}
		}
	}
	
	public void SetChallengeInCompleteBar(float a_currencyRewardScale, SecondaryObjective a_obj,Color32 a_circleColor,Color32 a_fontCOl,
	                                      Color32 a_silverCOl, Color32 a_goldCol)
	{
		m_spr_circle.color = a_circleColor;
		m_challengeInfo.color = a_fontCOl;
		m_challengeInfo.text = I2.Loc.ScriptLocalization.Get(a_obj.TextKeyID);
		
		m_spr_tick.gameObject.SetActive (false);
		m_sprFullBg.gameObject.SetActive (false);

		// An incomplete objective always shows its reward and hides the tick, the full background
		// and the completed label.
		m_rewardRoot.SetActive (true);

		if (a_obj.SecObjRewardAvailable.CurrencyReward != null) 
		{
			SetLabelOnCurrencyCheck (a_currencyRewardScale, m_rewardLabel, a_obj.SecObjRewardAvailable.CurrencyReward, a_goldCol, a_silverCOl);
		}
		
		m_labCompleted.gameObject.SetActive (false);

		if (GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.IN_GAME_OBJECT_BASED && 
		    GalneLin.GameManager.Instance.CurrentFightMode.FightType != eFightType.BOSS_FIGHT) 
		{
			for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
			{
				m_challengeBarStar[i].AlphaBothStar(0);
			}
		} 
		else if(a_obj.SecObjRewardAvailable != null)
		{		
			// Counting from the last star, as many stars as the objective's star reward are shown
			// plain and the rest are made transparent.
			int l_totalStars = a_obj.SecObjRewardAvailable.StarReward;
			
			for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
			{	
				if(l_totalStars > 0)
				{
					m_challengeBarStar[i].NormalStar ();
				}
				else
				{
					m_challengeBarStar[i].AlphaBothStar(0);
				}
				l_totalStars--;
			}
		}
	}

	/// <summary>
	/// With the default arguments the first case runs. Completed in this attempt shows the reward
	/// and plain stars without a tick. Completed earlier shows all stars highlighted at 0.4 alpha,
	/// with the tick and the completed label. Not completed shows the reward instead of the label.
	/// The full background is shown and tinted in every case.
	/// </summary>
	public void SetChallengeCompleteAttemptStatus(Color32 a_bgColor, bool a_isChallengeCompleted = true, bool a_isCompletedInThisAttempt = true)
	{
		m_sprFullBg.gameObject.SetActive (true);
		m_sprFullBg.color = a_bgColor;

		if (a_isCompletedInThisAttempt) 
		{
			m_labCompleted.gameObject.SetActive (false);
			m_rewardRoot.SetActive (true);
			m_spr_tick.gameObject.SetActive (false);
			for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
			{	
				m_challengeBarStar[i].NormalStar ();
			}
		} 
		else if(a_isChallengeCompleted) 
		{
			for (int i= m_challengeBarStar.Length -1; i >= 0; i--) 
			{	
				m_challengeBarStar[i].HighLightStar ();
				m_challengeBarStar[i].AlphaBothStar (0.4f);
			}
			m_labCompleted.gameObject.SetActive (true);
			m_rewardRoot.SetActive (false);
			m_spr_tick.gameObject.SetActive (true);
		}
		else
		{
			m_labCompleted.gameObject.SetActive (false);
			m_rewardRoot.SetActive (true);
		}
	}

	/// <summary>
	/// The first two background sprites share one tint.
	/// </summary>
	public void SetBgTint(Color32 a_firstBgColor, Color32 a_secondBgColor, Color32 a_thirdBgColor)
	{
		m_spr0.color = a_firstBgColor;
		m_spr1.color = a_firstBgColor;

		m_spr2.color = a_secondBgColor;

		m_spr3.color = a_thirdBgColor;
	}

	public void SetStarsAlpha(float a_alpha)
	{
		for (int i= 0; i < m_challengeBarStar.Length; i++) 
		{	
			m_challengeBarStar[i].AlphaBothStar(a_alpha);
		}
	}

	/// <summary>
	/// Hides all sprites of each star, including the animated one, through
	/// ChallengeBarStar.SetActive.
	/// </summary>
	public void DisableBothStar()
	{
		for (int i= 0; i < m_challengeBarStar.Length; i++) 
		{	
			m_challengeBarStar[i].SetActive = false;
		}
	}
}
