using System;
using System.Collections.Generic;
using GalneLin;

/// <summary>
/// Holds every mode of one kind (the leagues) and which of them the player is in.
/// </summary>
[Serializable]
public abstract class GameModeManagerBase
{
    #region Attributes

    protected eGameMode m_modeType;
    protected List<GameModeBase> m_modeList;
    protected GameModeBase m_currentMode;

    #endregion

    #region Properties

    public eGameMode ModeType
    {
        get { return m_modeType; }
    }

    /// <summary>
    /// The modes in order; a mode's Index is its position here.
    /// </summary>
    public List<GameModeBase> ModeList
    {
        get { return m_modeList; }
    }

    public GameModeBase CurrentMode
    {
        get { return m_currentMode; }
    }

    #endregion

    #region Abstract

    /// <summary>
    /// The league after the current one.
    /// </summary>
    public abstract LeagueMode GetNextLeague();

    #endregion
}
