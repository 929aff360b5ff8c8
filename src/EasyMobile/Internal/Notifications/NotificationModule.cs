using System;
using UnityEngine;
using EasyMobile.Internal;

#if UNITY_IOS || UNITY_EDITOR
#endif

#if UNITY_ANDROID
using UnityEngine.Android;
#endif

namespace EasyMobile.Internal.Notifications
{
    internal delegate void NativeNotificationHandler(string data);

    internal interface ILocalNotificationClient
    {
        void Init( NotificationsSettings settings, INotificationListener listener );
        bool IsInitialized();
        void ScheduleLocalNotification( string id, DateTime triggerDate, NotificationContent content );
        void ScheduleLocalNotification( string id, TimeSpan delay, NotificationContent content );
        void ScheduleLocalNotification( string id, TimeSpan delay, NotificationContent content, NotificationRepeat repeat );
        void GetPendingLocalNotifications( Action<NotificationRequest[]> callback );
        void CancelPendingLocalNotification( string id );
        void CancelAllPendingLocalNotifications();
        void RemoveAllDeliveredNotifications();
    }

    internal interface INotificationListener
    {
        event Action<LocalNotification> LocalNotificationOpened;
        event Action<RemoteNotification> RemoteNotificationOpened;
        string Name { get; }
        NativeNotificationHandler NativeNotificationFromForegroundHandler { get; }
        NativeNotificationHandler NativeNotificationFromBackgroundHandler { get; }
    }
}
