/*
 * Tests the end of a run: which hits finish it, how coins, scores and achievements are stored and
 * reported, and what the death panel then offers. The panel offers revives, daily boxes and
 * sharing. Each test sets saved player data through UserDataManager before Play, then drives the
 * scene with scripted Run commands. Results are read from scene objects, PlayerPrefs and the
 * captured Output text.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeathTests : GameTest {
    static UserDataManager Data { get { return UserDataManager.Instance; } }

    // Hits a monster and waits for the death panel.
    void Die() {
        // The 1.6 s wait covers the panel's delay: the first test finds it still hidden one second
        // after the hit and shown 0.6 s later.
        Run("hit Mouse", "wait 1.6");
    }

    /// <summary>
    /// The text is escaped so the parentheses in SDK call strings match literally, and every
    /// earlier call in the same test's Output is counted too.
    /// </summary>
    int Count(string text) { return Regex.Matches(Output, Regex.Escape(text)).Count; }

    /// <summary>
    /// Reads the pay-revive button, which RevivePriceRises expects to be off once the price exceeds
    /// the coins held.
    /// </summary>
    static bool ReviveOn { get { return Find<Button>("ReviveButton").interactable; } }

    [Fact]
    public void HittingAMonsterBanksCoinsSavesScoresAndShowsTheDeathPanel() {
        // With 30 coins and a best of 3, one coin pickup must bank as 31 and a score of 120 must
        // replace the best.
        Data.GameCoin = 30;
        Data.MaxScore = 3;
        Play();
        Lift(120);
        // One second after the hit, time is already frozen and the results are saved, but the
        // panel has not appeared yet.
        Run("hit Coin", "hit Mouse", "wait 1");
        Assert.True(GameManager.isOver);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Shown("PanelDeath"));
        Assert.Equal(31, PlayerPrefs.GetInt("GameCoin"));
        Assert.Equal(120, PlayerPrefs.GetInt("LastScore"));
        Assert.Equal(120, PlayerPrefs.GetInt("MaxScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
        Assert.Contains("PrironorSDK.CommitScoreLeaderBoard(120)", Output);
        Run("wait 0.6");
        Assert.True(Shown("PanelDeath") && Shown("NewBest"));
        Assert.Equal("120", Text("DeathScore"));
        // The first paid revive of a run costs 10 coins.
        Assert.Equal("10", Text("PayRevive"));
        Assert.True(ReviveOn);
        // The first box needs 200 points, so 120 shows as 120/200 and fills 120 / 200 = 0.6 of the
        // bar.
        Assert.Equal("120/200", Text("BoxProgress"));
        Assert.Equal(0.6f, Find<Image>("BoxProgressBar").fillAmount, 3);
    }

    [Theory]
    [InlineData("Stone", false, 2, true)]
    [InlineData("Tree", true, 2, false)]
    [InlineData("Mouse", true, 2, false)]
    [InlineData("Ground", false, 15, false)]
    [InlineData("Ground", false, 16, true)]
    [InlineData("Ground", true, 16, false)]
    public void HitsEndTheRunOutsideGodAndTheGroundOnlyAboveFifteen(string thing, bool god, int score, bool over) {
        Play();
        Lift(score);
        Find<PlayerManager>("Player").God = god;
        Run("wait 0.1", "hit " + thing);
        Assert.Equal(over, GameManager.isOver);
        // When the hit is survived, time keeps running at normal speed.
        Assert.Equal(over ? 0f : 1f, Time.timeScale);
    }

    [Theory]
    [InlineData(499, 0)]
    [InlineData(500, 1)]
    [InlineData(1999, 2)]
    [InlineData(2000, 3)]
    public void ScoreAchievementsUnlockAt500And1000And2000(int score, int achievements) {
        Play();
        Lift(score);
        Run("hit Mouse");
        Assert.Equal(achievements, Count("PrironorSDK.UnlockAchievements("));
    }

    [Fact]
    public void LevelAchievementsCountOnlyLevelsPassedForTheFirstTime() {
        // The 100 coins pay for the 10-coin revive, and Lift(175) followed by a short wait lets
        // the run pass a level before dying.
        Data.GameCoin = 100;
        Play();
        Lift(175);
        Run("wait 0.1");
        Die();
        Assert.Contains("PrironorSDK.UnlockAchievementsSteps(<achievement-id-4>, 1)", Output);
        // The 6.1 s wait covers the revive countdown and the blinking God period, so the second
        // Die really ends the run. The level passed again must not add a second step.
        Run("click GameManager PayReviveGame", "wait 6.1");
        Die();
        Assert.Equal(1, Count("UnlockAchievementsSteps"));
    }

    [Theory]
    [InlineData("PayReviveGame", 90)]
    [InlineData("FreeReviveGame", 100)]
    public void ReviveCountsDownThenFliesAgainBlinkingForThreeSeconds(string revive, int coins) {
        Data.GameCoin = 100;
        Play();
        Die();
        SpriteRenderer sprite = Body.GetComponent<SpriteRenderer>();
        Run("click GameManager " + revive, "wait 2.9");
        Assert.Equal(0f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(coins, Data.GameCoin);
        Assert.False(GameManager.isOver);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("PanelDeath"));
        Run("wait 0.3");
        Assert.True(Find<PlayerManager>("Player").God);
        Assert.InRange(sprite.color.a, 0.5f, 0.99f);
        Run("click GameManager OnDown", "wait 1");
        Assert.True(Body.velocity.y > 0);
        Run("wait 1.8");
        Assert.False(Find<PlayerManager>("Player").God);
        Assert.Equal(1f, sprite.color.a);
    }

    [Fact]
    public void RevivePriceRisesAndTheButtonIsOffWhenCoinsAreShort() {
        Data.GameCoin = 70;
        Play();
        // The price doubles with each revive in a run: 10, 20, 40. Those sum to exactly the 70
        // coins set above, so the fourth death leaves 0 coins against an 80-coin price.
        foreach (int price in new[] { 10, 20, 40 }) {
            Die();
            Assert.Equal(price.ToString(), Text("PayRevive"));
            Assert.True(ReviveOn);
            Run("click GameManager PayReviveGame", "wait 6.1");
        }
        Die();
        Assert.Equal(0, Data.GameCoin);
        Assert.Equal("0", Text("GameCoin"));
        Assert.Equal("80", Text("PayRevive"));
        Assert.False(ReviveOn);
    }

    [Fact]
    public void FirstDailyBoxGivesRole2AndShowsTheNextBoxProgress() {
        Play();
        Lift(205);
        Die();
        Assert.Equal("200/200", Text("BoxProgress"));
        Run("click GameManager ShowBoxPanel");
        Assert.True(Shown("BoxClosed"));
        Run("click GameManager OpenBoxOp");
        Assert.True(Shown("BoxRole"));
        Assert.False(Shown("BoxCoins") || Shown("BoxClosed"));
        Assert.Contains(2, Data.GetUnlockRoleList());
        Assert.Equal("0/500", Text("BoxProgress"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenBoxIndex"));
        Run("click GameManager HideBoxPanel");
        Assert.False(Shown("BoxPanel"));
    }

    [Theory]
    [InlineData(1, 50, 100, true)]
    [InlineData(2, 100, 200, false)]
    public void LaterBoxesGiveCoinsAndTheLastHidesTheBox(int box, int min, int max, bool more) {
        Data.FirstOpenBox = false;
        Data.OpenBoxIndex = box;
        Data.OpenBoxScore = 1000;
        Data.LastOpenBoxTime = TimeTools.ConvertDateTimeInt(DateTime.Now.Date);
        Play();
        Die();
        Run("click GameManager ShowBoxPanel", "click GameManager OpenBoxOp");
        Assert.True(Shown("BoxCoins"));
        Assert.False(Shown("BoxRole"));
        Assert.InRange(Data.GameCoin, min, max);
        Assert.Equal("X" + Data.GameCoin, Text("BoxCoinText"));
        Assert.Equal(more, Shown("Box"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void ADaysChangeBringsTheBoxesBack(int daysAgo, bool box) {
        Data.OpenBoxIndex = 3;
        Data.LastOpenBoxTime = TimeTools.ConvertDateTimeInt(DateTime.Now.Date.AddDays(-daysAgo));
        Play();
        Die();
        Assert.Equal(box, Shown("BoxProgress"));
        Assert.Equal(box ? 0 : 3, Data.OpenBoxIndex);
    }

    [Theory]
    [InlineData("ShareToWechat", "ShareWechat")]
    [InlineData("ShareToSina", "ShareSina")]
    [InlineData("ShareToFacebook", "ShareFacebook")]
    public void SharingSendsTheTextWithTheLastScore(string method, string sdk) {
        Data.MaxScore = 500;
        Play();
        Lift(42);
        Die();
        Run("click GameManager ShowSharePanel");
        Assert.Equal("ShowShare", Find<Animator>("SharePanel").state);
        Run("click GameManager " + method);
        Assert.Contains("PrironorSDK." + sdk + "(My lantern flew 42 high!)", Output);
        Run("click GameManager HideSharePanel");
        Assert.Equal("HideShare", Find<Animator>("SharePanel").state);
    }
}
