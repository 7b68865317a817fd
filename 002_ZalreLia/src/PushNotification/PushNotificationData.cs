namespace ZalreLia.PushNotification
{
    /// <summary>
    /// One push notification as it reaches the game: the developer payload (JSON text) and whether
    /// the player opened the game by tapping it.
    /// </summary>
    public class PushNotificationData
    {
        private string m_dataForDeveloper;
        private bool m_isPushMsgClicked;

        public PushNotificationData(string a_dataForDeveloper, bool a_isPushMsgClicked)
        {
            m_dataForDeveloper = a_dataForDeveloper;
            m_isPushMsgClicked = a_isPushMsgClicked;
        }

        public string DataForDeveloper { get { return m_dataForDeveloper; } }

        public bool IsPusgMsgClicked { get { return m_isPushMsgClicked; } }
    }
}
