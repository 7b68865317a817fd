using UnityEngine;

/// <summary>
/// Decides when to ask the player to rate the game. The result screen registers RatingSystemInvoke
/// (the question popup) while it can be shown; the player is asked at most once a session, when a
/// league is completed or after a few fights won in the session.
/// </summary>
public class AppRatingManager
{
    #region class_members
    private const int WINS_BEFORE_ASKING = 3;

    private MyDelegates.DelegateVoid m_ratingSystemInvoke;
    private bool m_isAskedForSession;
    private int m_winsInSession;
    #endregion

    #region class_properties
    /// <summary>
    /// Shows the rating question; null while no screen can show it.
    /// </summary>
    public MyDelegates.DelegateVoid RatingSystemInvoke
    {
        get { return m_ratingSystemInvoke; }
        set { m_ratingSystemInvoke = value; }
    }
    #endregion

    public AppRatingManager()
    {
        m_isAskedForSession = false;
        m_winsInSession = 0;
    }

    /// <summary>
    /// A new session: the player may be asked again.
    /// </summary>
    public void SessionStart()
    {
        m_isAskedForSession = false;
        m_winsInSession = 0;
    }

    /// <summary>
    /// The player has answered the question, so it is not asked again this session.
    /// </summary>
    public void AskedForSession()
    {
        m_isAskedForSession = true;
    }

    /// <summary>
    /// Called after a fight won (false) and after a league is completed (true); asks the player
    /// when the moment has come and a screen can show the question.
    /// </summary>
    public void ValidateConditions(bool a_isLeagueCompleted)
    {
        if (!a_isLeagueCompleted)
        {
            m_winsInSession++;
        }

        if (m_isAskedForSession || m_ratingSystemInvoke == null)
        {
            return;
        }

        if (a_isLeagueCompleted || m_winsInSession >= WINS_BEFORE_ASKING)
        {
            Debug.Log("AppRatingManager : asking for a rating");
            m_ratingSystemInvoke();
        }
    }
}
