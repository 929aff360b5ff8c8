using System.Collections.Generic;

/// <summary>
/// The Facebook profile that "/me?fields=id,name,picture,friends" answers, read with JsonFx.
/// </summary>
public class FBUser
{
    public string name;
    public FBPicture picture;
    public FBFriends friends;

    public class FBPicture
    {
        public FBPictureData data;
    }

    public class FBPictureData
    {
        public string url;
    }

    /// <summary>
    /// The friends who also play, as Facebook lists them.
    /// </summary>
    public class FBFriends
    {
        public List<FBUser> data;
    }
}
