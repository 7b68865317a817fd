// Stand-in for the publisher's push-notification plug-in: there is no push server and no device
// here, so no notification ever arrives and the handler below is never called from this side.
using System;

namespace ZalreLia.PushNotification
{
    /// <summary>
    /// Push notifications: the game registers here what to do when a reward notification is opened.
    /// </summary>
    public static class RGPushNotification
    {
        public static Action<PushNotificationData> onRewardNotificationOpened;
    }
}
