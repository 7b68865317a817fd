using System;

/// <summary>
/// A wrangler fight: an invitation fight of a league, read by WranglerFightInfoReader. It plays,
/// counts stars and saves its progress as a story fight does.
/// </summary>
[Serializable]
public class WranglerFightMode : FightMode
{
    #region Initialization

    /// <summary>
    /// Starts locked, as a story fight; the reader then sets the type from the data.
    /// </summary>
    public WranglerFightMode(GalneLin.GameModeBase a_parentMode)
        : base(a_parentMode)
    {
        m_fightType = eFightType.WRANGLER_FIGHT;
    }

    #endregion
}
