/*
 * Opens a mail draft holding the wave power and wave time logs from PlayerPrefs, then deletes both
 * keys so the next report starts empty.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class CreateFileLogAndSendMail : MonoBehaviour
{
    private string path = "D:\\Work\\Projects\\1943_Pilot_Ace\\WaveInfo.txt";

    public void CreateFileAndSend()
    {
        EmailSender.SendEmail("Test Wave Info", "-------------POWER-----------\n\n" + PlayerPrefs.GetString("WavePower") + "\n\n-------------TIME-----------\n\n" + PlayerPrefs.GetString("WaveTime"));
        PlayerPrefs.DeleteKey("WavePower");
        PlayerPrefs.DeleteKey("WaveTime");
    }
}
