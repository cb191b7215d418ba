/*
 * Drives the main menu end to end through host commands and checks what it shows, saves and
 * prints: device and saved language, run figures, the sound switch, store purchases and restores
 * delivered as SDK messages, activity settings, the leaderboard and the back key. Most tests first
 * wait 3 seconds so the splash has finished and the menu is loaded before they click.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest {
    const string Store = "com.dalnorex.pritarex.skylantern.";

    /// <summary>
    /// Plays one run from the menu: start, let the start transition finish, run the given flight
    /// commands, die on a stone, read the death score, then return to the menu for the caller to
    /// inspect.
    /// </summary>
    string PlayAndDie(params string[] flight) {
        Run("click UICamera StartGame", "wait 3");
        Run(flight);
        Run("hit Stone", "wait 2");
        string score = Text("DeathScore");
        Run("click GameManager BackMain", "wait 0.5");
        return score;
    }

    [Theory]
    [InlineData("zh_CN.UTF-8", "Chinese")]
    [InlineData("zh-TW", "Chinese")]
    [InlineData("fr_CA.UTF-8", "France")]
    [InlineData("pt_BR", "Portuguese")]
    [InlineData("de_DE.UTF-8", "German")]
    [InlineData("en_GB.UTF-8", "English")]
    [InlineData("xx_YY.UTF-8", "English")]
    [InlineData("", "English")]
    public void DeviceLanguageChosenFromLang(string lang, string language) {
        // The host already started with English in the base constructor, so LANG changed here is
        // read while the menu loads; underscore and hyphen regions both map to Chinese, unknown or
        // empty values fall back to English, and the choice is saved.
        Environment.SetEnvironmentVariable("LANG", lang);
        Run("wait 3");
        Assert.Equal(language, Language.LanguageService.Instance.Language.Name);
        Assert.Equal(language, PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void MenuShowsFiguresOfTheRuns() {
        Run("wait 3");
        // The first run holds for a second and takes one coin, the second dies at once, so their
        // scores differ and the first stays the best.
        string best = PlayAndDie("click GameManager OnDown", "wait 1", "click GameManager OnUp", "hit Coin");
        string last = PlayAndDie();
        Assert.NotEqual(best, last);
        Assert.Equal(last, Text("LastScore"));
        Assert.Equal("2", Text("GameCount"));
        Assert.Equal(best, Text("MaxScore"));
        Assert.Equal("1", Text("GameCoin"));
        Assert.Equal("1/6", Text("RoleProgress"));
        Assert.Equal("25", Text("ADGameCoin"));
    }

    [Fact]
    public void SoundSwitchMutesAndNextSceneKeepsIt() {
        Run("wait 3", "click UICamera SetAudio", "wait 0.5");
        AudioSource music = Find<AudioSource>("AudioManager");
        Assert.True(music.mute);
        Assert.Equal(46f, Find<Transform>("AudioSwitch").localPosition.x);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOff"));
        // The AudioSource found before reloading Main is checked again afterwards, so the same
        // music object outlives the load and keeps its mute.
        Run("load Main", "wait 0.5");
        Assert.True(music.mute);
        Assert.Equal(46f, Find<Transform>("AudioSwitch").localPosition.x);
        Run("click UICamera SetAudio", "wait 0.5");
        Assert.False(music.mute);
        Assert.True(music.isPlaying);
        Assert.Equal(100f, Find<Transform>("AudioSwitch").localPosition.x);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
    }

    [Fact]
    public void StoreUnpaidPurchaseAndEmptyRestoreShowTips() {
        Run("wait 3");
        Assert.Equal("$0.99", UserDataManager.DictProductInfo[Store + "coin_80"]);
        // Without a success message from the SDK, the purchase ends in the failure tip and adds no
        // coins.
        Run("click UICamera ShowShop", "click UICamera Purchase " + Store + "coin_80", "wait 0.6");
        Assert.True(Shown("PurchaseFailTip"));
        Assert.False(Shown("RestoreTip"));
        Assert.Equal(1f, Find<CanvasGroup>("RestoreTips").alpha);
        Assert.Equal("0", Text("GameCoin"));
        Run("wait 1.5", "click UICamera Restore", "wait 0.6");
        Assert.True(Shown("RestoreTip"));
        Assert.False(Shown("PurchaseFailTip"));
        Assert.Equal(1f, Find<CanvasGroup>("RestoreTips").alpha);
        Assert.Equal("1/6", Text("RoleProgress"));
    }

    [Fact]
    public void StoreSuccessAddsCoinsAndUnlocksRoles() {
        Run("wait 3");
        // SDK results arrive as messages and each needs a short wait to be handled; buying coin_80
        // puts 600 coins in both the label and the saved prefs.
        UnityPlayer.UnitySendMessage("LeDouSDK", "PurchaseSucceed", Store + "coin_80");
        Run("wait 0.02");
        Assert.Equal("600", Text("GameCoin"));
        Assert.Equal(600, PlayerPrefs.GetInt("GameCoin"));
        // A restore lists product ids separated by semicolons; this one leaves roles 1 and 6
        // unlocked, and unlocking all then fills the six roles and disables its button.
        UnityPlayer.UnitySendMessage("LeDouSDK", "RestoreSuccess", Store + "role_2;");
        Run("wait 0.02");
        Assert.Equal(new[] { 1, 6 }, UserDataManager.Instance.GetUnlockRoleList());
        UnityPlayer.UnitySendMessage("LeDouSDK", "PurchaseSucceed", Store + "unlockallcharacters");
        Run("wait 0.02");
        Assert.Equal("6/6", Text("RoleProgress"));
        Assert.Equal(6, UserDataManager.Instance.GetUnlockRoleList().Count);
        Assert.False(Find<Button>("UnlockAllRoles").interactable);
    }

    [Fact]
    public void ActivitySettingsSetMrpAd() {
        Run("wait 3", "click UICamera GetActivityInfos");
        Assert.Equal(LedouSDK.MrpAd, UserDataManager.Instance.mrpAd);
        // mrpAd keeps the SDK class default until the activity JSON arrives.
        UnityPlayer.UnitySendMessage("LeDouSDK", "OnGetActivityInfos", "{\"shareAd\":0,\"mrpAd\":7}");
        Run("wait 0.02");
        Assert.Equal(7, UserDataManager.Instance.mrpAd);
    }

    [Fact]
    public void GameCenterGetsDeathScoreAndShowsBoard() {
        Run("wait 3");
        Assert.True(Social.localUser.authenticated);
        string score = PlayAndDie("click GameManager OnDown", "wait 1", "click GameManager OnUp");
        Run("click UICamera ShowLeaderboard");
        // The leaderboard entry printed to the captured console must carry the local user's id and
        // the death score of this run.
        Assert.Contains("Leaderboard com.example.darkknight.skylantern.leaderboard: " + Social.localUser.id + " " + score, Output);
    }

    [Fact]
    public void LanguageChoiceSwitchesGroupsAndIsSaved() {
        Run("wait 3", "click UICamera SelectLanguage Chinese");
        Assert.True(Shown("TitleCN"));
        Assert.False(Shown("TitleEN"));
        Assert.Equal(1f, Find<Image>("LogoImageCN").color.a);
        Assert.Equal("Chinese", PlayerPrefs.GetString("Language"));
        Run("click UICamera SelectLanguage English");
        Assert.True(Shown("TitleEN"));
        Assert.False(Shown("TitleCN"));
        Assert.Equal(0f, Find<Image>("LogoImageCN").color.a);
        Assert.Equal("English", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void SavedLanguageBeatsDeviceLanguage() {
        // A language saved before the menu loads wins over a Chinese LANG.
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        PlayerPrefs.SetString("Language", "English");
        Run("wait 3");
        Assert.True(Shown("TitleEN"));
        Assert.Equal(0f, Find<Image>("TitleImageCN").color.a);
    }

    [Fact]
    public void BackKeyClosesShopThenAsksExit() {
        Run("wait 3", "click UICamera ShowShop");
        Assert.Equal("ShowShop", Find<Animator>("UI").state);
        Run("key escape");
        Assert.Equal("HideShop", Find<Animator>("UI").state);
        Assert.DoesNotContain("ShowGameExit", Output);
        // With the shop closed, a second escape calls the exit prompt, seen only in the output.
        Run("key escape");
        Assert.Contains("PrironorSDK.ShowGameExit()", Output);
    }

    [Theory]
    [InlineData("ShowRole", "HideRole")]
    [InlineData("ShowSetting", "HideSetting")]
    [InlineData("ShowCredits", "ShowSetting")]
    [InlineData("StartGame", "")]
    public void BackKeyClosesTheOpenPanel(string open, string state) {
        // Cases: role and setting panels play their hide states, credits fall back to the setting
        // panel, and during a game no menu state is set; none asks to exit.
        Run("wait 3", "click UICamera " + open, "key escape");
        Assert.Equal(state, Find<Animator>("UI").state);
        Assert.DoesNotContain("ShowGameExit", Output);
    }

    [Fact]
    public void BackKeyClosesLanguageListThenSetting() {
        Run("wait 3", "click UICamera ShowSetting", "click UICamera ShowLanguage", "wait 0.5");
        Transform list = Find<Transform>("LanguageSetting");
        Assert.Equal(0f, list.localPosition.y);
        // The language list slides away first, leaving the setting panel shown; the next escape
        // hides settings.
        Run("key escape", "wait 0.5");
        Assert.Equal(-1136f, list.localPosition.y);
        Assert.Equal("ShowSetting", Find<Animator>("UI").state);
        Run("key escape");
        Assert.Equal("HideSetting", Find<Animator>("UI").state);
        Assert.DoesNotContain("ShowGameExit", Output);
    }
}
