/*
 * Decides what extra screen follows a fight's result animation. Start hides the league-complete UI
 * and subscribes to the result controller's done callback. OnResultAnimDone unsubscribes and, if a
 * popup is open, waits for it to close before running SetSpecialityScreens. Winning the last fight
 * of a mode in a boss fight marks the league finished. It then either runs NPC messages followed
 * by the league-complete animation, or plays the closing video for the last league. Other results
 * request ad placements and track a loss streak in saved prefs, and the public
 * OnLeagueOverComplete ends the league sequence.
 */
using GalneLin;
using System.Collections.Generic;
using UnityEngine;

public class ResultSpecialityScreenController : MonoBehaviour
{
    public NewResultScreenController m_resultController;
    [SerializeField]
    private LeagueUnlockMsgController m_msgController;
    [SerializeField]
    private GameObject m_leagueOverMsgRoot;
    [SerializeField]
    private AnimationsCustom m_leagueCompletedAnim;
    [SerializeField]
    private TweenPosition m_lastLegueCompleteAnim;
    [SerializeField]
    private GameObject m_leagueOverAnimRoot;
    [SerializeField]
    private UITexture m_npcTexture;
    [SerializeField]
    private UILabel m_leagueNumber;
    [SerializeField]
    private UILabel m_leagueName;
    [SerializeField]
    private GameObject m_leagueCompleteAnimBg;
    [SerializeField]
    private bool m_isSkippable = false;
    /// <summary>
    /// Cached in SetSpecialityScreens and used by the message and animation steps that follow.
    /// </summary>
    private GameManager m_gameManager;

    private void Start()
    {
        m_leagueOverMsgRoot.SetActive(false);

        // Resetting and hiding the animation up front lets OnMsgOver reactivate it and play it
        // from the start.
        m_leagueCompletedAnim.Reset();
        m_leagueCompletedAnim.SetAnimationVisibility();
        m_leagueCompletedAnim.gameObject.SetActive(false);
        // The handler removes itself when it fires, so it reacts to a single result animation.
        m_resultController.CallBackOnResultAnimDone += OnResultAnimDone;
    }

    public void OnResultAnimDone()
    {
        m_resultController.CallBackOnResultAnimDone -= OnResultAnimDone;
        // When a popup is already showing, the speciality screens wait for its OnClosed event
        // instead of opening alongside it.
        if (((MainMenuUIController)m_resultController.CurrentStateBase.MenuController).PopupManager.IsPopUpActive)
        {
            ((MainMenuUIController)m_resultController.CurrentStateBase.MenuController).PopupManager.CurrentPopup.OnClosed += SetSpecialityScreens;

        }
        else
        {
            SetSpecialityScreens();
        }
    }

    private void SetSpecialityScreens()
    {
        m_gameManager = GameManager.Instance;

        List<FightModeBase> fightModes = m_gameManager.CurrentGameMode.AllFights;

        // The league branch needs three things: the current fight is finished, it is the last
        // entry in AllFights, and the player won.
        if ((m_gameManager.CurrentFightMode.IsFinished) && (m_gameManager.CurrentFightMode == fightModes[fightModes.Count - 1])
            && m_gameManager.ScoreMgr.IsWin)
        {
            if (m_gameManager.CurrentFightMode.FightType == eFightType.BOSS_FIGHT)
            {
                // Every league except the last in ModeList gets the NPC message sequence, and the
                // last league plays the closing video. Both paths first check IsFinished on the
                // list entry at Index, so a league that is already finished triggers nothing
                // again.
                if (m_gameManager.CurrentGameMode.Index < m_gameManager.CurrentGameModeManager.ModeList.Count - 1)
                {
                    Debug.Log(!((LeagueMode)m_gameManager.CurrentGameModeManager.ModeList[m_gameManager.CurrentGameMode.Index]).IsFinished);
                    if (!((LeagueMode)m_gameManager.CurrentGameModeManager.ModeList[m_gameManager.CurrentGameMode.Index]).IsFinished)
                    {
                        ((LeagueMode)m_gameManager.CurrentGameMode).IsFinished = true;
                        ((LeagueMode)m_gameManager.CurrentGameMode).SaveStatus();

                        SetLeagueOverSpecialityMsg();
                    }
                }
                else if (!((LeagueMode)m_gameManager.CurrentGameModeManager.ModeList[m_gameManager.CurrentGameMode.Index]).IsFinished)
                {
                    ((LeagueMode)m_gameManager.CurrentGameMode).IsFinished = true;
                    ((LeagueMode)m_gameManager.CurrentGameMode).SaveStatus();
                  
                    // With m_isSkippable set, the video plays with its movie controls hidden.
                    if(!m_isSkippable)
				      Utility.OnVideoPreview("narrative_out");	
				    else
				      Utility.OnVideoPreview("narrative_out",FullScreenMovieControlMode.Hidden);	
                }
            }
        }
        else if(m_gameManager.ScoreMgr.IsWin){
			// A win that does not finish a league resets the loss counter, requests the fight_win
			// placement and runs the rating check.
			DataSaveUtility.CustomPrefs.SetInt("three_fight_loss",0);
			AddPlacement.Instance.ContentRequest("fight_win");
			Debug.Log("Fight Win");
            GalneLin.GameManager.Instance.RatingManager.ValidateConditions(false);
		}
		else if(DataSaveUtility.CustomPrefs.GetInt("three_fight_loss") >= 3){
			AddPlacement.Instance.ContentRequest("three_fight_loss");
			DataSaveUtility.CustomPrefs.SetInt("three_fight_loss",0);
		}
		else{
			DataSaveUtility.CustomPrefs.SetInt("three_fight_loss",DataSaveUtility.CustomPrefs.GetInt("three_fight_loss") + 1);
			AddPlacement.Instance.ContentRequest("fight_loss");
		}
    }

    /// <summary>
    /// Shows the NPC portrait and the first win message. If the league has more message keys, OK is
    /// routed to SetMessage; otherwise the end of this message goes straight to OnMsgOver.
    /// </summary>
    private void SetLeagueOverSpecialityMsg()
    {
        m_leagueOverMsgRoot.SetActive(true);

        

        // The portrait is loaded by path from the league's NPCKey and passed to the message
        // controller; UnloadTexture releases it later.
        m_npcTexture.mainTexture = AssetBundles.LoadResource(StringIdentifier.GetNPCPath(((LeagueMode)m_gameManager.CurrentGameMode).NPCKey), typeof(Texture)) as Texture;
        m_msgController.SetTexture(m_npcTexture.mainTexture);
        string message = I2.Loc.ScriptLocalization.Get(((LeagueMode)m_gameManager.CurrentGameMode).LeagueWinMsgKeys[0]);
        m_msgController.SetAnim(ref message);
        if (((LeagueMode)m_gameManager.CurrentGameMode).LeagueWinMsgKeys.Length > 1)
            m_msgController.CallBackOnOkClicked = SetMessage;
        else
        {
            m_msgController.CallBackOnOkClicked = null;
            m_msgController.CallBackOnMsgOver = OnMsgOver;

        }

    }

    /// <summary>
    /// Shows the message at a_index and keeps SetMessage as the OK callback until the last key. For
    /// example, with three keys, index 1 registers SetMessage again, while index 2 satisfies 2
    /// &gt;= 3 - 1, so OK is cleared and OnMsgOver waits for that message to end.
    /// </summary>
    private void SetMessage(int a_index)
    {
        string message = I2.Loc.ScriptLocalization.Get(((LeagueMode)m_gameManager.CurrentGameMode).LeagueWinMsgKeys[a_index]);
        m_msgController.SetLabel(ref message);
        if (a_index >= ((LeagueMode)m_gameManager.CurrentGameMode).LeagueWinMsgKeys.Length - 1)
        {
            m_msgController.CallBackOnOkClicked = null;
            m_msgController.CallBackOnMsgOver = OnMsgOver;

        }
        else
            m_msgController.CallBackOnOkClicked = SetMessage;

        m_msgController.PlayLabelAnim();
    }

    /// <summary>
    /// Releases the message texture, then fills in the league number and the upper-cased localized
    /// name and plays the completed animation. When that animation ends, OnLeagueHalfAnimOver
    /// starts the final tween.
    /// </summary>
    private void OnMsgOver()
    {
        m_msgController.UnloadTexture();

        m_leagueOverAnimRoot.SetActive(true);
        m_leagueCompletedAnim.gameObject.SetActive(true);
        m_leagueCompletedAnim.Reset();
        m_leagueCompletedAnim.SetAnimationVisibility();

        string leagueName = I2.Loc.ScriptLocalization.Get("KEY_LEAGUE");
        // KEY_LEAGUE is a format string filled with the 1-based league number, so Index 0 shows 1.
        leagueName = string.Format(leagueName, m_gameManager.CurrentGameMode.Index + 1);

        m_leagueNumber.text = leagueName;
        m_leagueName.text = I2.Loc.ScriptLocalization.Get(m_gameManager.CurrentGameMode.Name).ToUpper();
        m_leagueCompleteAnimBg.SetActive(true);
        m_leagueCompletedAnim.PlayAnimation();
        m_leagueCompletedAnim.CallBackOnDone = OnLeagueHalfAnimOver;
    }

    private void OnLeagueHalfAnimOver()
    {
        m_lastLegueCompleteAnim.enabled = true;
        m_lastLegueCompleteAnim.PlayForward();
    }

    /// <summary>
    /// Public end of the sequence. It hides the league UI and releases both textures, requests a
    /// placement only for ParentMode indexes 0 to 2, then runs the rating check and the story
    /// share.
    /// </summary>
    public void OnLeagueOverComplete()
    {
        m_leagueOverAnimRoot.SetActive(false);
        m_msgController.UnloadTexture();

        UnloadTexture();

        m_leagueCompleteAnimBg.SetActive(false);

        switch (GameManager.Instance.CurrentFightMode.ParentMode.Index)
        {
            case 0: AddPlacement.Instance.ContentRequest("league_one_complete"); break;
            case 1: AddPlacement.Instance.ContentRequest("league_two_complet"); break;
            case 2: AddPlacement.Instance.ContentRequest("league_three_complete"); break;

        }
        GameManager.Instance.RatingManager.ValidateConditions(true);
        FBStoryShare.ShareLeagueFinish(GameManager.Instance.CurrentGameMode.Key);
    }

    private void UnloadTexture()
    {
        // Resources.UnloadAsset frees the texture, and the reference is then cleared so the
        // UITexture no longer points at an unloaded asset.
        Resources.UnloadAsset(m_npcTexture.mainTexture);
        m_npcTexture.mainTexture = null;
    }
}
