/*
 * Singleton holding a QuestNotification reference plus private flags and constant strings for
 * notify state, tween tagging and completed text.
 */
using MoreMountains.NiceVibrations;
using MoreMountains.Tools;
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
    public QuestNotification questNotificationObject;
    bool isCanPushNotify = false;

    const string tagCheckNotify = "CheckNotify";
    bool isRunningTweenBoxNotify = false;
    const string TXT_VALUE_NOTIFY_COMPLETED = "Completed";
    const string TAG_TWEEN_BOX_NOTIFY = "PushDownNotify";
}
