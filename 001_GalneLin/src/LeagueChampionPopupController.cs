using System.Collections.Generic;
using UnityEngine;
using RG.POPUP;

/// <summary>
/// Handles the league champion popup operations.
/// </summary>
public class LeagueChampionPopupController : PopUp
{
    /// <summary>
    /// Crown popup prefab.
    /// </summary>
    [SerializeField]
    GameObject m_crownPopupItemPrefab;

    /// <summary>
    /// Initial item.
    /// </summary>
    [SerializeField]
    GameObject m_initialItem;

    /// <summary>
    /// Crown item game objects.
    /// </summary>
    GameObject[] m_items;

    /// <summary>
    /// Reference to Grid game object.
    /// </summary>
    [SerializeField]
    UIGrid m_grid;

    /// <summary>
    /// Reference to Scroll view game object.
    /// </summary>
    [SerializeField]
    UIScrollView m_scrollView;

    /// <summary>
    /// Reference to Title text.
    /// </summary>
    [SerializeField]
    UILabel m_titleText;

    /// <summary>
    /// Crown data.
    /// </summary>
    List<GalneLin.CrownData> m_crownData;

    /// <summary>
    /// Passed on to each crown item so it can update the top bar when a reward is claimed.
    /// </summary>
    MainMenuUIController m_uiController;

    void Start()
    {
        base.Start();
    }

    void Update()
    {

    }

    /// <summary>
    /// Sets the league champion popup.
    /// </summary>
    /// <param name="a_currentLeague">Current league.</param>
    /// <param name="a_uiController">MainMenuUIController.</param>
    public void SetPopup(UILeagueHandler a_currentLeague, MainMenuUIController a_uiController)
    {
        m_uiController = a_uiController;

        string title = I2.Loc.ScriptLocalization.Get("KEY_LEAGUE");

        // League index is zero-based, so index 0 is shown as league 1.
        title = string.Format(title, (a_currentLeague.Index + 1));

        m_titleText.text = title;

        GalneLin.GameManager gameManager = GalneLin.GameManager.Instance;
        GalneLin.ZombieConfigManager _zombieConfigManager = gameManager.PlayerProfile.ZombieConfigMgr;
        GalneLin.GameModeBase gameMode = gameManager.CurrentGameModeManager.ModeList[a_currentLeague.Index];

        m_crownData = ((GalneLin.LeagueManager)gameManager.CurrentGameModeManager).CrownInfoManager.GetLeagueCrownData(gameMode.Key);

        int crownCount = m_crownData.Count;

        // An empty crown list throws here on the next line; at least one crown is expected.
        m_items = new GameObject[crownCount];

        // The item already placed in the scene is reused for the first crown; only the others are
        // made from the prefab.
        m_items[0] = m_initialItem;

        for(int i = 0; i < crownCount; i++)
        {
            if(i >= 1)
            {
                // Items are added as children of the grid so that Reposition lays them out.
                m_items[i] = NGUITools.AddChild(m_grid.gameObject, m_crownPopupItemPrefab);
            }

            LeagueChampionPopupItemController item = m_items[i].GetComponent<LeagueChampionPopupItemController>();

            Debug.Log(m_crownData[i].m_key);

            // Prefab items without the item controller are still created but left unset.
            if (item != null)
            {
                item.SetCrownCard(m_crownData[i], m_uiController);
            }
        }

        m_grid.Reposition();
    }

}
