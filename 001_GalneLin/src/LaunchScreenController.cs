/*
 * Runs a sequence of launch screens, then loads the next scene additively. Screens are sorted by
 * ID and each is given MoveToNextScreen as its finish callback; the current screen is updated
 * every frame. A click on the base object starts the current screen's exit only when that screen
 * is skippable. After the last screen, or at once when the intro is skipped, the scene load
 * starts.
 */
using Raccoon;
using UnityEngine;
using com.tinylabproductions.TLPLib.Data;
using I2.Loc;
using OnePF;

public class LaunchScreenController : MonoBehaviour 
{
    [SerializeField]public eScene m_nextScene;
    [SerializeField]public bool m_skipIntro;
    [SerializeField]public LaunchScreens[] m_launchScreens;
    [SerializeField]public GameObject m_baseGO;
    [SerializeField]private UITexture[] m_texture;


    /// <summary>
    /// Index into the sorted m_launchScreens; it only grows and stays on the last screen once the
    /// scene load starts.
    /// </summary>
    private int m_currentLaunchScreenIndex;

	// Use this for initialization
	void Start()
    {
        // Keeps the device screen from sleeping while the launch screens run.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (m_skipIntro)
        {
            MoveToScene();
            return;
        }
        
        SortLaunchScreens();

        m_currentLaunchScreenIndex = 0;
        RegisterEvents();
        m_launchScreens[m_currentLaunchScreenIndex].InitComingState();
	}

	// Update is called once per frame
	void Update () 
    {
        m_launchScreens[m_currentLaunchScreenIndex].Update();
	}

    void OnDestroy()
    {
        DestoryTextuer();
        UnRegisterEvents();
        m_launchScreens = null;
    }

    private void DestoryTextuer()
    {
        for(int i=0 ; i<m_texture.Length ; i++)
        {
            if(m_texture[i] != null)
            {
                m_texture[i].mainTexture = null;
                m_texture[i] = null;
            }
        }
    }

    public void MoveToNextScreen()
    {
        if (m_currentLaunchScreenIndex < m_launchScreens.Length-1)
        {
            m_currentLaunchScreenIndex++;
            m_launchScreens[m_currentLaunchScreenIndex].InitComingState();
        }
        else
        {
            MoveToScene();
        }
    }

    /// <summary>
    /// Exchange sort, ascending by ScreenID: each slot i is compared with every later j and swapped
    /// when larger, and equal IDs stay in place. For example, 3,1,2 becomes 1,3,2 and then 1,2,3.
    /// </summary>
    void SortLaunchScreens()
    {
        for (int i = 0; i < m_launchScreens.Length; i++)
        {
            for (int j = i;j < m_launchScreens.Length; j++)
            { 
                if(m_launchScreens[i].ScreenID > m_launchScreens[j].ScreenID)
                {
                    LaunchScreens temp = m_launchScreens[i];
                    m_launchScreens[i] = m_launchScreens[j];
                    m_launchScreens[j] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Register UI Events
    /// </summary>
    private void RegisterEvents()
    {
        // A click anywhere on m_baseGO goes to ClickedOnScreen; the assignment replaces any
        // existing onClick.
        UIEventListener.Get(m_baseGO).onClick = ClickedOnScreen;

        for (int i = 0; i < m_launchScreens.Length; i++)
        {
            m_launchScreens[i].RegisterEvent(MoveToNextScreen);
        }
    }

    private void UnRegisterEvents()
    {
        for (int i = 0; i < m_launchScreens.Length; i++)
        {
            m_launchScreens[i].UnRegisterEvent();
        }
    }

    public void ClickedOnScreen(GameObject obj)
    {

       if(m_launchScreens[m_currentLaunchScreenIndex].IsSkippable)
        {
            m_launchScreens[m_currentLaunchScreenIndex].InitLeavingState();
        }
    }

    /// <summary>
    /// Additive loading keeps this scene's objects alongside the next scene.
    /// </summary>
    public void MoveToScene()
    {
        Application.LoadLevelAdditiveAsync(SceneIdentifier.GetSceneString(m_nextScene));
    }
}
