/*
 * Tests features around the run: shop ad rewards and their daily limit, and the role carousel
 * bought with coins or through the store. Also covered are the hidden ten-click gift, web links,
 * play-services screens, recording buttons and the rank list. The last tests load the ad test
 * scene and check the SDK connectors' per-block state dictionaries. Most tests open with a 3 s
 * wait before touching the menu, and results are read from UI text, saved data, static state and
 * the Output log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests : HostTest {
    /// <summary>
    /// Taken once as midnight of today; tests step back whole days by subtracting 86400, one day in
    /// seconds.
    /// </summary>
    static readonly int Today = TimeTools.ConvertDateTimeInt(DateTime.Now.Date);

    /// <summary>
    /// The menu shop opens straight from UICamera, while the in-game shop needs a game to be
    /// started first.
    /// </summary>
    void OpenShop(string shop) {
        if (shop == "UICamera") Run("wait 3", "click UICamera ShowShop");
        else Run("wait 3", "click UICamera StartGame", "wait 2.5", "click GameManager ShowShop");
    }

    /// <summary>
    /// Sets the coins and saves them before the scene is driven.
    /// </summary>
    static void Coins(int coins) {
        UserDataManager.Instance.GameCoin = coins;
        UserDataManager.Instance.Save();
    }

    /// <summary>
    /// Role ids start at 1, while RoleGameObjList starts at 0.
    /// </summary>
    static RoleUIShow Role(int id) { return Find<RoleCreate>("RoleScroll").RoleGameObjList[id - 1].GetComponent<RoleUIShow>(); }

    [Fact]
    public void WatchingAnAdAddsTodaysNextReward() {
        Run("wait 3", "click UICamera ShowShop", "click UICamera LookAD", "wait 0.1");
        Assert.Equal("25", Text("GameCoin"));
        Run("click UICamera StartGame", "wait 2.5", "click GameManager ShowShop", "click GameManager LookAD", "wait 0.1");
        Assert.Equal("55", Text("GameCoin"));
        Assert.Equal("35", Text("ADGameCoin"));
        Run("click GameManager HideShop", "wait 0.2");
        Assert.False(Shown("PanelShop"));
    }

    [Theory]
    [InlineData("UICamera")]
    [InlineData("GameManager")]
    public void TenAdsADayAtMostThenAdMax(string shop) {
        OpenShop(shop);
        // Eleven clicks yield only ten reward callbacks. The ten payouts are 25 + 30 + … + 70 =
        // 475, and the eleventh click is ignored once AdMax shows.
        for (int i = 0; i < 11; i++) Run("click " + shop + " LookAD", "wait 0.1");
        Assert.Equal("475", Text("GameCoin"));
        Assert.Equal(10, Output.Split("RewardCallback,param").Length - 1);
        Assert.True(Shown("AdMax"));
        Assert.False(Shown("AdGetGameCoin"));
    }

    [Theory]
    [InlineData("UICamera")]
    [InlineData("GameManager")]
    public void ADayChangeResetsTheAdCount(string shop) {
        OpenShop(shop);
        Run("click " + shop + " LookAD", "wait 0.1");
        // Moving ADTime a day back makes the next ad the first of a new day. It pays 25 again (25
        // + 25 = 50) and the count restarts at 1.
        UserDataManager.Instance.ADTime = Today - 86400;
        Run("click " + shop + " LookAD", "wait 0.1");
        Assert.Equal("50", Text("GameCoin"));
        Assert.Equal(1, UserDataManager.Instance.ADCount);
    }

    [Theory]
    [InlineData(0, 10, null)]
    [InlineData(1, 10, "25")]
    [InlineData(0, 3, "40")]
    public void TheAdCountIsKeptForItsDay(int daysAgo, int count, string reward) {
        UserDataManager.Instance.ADTime = Today - daysAgo * 86400;
        UserDataManager.Instance.ADCount = count;
        UserDataManager.Instance.Save();
        Run("wait 3");
        Assert.Equal(reward == null, Shown("AdMax"));
        Assert.Equal(reward, GameObject.Find("ADGameCoin")?.GetComponent<Text>().text);
    }

    [Theory]
    [InlineData("UICamera")]
    [InlineData("GameManager")]
    public void TheAdButtonIsOffWhileTheShopAdIsNotReady(string shop) {
        // Dropping the shop block from the served blocks makes the SDK report the shop ad as not
        // ready.
        LedouSDKForAndroid.ServedBlocks.Remove("video_shop");
        OpenShop(shop);
        Assert.False(Find<Button>("LookAdButton").interactable);
    }

    [Fact]
    public void RoleBoughtWithCoinsIsUsedByTheNextGame() {
        // Roles sit 300 apart, so a drag of -300 reaches role 2, which costs 300 coins: 1000 − 300
        // = 700.
        Coins(1000);
        Run("wait 3", "click UICamera ShowRole", "drag RoleScroll -300", "click UICamera CharacterUnLock", "wait 0.1");
        Assert.Equal("700", Text("GameCoin"));
        Assert.Equal("2/6", Text("RoleProgress"));
        Assert.False(Role(2).Lock.activeSelf);
        Run("click UICamera CharacterChoose", "click UICamera StartGame", "wait 2.5");
        Assert.True(Shown("Role_2") && !Shown("Role_1"));
    }

    [Theory]
    [InlineData(-140, 1)]
    [InlineData(-160, 2)]
    [InlineData(-2000, 6)]
    [InlineData(500, 1)]
    public void TheScrollCentresTheNearestRole(float dx, int role) {
        Run("wait 3", "drag RoleScroll " + dx);
        Assert.Equal(-(role - 1) * 300f, Find<Transform>("RoleScroll").localPosition.x);
        Assert.Equal(role == 1, Find<Button>("ChooseButton").interactable);
        Assert.Equal(role != 1, Find<Button>("UnlockButton").interactable);
    }

    [Theory]
    [InlineData(300, true)]
    [InlineData(299, false)]
    public void ARoleNeedsItsPriceInCoins(int coins, bool bought) {
        Coins(coins);
        Run("wait 3", "drag RoleScroll -300", "click UICamera CharacterUnLock", "wait 0.3");
        Assert.Equal((bought ? coins - 300 : coins).ToString(), Text("GameCoin"));
        Assert.Equal(bought ? "2/6" : "1/6", Text("RoleProgress"));
        Assert.Equal(bought, Find<CanvasGroup>("LackCoin").alpha == 0);
        Assert.Equal(!bought, Role(2).Lock.activeSelf);
    }

    [Theory]
    [InlineData(-900, 4, "role_1")]
    [InlineData(-1500, 6, "role_2")]
    public void AStoreRoleIsSentToTheStore(float dx, int role, string product) {
        Coins(20000);
        product = "com.dalnorex.pritarex.skylantern." + product;
        Run("wait 3", "drag RoleScroll " + dx, "click UICamera CharacterUnLock", "wait 0.1");
        Assert.Contains("testlog-Purchase product:" + product, Output);
        Assert.True(Shown("PurchaseFailTip"));
        Assert.Equal("20000", Text("GameCoin"));
        Assert.Equal("1/6", Text("RoleProgress"));
        UnityPlayer.UnitySendMessage("LeDouSDK", "PurchaseSucceed", product);
        Run("wait 0.1");
        Assert.Equal("2/6", Text("RoleProgress"));
        Assert.False(Role(role).Lock.activeSelf);
    }

    void ClickYakumo(int times) {
        for (int i = 0; i < times; i++) Run("click UICamera OnClickYakumo");
    }

    [Fact]
    public void TenClicksGiveTheHiddenGiftOnceEver() {
        Run("wait 3");
        ClickYakumo(9);
        Assert.Equal("0", Text("GameCoin"));
        ClickYakumo(1);
        Assert.Equal("10000", Text("GameCoin"));
        foreach (string a in new[] { "s(ACHIEVEMENT_ID_PROTECT_2)", "s(ACHIEVEMENT_ID_YAKUMO_2)", "s(ACHIEVEMENT_ID_OPEN_3D_LAYER)",
            "sSteps(ACHIEVEMENT_ID_PASS_4_LAYER, 4)", "sSteps(ACHIEVEMENT_ID_ROCK_PROTECT_2, 2)", "sSteps(ACHIEVEMENT_ID_ROCK_YAKUMO_2, 2)" })
            Assert.Contains("PrironorSDK.UnlockAchievement" + a, Output);
        Run("load Main", "wait 0.1");
        ClickYakumo(20);
        Assert.Equal("10000", Text("GameCoin"));
        Assert.Single(Output.Split("ACHIEVEMENT_ID_PROTECT_2").Skip(1));
    }

    [Fact]
    public void WebPagesOpenTheirAddress() {
        Run("wait 3", "click UICamera ShowSupportPage");
        Assert.Contains("OpenURL https://apps.example/developer/studio/id000000000", Output);
        Run("click UICamera StartGame", "wait 2.5", "click GameManager VisitUrl https://example.org/a");
        Find<GameManager>("GameManager").VisitUrl("");
        Run("click GameManager VisitUrl");
        Assert.Contains("OpenURL https://example.org/a", Output);
        Assert.Equal(2, Output.Split("OpenURL").Length - 1);
    }

    [Theory]
    [InlineData("ShowGPLeaderBoards", "PrironorSDK.ShowLeaderBoard()")]
    [InlineData("ShowAchievements", "PrironorSDK.ShowAchievements()")]
    public void PlayServicesScreensAskTheSdk(string button, string call) {
        Run("wait 3", "click UICamera " + button);
        Assert.Contains(call, Output);
    }

    [Fact]
    public void RecordAndStopButtonsSwapOnTheRecordersAnswer() {
        Run("wait 3");
        Assert.True(Shown("StartRecord") && !Shown("StopRecord"));
        Run("click UICamera StartRecording");
        Assert.True(!Shown("StartRecord") && Shown("StopRecord"));
        Run("click UICamera StartGame", "wait 2.5");
        Assert.True(!Shown("StartRecord") && Shown("StopRecord"));
        Run("click GameManager StopRecording");
        Assert.True(Shown("StartRecord") && !Shown("StopRecord"));
    }

    [Theory]
    [InlineData(false, "StartRecordingFail")]
    [InlineData(true, "StopRecordingFail")]
    public void ARecorderFailureKeepsTheEarlierState(bool recording, string failure) {
        Run("wait 3");
        if (recording) Run("click UICamera StartRecording");
        UnityPlayer.UnitySendMessage("PlatformCallback", failure, "");
        Run("wait 0.05");
        Assert.Equal(recording, ReplayManager.RecordState);
        Assert.Equal(!recording, Shown("StartRecord"));
        Assert.Equal(recording, Shown("StopRecord"));
    }

    [Fact]
    public void TheRankListShowsTheBoardBestFirstWithMedals() {
        Run("wait 3", "click UICamera ShowRank");
        Transform list = Find<Transform>("RankList");
        RankItem[] rows = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<RankItem>()).ToArray();
        Assert.Equal(new[] { "1 night_sky 5100", "2 lantern_fan 2400", "3 star_kite 1500", "4 paper_moon 800" },
            rows.Select(r => r.txtRanking.text + " " + r.txtPlayer.text + " " + r.txtBestScore.text));
        Assert.Equal(new[] { "Gold", "Silver", "Bronze" }, rows.Take(3).Select(r => r.imgRanking.sprite.name));
        Assert.Equal(0f, rows[3].imgRanking.color.a);
    }

    /// <summary>
    /// Loads the ad test scene and presses its InitSDK button before any block is requested.
    /// </summary>
    void InitLSTest() {
        Run("load LSTest", "gui InitSDK", "wait 0.05");
    }

    [Fact]
    public void TheAdTestScreenShowsAReadyBlocksAdAndItsReward() {
        InitLSTest();
        Run("gui YOUR_BLOCK_ID_1=>ad ok", "gui YOUR_BLOCK_ID_3=>ad ok", "wait 0.05");
        Assert.True(LSSdkConector.blockidState["YOUR_BLOCK_ID_1"]);
        Assert.True(LSSdkConector.blockidRewardState["YOUR_BLOCK_ID_1"]);
        Assert.False(LSSdkConector.blockidState["YOUR_BLOCK_ID_3"]);
        Assert.False(LSSdkConector.blockidRewardState["YOUR_BLOCK_ID_3"]);
    }

    [Fact]
    public void AnErrorAnswerSetsTheBlocksErrorState() {
        InitLSTest();
        Run("gui YOUR_BLOCK_ID_2=>ad ok", "wait 0.05");
        UnityPlayer.UnitySendMessage("LeDouSDK", "RewardCallback", "YOUR_BLOCK_ID_2,false");
        Run("wait 0.05");
        Assert.True(LSSdkConector.playErrordState["YOUR_BLOCK_ID_2"]);
        Assert.False(LSSdkConector.blockidRewardState["YOUR_BLOCK_ID_2"]);
        Assert.False(LSSdkConector.playErrordState["YOUR_BLOCK_ID_1"]);
    }

    [Theory]
    [InlineData("true", true)]
    [InlineData("false", false)]
    [InlineData("yes", false)]
    public void TheInterstitialReadyStateIsKeptPerBlock(string state, bool ready) {
        InitLSTest();
        UnityPlayer.UnitySendMessage("LeDouSDK", "OnInterstitialAdReady", "page_death,true");
        UnityPlayer.UnitySendMessage("LeDouSDK", "OnInterstitialAdReady", "page_pause,true");
        UnityPlayer.UnitySendMessage("LeDouSDK", "OnInterstitialAdReady", "page_pause," + state);
        Run("wait 0.05");
        Assert.Equal(ready, LSSdkConector_Page.blockidState["page_pause"]);
        Assert.True(LSSdkConector_Page.blockidState["page_death"]);
    }
}
