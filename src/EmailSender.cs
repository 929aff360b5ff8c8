/*
 * Opens the device's mail client through a mailto URL. The caller's subject and body are kept, and
 * a footer is added with the advertising ID, device model, OS, resolution and app version.
 */
using UnityEngine;

public class EmailSender
{
    public static void SendEmail(string defaultSubject, string defaultContent)
    {
        string email = "support@pilot-team.example";
        string subject = MyEscapeURL(defaultSubject);
        string body = MyEscapeURL(defaultContent + "\n\n\n\n----------------------------\n\n" + "Please Do Not Modify This" + "\n\n" + "GUID: " + GetGUID() + "\n\n" + "Model: " + SystemInfo.deviceModel + "\n\n" + "OS: " + SystemInfo.operatingSystem + "\n\n" + "Screen: " + Screen.currentResolution + "\n\n" + "Version: " + Application.version);

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private static string GetGUID()
    {
        return SaveLoadHandler.Load<string>("AdvertisingID");
    }

    static string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
