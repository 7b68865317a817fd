/*
 * Drives a help panel whose screens and tabs are indexed by eHelpStates, plus two buttons that
 * play story videos. The tab controller calls TabChanged when a tab is toggled. The controller
 * keeps m_currentState naming the one screen in m_tabSCreens that is on, turning the old screen
 * off before turning the new one on. OnEnable and OnDisable return the panel to the first tab each
 * time it opens and closes. Start also shows or locks the second story button from the last
 * league's finished flag, and Update lets Escape or a double tap close a playing native video.
 */
using UnityEngine;
using GalneLin;
using System.Collections.Generic;

public class HelpController : MonoBehaviour
{
    /// <summary>
    /// These values index both m_tabSCreens and the tab controller's Tabs, so the serialized arrays
    /// must follow this order; Max follows the last tab state and is not used as an index in this
    /// class.
    /// </summary>
    public enum eHelpStates
    {
        Story,
        Rules,
        Tips,
        Max,
    }

    [SerializeField]
    private TabController m_tabController;
    [SerializeField]
    private TabScreen[] m_tabSCreens;

    public UIButton m_storyBtn1;
    public UIButton m_storyBtn2;
	public UILabel m_storyBtn2LockedLabel;
    public UILabel m_tipsLabel;
    public UILabel m_rulesLabel;
    public UILabel m_storyLabel;
    /// <summary>
    /// Index of the screen that is on. It starts at Story (0) as the enum default, and TabChanged
    /// and OnDisable rely on it naming the screen that is toggled on.
    /// </summary>
    private eHelpStates m_currentState;
    private bool m_isSkippable = false;

    [SerializeField]
    private InputTapController m_TapController;

    private void Start()
    {
        // Once this is assigned, tab clicks go through TabChanged, which swaps the visible screen.
        m_tabController.OnTabToggled = TabChanged;


        // Turns off any screen left on, and the tab for the current state, so the two Toggle calls
        // after the loop switch them on rather than off.
        for (int i = 0; i < m_tabSCreens.Length; i++)
        {
            if (m_tabSCreens[i].Toggled)
                m_tabSCreens[i].Toggle();

            if (m_tabController.Tabs[(int)m_currentState].Toggled)
                m_tabController.Tabs[(int)m_currentState].Toggle();
        }

        m_tabController.Tabs[(int)m_currentState].Toggle();
        m_tabSCreens[(int)m_currentState].Toggle();

        // The second story button unlocks only when the last entry in the mode list, cast to
        // LeagueMode, is finished; until then the locked label takes its place.
        if (((LeagueMode)GameManager.Instance.CurrentGameModeManager.ModeList[GameManager.Instance.CurrentGameModeManager.ModeList.Count - 1]).IsFinished == false)
        {
            m_storyBtn2.gameObject.SetActive(false);
			m_storyBtn2LockedLabel.gameObject.SetActive(true);
        }
        else
        {
            m_storyBtn2.gameObject.SetActive(true);
			m_storyBtn2LockedLabel.gameObject.SetActive(false);
        }
    }

    void Update()
    {

        // Escape or a double tap hides the native video only while one is playing; otherwise the
        // input does nothing here.
        if (Input.GetKeyUp(KeyCode.Escape) || m_TapController.IsDoubleTap)
        {
            if (NativeVideo.Instance.isVideoPlaying())
            {
                NativeVideo.Instance.hide();
            }
        }


    }


    /// <summary>
    /// Turns off the screen for the old state, reads the new state from the button, then turns that
    /// screen on. The button must be a HelpTabButton or the cast throws.
    /// </summary>
    public void TabChanged(TabButton a_tabButton)
    {
        m_tabSCreens[(int)m_currentState].Toggle();

        m_currentState = ((HelpTabButton)a_tabButton).TabButton;

        m_tabSCreens[(int)m_currentState].Toggle();
    }

	/// <summary>
	/// Starts the intro video through the game manager and lays the localized intro text over it.
	/// </summary>
	public void OnItem1Click()
	{
		GameManager.Instance.IntroVideo();		
		NativeVideo.Instance.ShowOverlayText(string.Empty,I2.Loc.ScriptLocalization.Get("KEY_INTRO_VIDEO_TEXT2"));
		
	}	

	/// <summary>
	/// Plays the narrative_out video with the same overlay text key that the intro uses.
	/// </summary>
	public void OnItem2Click()
	{
		NativeVideo.Instance.PlayVideo("narrative_out");
		
		NativeVideo.Instance.ShowOverlayText(string.Empty,I2.Loc.ScriptLocalization.Get("KEY_INTRO_VIDEO_TEXT2"));
	}	

    private void PlayVideo(string a_videoName)
    {
        Debug.Log(a_videoName);
       if(!m_isSkippable)
		 Utility.OnVideoPreview(a_videoName);	
		else
		 Utility.OnVideoPreview(a_videoName,FullScreenMovieControlMode.Hidden);	
    }

    /// <summary>
    /// Every time the panel is shown it falls back to Story. The first screen is toggled on if it
    /// is off, and the first tab becomes current and is toggled.
    /// </summary>
    void OnEnable()
    {
        if (m_tabSCreens != null)
        {
            if (!m_tabSCreens[0].Toggled)
            {
                m_currentState = eHelpStates.Story;
                m_tabSCreens[0].Toggle();
            }
        }

        if (m_tabController != null && m_tabController.Tabs[0])
        {
            m_tabController.CurrentTab = m_tabController.Tabs[0];
            m_tabController.CurrentTab.Toggle();
        }
    }

    /// <summary>
    /// Reverses OnEnable by toggling the current screen and the current tab. Both must be on at
    /// this point, or this would turn them on instead.
    /// </summary>
    void OnDisable()
    {
        if (m_tabSCreens != null)
        {
            m_tabSCreens[(int)m_currentState].Toggle();
        }

        if (m_tabController != null)
        {
            m_tabController.CurrentTab.Toggle();
        }
    }
    private void AddTips()
    {
        Debug.Log("Adding Tips...");
        Dictionary<eTipType, List<string>> tipDic = GameManager.Instance.Tips.TipsCollection;
        string FinalTipsText = string.Empty;

        for (int i = 0; i < tipDic.Count; i++)
        {
            Debug.Log(i + " " + tipDic[(eTipType)i].Count);
            for (int j = 0; j < tipDic[(eTipType)i].Count; j++)
            {
                Debug.Log(tipDic[(eTipType)i][j]);
                FinalTipsText += I2.Loc.ScriptLocalization.Get(tipDic[(eTipType)i][j]);
                Debug.Log(FinalTipsText);
            }
        }
        m_tipsLabel.text = FinalTipsText;
        m_tipsLabel.MakePixelPerfect();
    }
}
