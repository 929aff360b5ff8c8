/*
 * Collects the running device's platform label, operating system string and device name into a
 * serializable MobileDeviceInfo.
 */
using System;
using UnityEngine;

[Serializable]
public class MobileDeviceInfo
{
    public string platform;
    public string os;
    public string deviceName;
    
    public MobileDeviceInfo()
    {
        
    }
    public static MobileDeviceInfo GetDeviceInfo ()
    {
        MobileDeviceInfo info = new MobileDeviceInfo();
        
        // Only Android and iOS players get a platform label; on any other platform, the editor
        // included, platform stays null.
        if (Application.platform == RuntimePlatform.Android)
        {
            info.platform = "android";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            info.platform = "ios";
            
        }
        
        info.os = SystemInfo.operatingSystem;
        info.deviceName = SystemInfo.deviceName;
        return info;
    } 
}
