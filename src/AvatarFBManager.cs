/*
 * Keeps a saved on/off choice for using the Facebook avatar. Once a Facebook session exists, it
 * fetches the user's profile through the Graph API and downloads the named picture URL into
 * texture2DAvatarFB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using JsonFx.Json;

public class AvatarFBManager : MonoBehaviour {
    public const string key_entity_select_avatar_fb = "Entity_Select_Avatar_FB";
    public Texture2D texture2DAvatarFB;
    bool syncAvatarFB;
    string url;
    /// <summary>
    /// Any stored value other than 0 counts as selected. With no saved key, the default of 0 makes
    /// this false.
    /// </summary>
    public bool IsUsedAvatarFB() {
        if (PlayerPrefs.GetInt (key_entity_select_avatar_fb, 0).Equals (0)) {
            return false;
        }
        return true;
    }
    public void ApplyUsedAvatarFB() {
        PlayerPrefs.SetInt (key_entity_select_avatar_fb, 1);
    }
    public void UnApplyUsedAvatarFB() {
        PlayerPrefs.SetInt (key_entity_select_avatar_fb, 0);
    }
    /// <summary>
    /// The query repeats on each enable until a download completes, because syncAvatarFB is set
    /// only at the end of the coroutine.
    /// </summary>
    void OnEnable() {
        if (!syncAvatarFB && FB.IsLoggedIn) {
            FB.API ("/me?fields=id,name,picture,friends", Facebook.Unity.HttpMethod.GET, result =>  {
                FBUser user = JsonReader.Deserialize<FBUser> (result.RawResult);
                StartCoroutine (SyncAvatarLoginFB (user));
            });
        }
    }

    IEnumerator SyncAvatarLoginFB(FBUser fbUser) {

        texture2DAvatarFB = new Texture2D (4, 4, TextureFormat.DXT1, false);
        url = fbUser.picture.data.url;

        using (WWW www = new WWW (url)) {
            yield return www;
            www.LoadImageIntoTexture (texture2DAvatarFB);
        }
        syncAvatarFB = true;
    }
}
