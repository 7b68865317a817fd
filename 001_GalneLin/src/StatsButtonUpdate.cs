using UnityEngine;

/// <summary>
/// The button behind a stats meter: a click on it runs the handler it was given.
/// </summary>
public class StatsButtonUpdate : MonoBehaviour
{
    #region PUBLIC_METHODS
    /// <summary>
    /// Sets the click handler; null leaves the meter without one.
    /// </summary>
    public void SetProgressBar(UIEventListener.VoidDelegate a_onClick)
    {
        UIEventListener.Get(gameObject).onClick = a_onClick;
    }
    #endregion
}
