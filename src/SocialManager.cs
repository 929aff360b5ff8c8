/*
 * Keeps one shared object for the game's social features: the community reward flags, the page
 * links, and the Facebook login and share. Each reward has a read and write pair over its own
 * PlayerPrefs flag. The button methods only open the matching page, so the caller sets the flag.
 * FBLogIn requests profile and friend permissions, then queries the Graph API with
 * UICommunityFollow.QUERY_DB and stores the friend count that FBGetNumberOfFriends returns.
 * Results reach the UI only through the three Action fields, which are raised from the SDK
 * callbacks.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The game's pages on Facebook, Instagram and Twitter, the Facebook login and share, and the
/// flags (kept in PlayerPrefs) of the community rewards already taken.
/// </summary>
public class SocialManager
{
    /// <summary>
    /// Created on the first read of Instance; every caller after that shares it, along with its
    /// stored friend count.
    /// </summary>
    private static SocialManager _instance = null;

    public static SocialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SocialManager();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Each flag is stored as 1 once it is set, and a missing key reads as 0, so a fresh install
    /// has no reward taken. These strings are the stored keys, so renaming one resets that flag for
    /// existing players.
    /// </summary>
    const string key_fb_like = "FBAlreadyLike";
    const string key_fb_join_group = "FBAlreadyJoinGroup";
    const string key_fb_share = "FBAlreadyShare";
    const string key_instagram_follow = "InstagramAlreadyFollow";
    const string key_twitter_follow = "TwitterAlreadyFollow";

    public string urlFanpage = "https://www.facebook.com/pilot-team.example";
    public string urlGroup = "https://www.facebook.com/groups/pilot-team.example";
    public string urlInstagram = "https://www.instagram.com/pilot-team.example";
    public string urlTwitter = "https://twitter.com/pilot-team.example";
    public string urlShare = "https://pilot-team.example/";

    /// <summary>
    /// These start as empty delegates so the SDK callbacks can invoke them without a null check;
    /// setting one to null would make that invoke throw.
    /// </summary>
    public Action OnFacebookLoginSuccessed = () => { };
    public Action OnFacebookLoginFail = () => { };
    public Action OnFacebookShareSuccessed = () => { };

    private int numberOfFriends;

    public bool FBIsAlreadyLike()
    {
        return PlayerPrefs.GetInt(key_fb_like, 0) == 1;
    }

    public void FBSetAlreadyLike()
    {
        PlayerPrefs.SetInt(key_fb_like, 1);
    }

    public bool FBIsAlreadyJoinGroup()
    {
        return PlayerPrefs.GetInt(key_fb_join_group, 0) == 1;
    }

    public void FBSetAlreadyJoinGroup()
    {
        PlayerPrefs.SetInt(key_fb_join_group, 1);
    }

    public bool FBIsAlreadyShare()
    {
        return PlayerPrefs.GetInt(key_fb_share, 0) == 1;
    }

    public void FBSetAlreadyShare()
    {
        PlayerPrefs.SetInt(key_fb_share, 1);
    }

    public bool InstagramIsAlreadyFollow()
    {
        return PlayerPrefs.GetInt(key_instagram_follow, 0) == 1;
    }

    public void InstagramSetAlreadyFollow()
    {
        PlayerPrefs.SetInt(key_instagram_follow, 1);
    }

    public bool TwitterIsAlreadyFollow()
    {
        return PlayerPrefs.GetInt(key_twitter_follow, 0) == 1;
    }

    public void TwitterSetAlreadyFollow()
    {
        PlayerPrefs.SetInt(key_twitter_follow, 1);
    }

    /// <summary>
    /// Only opens the page; nothing here marks the like as done, so the caller must record it with
    /// FBSetAlreadyLike.
    /// </summary>
    public void FBOnClickBtnLike()
    {
        Application.OpenURL(urlFanpage);
    }

    public void FBOnClickBtnJoinGroup()
    {
        Application.OpenURL(urlGroup);
    }

    public void InstagramOnClickBtnFollow()
    {
        Application.OpenURL(urlInstagram);
    }

    public void TwitterOnClickBtnFollow()
    {
        Application.OpenURL(urlTwitter);
    }

    /// <summary>
    /// OnFacebookShareSuccessed is raised only for a share that went through.
    /// </summary>
    public void FBShare()
    {
        // urlShare must parse as an absolute URI, or the Uri constructor throws before the share
        // dialog opens.
        FB.ShareLink(new Uri(urlShare), callback: result =>
        {
            if (!result.Cancelled && string.IsNullOrEmpty(result.Error))
            {
                OnFacebookShareSuccessed();
            }
        });
    }

    /// <summary>
    /// On a login the friends who play are counted (for the friend rewards), then
    /// OnFacebookLoginSuccessed is raised; a cancelled or failed login raises OnFacebookLoginFail.
    /// </summary>
    public void FBLogIn()
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, result =>
        {
            // Success is read from FB.IsLoggedIn after the dialog closes, not from the login
            // result's own fields.
            if (!FB.IsLoggedIn)
            {
                OnFacebookLoginFail();
                return;
            }
            FB.API(UICommunityFollow.QUERY_DB, HttpMethod.GET, graph =>
            {
                // On a Graph error the count keeps its earlier value, and the login is still
                // reported as a success.
                if (string.IsNullOrEmpty(graph.Error))
                {
                    numberOfFriends = JsonReader.Deserialize<FBUser>(graph.RawResult).friends.data.Count;
                }
                OnFacebookLoginSuccessed();
            });
        });
    }

    /// <summary>
    /// The friends counted at the last login; 0 before any.
    /// </summary>
    public int FBGetNumberOfFriends()
    {
        return numberOfFriends;
    }
}
