/*
 * Awake initializes Easy Mobile if needed, validates the IronSource integration and starts the
 * Facebook SDK. It then asks once for the advertising ID.
 */
using MoreMountains.InfiniteRoad;
using MoreMountains.Tools;

using Firebase;
using Firebase.Analytics;

using UnityEngine;


public class EasyMobileInit : Singleton<EasyMobileInit>
{
	protected override void Awake()
    {
        base.Awake();
		// Initialize Easy Mobile
		if (!EasyMobile.RuntimeManager.IsInitialized())
        {
			Debug.Log("Init Easy Mobile");
			EasyMobile.RuntimeManager.Init();
        }
        

        IronSource.Agent.validateIntegration();


        Facebook.Unity.FB.Init();


        // The ID is saved under "AdvertisingID", and EmailSender reads it back as the GUID. If the
        // callback never runs, nothing is saved and the request repeats on the next Awake.
        if (!SaveLoadHandler.Exist("AdvertisingID"))
        {
            Application.RequestAdvertisingIdentifierAsync(
                (string advertisingId, bool trackingEnabled, string error) =>
                {
                    SaveLoadHandler.Save<string>("AdvertisingID", advertisingId);
                }
            );
        }
    } 
}
