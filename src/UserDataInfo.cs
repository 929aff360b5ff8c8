/*
 * Keeps the player's profile as one object saved under the "UserInfo" key. GetUserInfo creates and
 * saves a default profile on first use, or loads the saved one and repairs a blank name. Each
 * change method on UserInfo writes the whole profile back right away.
 */
using System;
using MoreMountains.Tools;
using UnityEngine;
using Sirenix.OdinInspector;

public class UserInfoDataWrapper
{

    public static UserInfo GetUserInfo()
    {
        var obj = new UserInfo();

        if (!SaveLoadHandler.Exist("UserInfo"))
        {
            // Khởi tạo một userInfo default
            int random = UnityEngine.Random.Range(1000, 9999);
            obj = new UserInfo("Player #" + random
                                        , 0
                                        , 0
                                        , null);
            SaveLoadHandler.Save<UserInfo>("UserInfo", obj);
        }
        else
        {
            // Đã có rồi thì chỉ load
            obj = SaveLoadHandler.Load<UserInfo>("UserInfo");

            // Can check Điều kiện ở đây. Ví dụ như không được có 1 chuỗi rỗng
            if (obj.name.Trim() == string.Empty)
            {
                // A name of only whitespace also counts as blank. It gets a fresh random name, and
                // the fix is saved so it is made once.
                int random = UnityEngine.Random.Range(1000, 9999);
                obj.name = string.Format("Player #{0}", random);
                SaveLoadHandler.Save<UserInfo>("UserInfo", obj);
            }
        }

        return obj;
    }

    private static string CreateID()
    {
        string id = null;

        return id;
    }

    private static string CreateName()
    {
        string name = null;

        return name;
    }

    private static Sprite CreateAvatar()
    {
        Sprite avatar = null;

        return avatar;
    }
}

public class UserInfo
{
    public string ID;
    public string name;
    public int pilotRank;
    public int honorPoint;
    private int tempHonorPoint;
    public Sprite avatar;
    public int idAvatar;

    /// <summary>
    /// Static, so every UserInfo instance shares the same subscribers.
    /// </summary>
    public static Action<int> OnPilotPromoted;

    public UserInfo()
    {

    }

    public UserInfo(string name, int pilotrank, int honorpoint, Sprite ava)
    {
        this.name = name;
        this.pilotRank = pilotrank;
        this.honorPoint = honorpoint;
        this.avatar = ava;
        this.idAvatar = 0;
    }

    public void ChangeUserName(string newName)
    {
        this.name = newName;
        Save();
    }

    public void ChangeAvatar(Sprite newAva)
    {
        this.avatar = newAva;
        Save();
    }

    public void ChangeAvatar(int id)
    {
        this.idAvatar = id;
        Save();
    }

    public void AddHonorPoint(int amount)
    {
        this.honorPoint += amount;
        Save();
    }

    /// <summary>
    /// Becomes true once honor reaches the next rank's requirement. For example, 500 honor against
    /// a requirement of 500 gives true. It does not change the rank; AddRank does that.
    /// </summary>
    public bool IsGetNewRank()
    {
        return this.honorPoint >= this.TargetHonor();
    }

    public void AddRank()
    {
        this.pilotRank++;
        // Subscribers receive the new rank before the profile is saved.
        OnPilotPromoted(this.pilotRank);
        Save();
    }

    public void AddTempHonorPoint(int amount)
    {
        this.tempHonorPoint += amount;
        Save();
    }

    /// <summary>
    /// rank + 1 do Every rank Has one promotion
    /// </summary>
    /// <returns></returns>
    public int TargetHonor()
    {
        // The row pilotRank+1 must exist in PilotRankSheet. At rank 2 this reads row 3's
        // requiredHonor.
        return PilotRankSheet.Get(this.pilotRank + 1).requiredHonor;
    }

    public void Save()
    {
        SaveLoadHandler.Save<UserInfo>("UserInfo", this);
    }


}
