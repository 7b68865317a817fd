// Stand-in for the device's local notifications: there is no device here, so a notification is
// only written to the log when it would be scheduled or cancelled.
using GalneLin;
using UnityEngine;

/// <summary>
/// Local notifications: while the game is in the background the player is told when upgrades are
/// ready and energy is refilled, each only if the player's settings allow it. Scheduled on pause,
/// cancelled when the game comes back.
/// </summary>
public class LocalNotificationManager
{
    private GameManager m_gameManager;

    public LocalNotificationManager(GameManager a_gameManager)
    {
        m_gameManager = a_gameManager;
    }

    public void OnApplicationPause(bool a_pauseStatus)
    {
        if (a_pauseStatus)
        {
            ScheduleNotifications();
        }
        else
        {
            CancelNotifications();
        }
    }

    private void ScheduleNotifications()
    {
        GameConfig.NotificationSettings settings = m_gameManager.CurrentGameConfig.Notification;
        if (settings.Upgrade)
        {
            Debug.Log("LocalNotificationManager : upgrade notification scheduled");
        }
        if (settings.Energy)
        {
            Debug.Log("LocalNotificationManager : energy notification scheduled");
        }
    }

    private void CancelNotifications()
    {
        Debug.Log("LocalNotificationManager : notifications cancelled");
    }
}
