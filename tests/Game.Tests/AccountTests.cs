/*
 * Tests that drive the booted game's account layer end to end: a slot purchase is logged as a
 * numbered change, sent to a local test server and cleared when the reply arrives; each save
 * folder keeps its own account code; a serialized snapshot applied back restores the handlers; and
 * the community popup pays each reward once. The server-backed tests start the server before Boot
 * and stop it in a finally block, so a failing assertion still shuts it down. CommunityPopup
 * builds the popup's widgets by hand on an inactive object, so everything is wired before the
 * popup first runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AccountTests : GameTest
{
    // The community popup as its scene builds it: rewards [0..4] coins, [5..8] gems.
    private static UICommunityFollow CommunityPopup()
    {
        var go = new GameObject("UI-CommunityFollow", typeof(RectTransform));
        // Kept inactive while the fields are assigned: Unity defers an added component's Awake and
        // OnEnable until the SetActive(true) below, so they see the wired widgets and not nulls.
        go.SetActive(false);
        var popup = go.AddComponent<UICommunityFollow>();
        popup.rewards = new[] { 100, 200, 300, 400, 500, 5, 10, 20, 50 };
        // Nine labels, one for each entry of rewards.
        popup.txtRewards = Widgets<TextMeshProUGUI>("txtReward", 9);
        popup.txtNotify = Widget<TextMeshProUGUI>("txtNotify");
        popup.avatar = Widget<RawImage>("avatar");
        popup.btnLikeFanpage = Widget<Button>("btnLike");
        popup.btnJoinOurGroup = Widget<Button>("btnJoin");
        popup.btnFollowInstagram = Widget<Button>("btnInstagram");
        popup.btnFollowTwitter = Widget<Button>("btnTwitter");
        popup.txtShareFB = Widget<TextMeshProUGUI>("txtShare");
        popup.btnShareFB = Widget<Button>("btnShare");
        popup.txtClaimFriends = Widgets<TextMeshProUGUI>("txtClaim", 4);
        popup.btnClaimFriends = Widgets<Button>("btnClaim", 4);
        var items = Widget<AnimationSpawnItemUI>("AnimationSpawnItemUI");
        // The four pools pair by index with the four sound names on the next line.
        items.itemPools = Widgets<RectTransform>("itemPool", 4).Select(x => x.transform).ToArray();
        items.nameSoundItemPools = new[] { "gold", "gem", "bell", "energy" };
        go.SetActive(true);
        // One frame lets the popup's start-up code run before a test presses its buttons.
        EngineLoop.Step();
        return popup;
    }

    [Fact]
    public void TheAccountSnapshotReachesTheServerAndItsReplyClearsTheChange()
    {
        GameServer.Server server = StartServer();
        try
        {
            Boot();
            // The server was started before Boot so the client can reach it; frames are pumped
            // until the connection flag is up.
            StepUntilReply(() => LanleFen.LanleFenClient.IsConnected);
            var slots = SlotHandler.Instance;
            // Funds the slot's price plus 7 gems, so after the purchase the wallet holds exactly
            // 7, the value the server copy is later checked against.
            GameUnitWrapper.Instance.AddGem(slots.GetSlot(1).GemToBuy + 7);
            GameUnitWrapper.Instance.AddMoney(123);

            Assert.True(slots.BuySlot(1));
            // The newest sequence number is the change the purchase just recorded; the wait below
            // ends only when the server reply removes that key.
            int sequence = AccountManager.Instance.DictWhatChanged.Keys.Max();
            Assert.Contains("buy slot", AccountManager.Instance.DictWhatChanged[sequence]);
            StepUntilReply(() => !AccountManager.Instance.DictWhatChanged.ContainsKey(sequence));

            // The server keeps the last snapshot under the account code; its sequence and log must
            // match the cleared change, and its client data must mirror the local name, wallet,
            // slot unlock, first slot's aircraft and aircraft list.
            JsonObject account = server.Accounts[AccountManager.Instance.Code];
            Assert.Equal(sequence, (int)account["sequence"]);
            Assert.Contains("buy slot", (string)account["log"]);
            JsonNode client = account["clientData"];
            Assert.Equal(UserInfoHandler.Instance.UserInfo.name, (string)client["name"]);
            Assert.Equal(7, (int)client["extClientData"]["gem"]);
            Assert.Equal(GameUnitWrapper.Instance.Money, (int)client["extClientData"]["money"]);
            JsonNode data = client["extClientData"]["data"];
            Assert.True((bool)data["slots"][1]["isUnlocked"]);
            Assert.Equal((int)AircraftKind.BoeingP26Peashooter, (int)data["slots"][0]["aircraftHoldingByInt"]);
            Assert.Equal(AircraftHandler.Instance.listAircraftsInfoServer.Count, data["aircraftsInfo"].AsArray().Count);
            Assert.Equal(FalconFirebaseLogger.MaxLevel, (int)data["maxLevel"]);
        }
        finally
        {
            server.Stop();
        }
    }

    // Boots the start on the current saves and waits for the session's answer and the config.
    private static int StartSession()
    {
        // Reset to 0 so the wait below can only succeed once the session's config arrives and sets
        // minLevelShowInter to 5, proving the round trip finished.
        ConfigManager.Instance.ExtData = new ExtConfigData { minLevelShowInter = 0 };
        Boot();
        StepUntilReply(() => ConfigManager.Instance.ExtData.minLevelShowInter == 5);
        return AccountManager.Instance.Code;
    }

    [Fact]
    public void EachPlayerGetsItsOwnCodeKeptAcrossARestartAndTheConfig()
    {
        GameServer.Server server = StartServer();
        try
        {
            int first = StartSession();
            // PERSISTENT_DATA_PATH selects the save folder, so a second folder behaves as a second
            // player with its own code.
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(saveFolder, "second"));
            Restart();
            int second = StartSession();
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", saveFolder);
            Restart();
            // Back on the first folder after Restart, the session must hand out the first code
            // again.
            Assert.Equal(first, StartSession());
            Assert.NotEqual(0, first);
            Assert.NotEqual(0, second);
            Assert.NotEqual(first, second);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AnAccountSnapshotAppliedBackRestoresTheGame()
    {
        Boot();
        // As sent: the snapshot's lists are the handlers' live server copies.
        string before = Newtonsoft.Json.JsonConvert.SerializeObject(ExtAccountManager.Instance.GetExtClientData());
        // Deep copy through JSON, detached from the live lists the original snapshot shares with
        // the handlers, so the edits below cannot change it.
        ExtClientData snapshot = Newtonsoft.Json.JsonConvert.DeserializeObject<ExtClientData>(before);

        // Each of these edits touches a different handler's state, so the JSON only compares equal
        // if applying the snapshot undoes all of them.
        GameUnitWrapper.Instance.AddMoney(555);
        SlotHandler.Instance.EquipWingman(0, WingmanKind.P47Thunderbolt);
        XmasEventManager.Instance.SetBell(9);
        BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).AddBoostNumber(3);
        ExtAccountManager.Instance.SetAccountData(new AccountData(new ClientData { language = "English", name = "Ace", extClientData = snapshot }, new ServerData()));

        Assert.Equal(before, Newtonsoft.Json.JsonConvert.SerializeObject(ExtAccountManager.Instance.GetExtClientData()));
        Assert.Equal("Ace", UserInfoHandler.Instance.UserInfo.name);

        // Account data without its extended client data is not applied at all.
        ExtAccountManager.Instance.SetAccountData(new AccountData(new ClientData { language = "English", name = "Bob" }, new ServerData()));
        Assert.Equal("Ace", UserInfoHandler.Instance.UserInfo.name);
    }

    [Fact]
    public void CommunityRewardsArePaidOnceAndShareOnlyThroughItsSuccess()
    {
        Boot();
        UICommunityFollow popup = CommunityPopup();
        var wallet = GameUnitWrapper.Instance;
        int money = wallet.Money;

        popup.btnLikeFanpage.onClick.Invoke();
        popup.btnLikeFanpage.onClick.Invoke();
        popup.btnFollowTwitter.onClick.Invoke();
        // Like is pressed twice and Twitter once; a total of only 100 + 400 shows the second Like
        // press paid nothing.
        Assert.Equal(money + 100 + 400, wallet.Money);
        Assert.True(SocialManager.Instance.FBIsAlreadyLike());
        Assert.False(SocialManager.Instance.FBIsAlreadyJoinGroup());

        // Logged out, the share button logs in; the login is cancelled.
        bool loginFailed = false;
        // Subscribed before pressing Share, because the cancelled login reports through this event
        // within the 10 frames stepped below.
        SocialManager.Instance.OnFacebookLoginFail += () => loginFailed = true;
        popup.btnShareFB.onClick.Invoke();
        EngineLoop.StepUntil(() => loginFailed, 10);
        Assert.True(loginFailed);

        // As a login would: the share button now shares, and only a share that went through pays.
        SocialManager.Instance.OnFacebookLoginSuccessed();
        popup.btnShareFB.onClick.Invoke();
        EngineLoop.Step();
        EngineLoop.Step();
        // Pressing Share alone pays nothing: two frames later the wallet still shows only the
        // earlier 500.
        Assert.Equal(money + 500, wallet.Money);
        SocialManager.Instance.OnFacebookShareSuccessed();
        SocialManager.Instance.OnFacebookShareSuccessed();
        // Two success callbacks pay the 500 share reward once, taking the total from money + 500
        // to money + 1000.
        Assert.Equal(money + 1000, wallet.Money);

        Restart();
        Boot();
        // After Restart and Boot the flags come back from the saves: like, follow and share
        // persist, while Instagram was never pressed.
        Assert.True(SocialManager.Instance.FBIsAlreadyLike());
        Assert.True(SocialManager.Instance.TwitterIsAlreadyFollow());
        Assert.True(SocialManager.Instance.FBIsAlreadyShare());
        Assert.False(SocialManager.Instance.InstagramIsAlreadyFollow());
    }
}
