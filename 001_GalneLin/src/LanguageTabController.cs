/*
 * Language tab controller that, on each enable, clears any current tab and toggles on the tab
 * whose index matches the configured language.
 */
using UnityEngine;
using GalneLin;

public class LanguageTabController : TabController
{
	// Use this for initialization
	
    void OnEnable()
    {
        SetLanguage();
    }

	/// <summary>
	/// Tabs are indexed by the eLanguages value, so their order must match that enum. A tab that is
	/// already toggled is left as it is.
	/// </summary>
	void SetLanguage()
	{
        if (CurrentTab != null)
        {
            CurrentTab.Reset();
            CurrentTab = null;
        }

	    

	    GameConfig tConfig = GameManager.Instance.CurrentGameConfig;

        if (Tabs[(int)tConfig.Language].Toggled == false)
        {
            CurrentTab = Tabs[(int)tConfig.Language];
            Tabs[(int)tConfig.Language].Toggle();

        }
        
	}

}
