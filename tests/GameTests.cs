/*
 * Tests the running game: start, flight, climbing, coins, pause, leaving, the partner ad, monsters
 * and scenery. GameTest is the shared base for the game tests: Play walks from the menu into a
 * game, and Lift places the player at a chosen score. X reads local x positions and Y reads world
 * y positions.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public abstract class GameTest : HostTest {
    // From the menu into a game, as a player does.
    protected void Play() {
        // Three seconds in the menu, then three more for the game scene to start.
        Run("wait 3", "click UICamera StartGame", "wait 3");
    }

    protected static Rigidbody2D Body { get { return GameManager.Instance.Player; } }

    // Puts the player at that score, at rest.
    protected static void Lift(int score) {
        Body.position = new Vector2(0, score - 4.5f);
        Body.velocity = Vector2.zero;
    }

    protected static float X(string name) { return GameObject.Find(name).transform.localPosition.x; }

    protected static float Y(string name) { return GameObject.Find(name).transform.position.y; }
}

public class GameTests : GameTest {
    [Fact]
    public void StartGameOpensTheChosenRoleOnAFirstLevel() {
        UserDataManager.Instance.CurrentRole = 2;
        Play();
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.True(Shown("Role_2"));
        Assert.Single(new[] { "Level0", "Level1", "Level3" }, Shown);
        Assert.Equal(-490f, X("StartBGLeft"), 3);
        Assert.Equal(490f, X("StartBGRight"), 3);
    }

    [Fact]
    public void FlyingPushesUpAndSidewaysWithWindTiltAndBoundary() {
        Play();
        float y = Body.position.y;
        Run("click GameManager OnDown", "wait 1");
        Assert.True(Body.position.y > y + 1);
        Assert.Equal(-2.6f, Body.position.x, 4);
        Assert.True(Body.velocity.x < -3.9f);
        Assert.Equal(4f, Body.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(y - 1.2f, Y("WindLeft"), 3);
        Assert.Equal(-1f, Find<SpriteRenderer>("WindLeft").material.mainTextureOffset.x, 1);
        Assert.Equal(-2.6f, Camera.main.transform.position.x, 4);
        Run("click GameManager OnUp", "click GameManager OnDown", "wait 0.5");
        Assert.False(Shown("WindLeft"));
        Assert.True(Shown("WindRight"));
        Assert.True(Body.velocity.x > 0);
        Assert.True(Body.transform.rotation.eulerAngles.z > 180);
    }

    [Fact]
    public void ClimbingScoresAndPlacesNewLevelsAndRemovesOldOnes() {
        Play();
        Lift(450);
        Run("wait 0.1");
        Assert.Equal("450", Text("Score"));
        Assert.Equal("2-1", Text("LvInfo"));
        Assert.InRange(Y("Level4"), 153, 156);
        Assert.True(Shown("Level5") || Shown("Level6"));
        Assert.True(Shown("LevelBG1") && Shown("LevelBG0"));
        Assert.Equal(Body.position.y, Camera.main.transform.position.y, 4);
        Assert.Equal(450 - 20.67f, Y("Ground"), 3);
        Assert.True(Shown("LV_0") && Shown("LV_A_BG"));
        Run("wait 5");
        Assert.False(Shown("LV_0") || Shown("LV_A_BG"));
        Assert.Equal("450", Text("Score"));
    }

    [Fact]
    public void CoinsAddToTheSavedCoinsWithAFadingEffectAndSound() {
        UserDataManager.Instance.GameCoin = 40;
        Play();
        float y = Y("Coin");
        Run("hit Coin");
        GameObject effect = GameObject.Find("CoinEffect");
        Assert.Equal("41", Text("GameCoin"));
        Assert.False(Shown("Coin"));
        Assert.True(AudioManager.Instance.Coin_Audio.isPlaying);
        Run("hit BigCoin", "wait 0.7");
        Assert.Equal("46", Text("GameCoin"));
        Assert.False(Shown("BigCoin"));
        Assert.InRange(effect.transform.position.y, y + 0.2f, y + 0.9f);
        Assert.InRange(effect.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
        Run("wait 1");
        Assert.True(effect == null);
        Assert.Equal(40, UserDataManager.Instance.GameCoin);
    }

    [Theory]
    [InlineData("click GameManager PauseGame")]
    [InlineData("key escape")]
    [InlineData("click GameManager OnApplicationFocus")]
    public void PauseStopsTimeAndMonsterSoundsUntilTheCountdownEnds(string pause) {
        Play();
        Run("enter TriggerRegion", pause);
        AudioSource sound = Find<AudioSource>("Mouse");
        Assert.True(Shown("PanelPause"));
        Assert.True(Find<BlurOptimized>("GameManager").enabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(sound.isPlaying);
        Run("key escape", "wait 3.1");
        Assert.False(Shown("PanelPause"));
        Assert.False(Find<BlurOptimized>("GameManager").enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(sound.isPlaying);
    }

    [Theory]
    [InlineData("ResetGame", "Game")]
    [InlineData("BackMain", "Main")]
    public void LeavingAPausedGameRestartsOrGoesBackToTheMenu(string method, string scene) {
        Play();
        Run("click GameManager PauseGame", "click GameManager " + method, "wait 1");
        Assert.Equal(scene, Engine.ActiveScene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("PanelPause"));
    }

    [Fact]
    public void PartnerAdSlidesInAndBackOnContinuing() {
        Play();
        Assert.Equal(320f, X("MrpMan"), 3);
        Assert.Equal(640f, X("MrpAd"), 3);
        Run("click GameManager PauseGame", "click GameManager ShowMrpAd", "wait 2.1");
        Assert.Equal(400f, X("MrpMan"), 3);
        Assert.Equal(0f, X("MrpAd"), 3);
        Run("click GameManager PlayCountDown", "wait 3.1");
        Assert.Equal(320f, X("MrpMan"), 3);
        Assert.Equal(640f, X("MrpAd"), 3);
    }

    [Fact]
    public void TriggeredMonsterMovesWithSoundAndGoesAndLanternPlays() {
        Play();
        GameObject mouse = GameObject.Find("Mouse");
        Vector3 from = mouse.transform.position;
        Run("enter TriggerRegion", "enter TriggerRegion_Anim", "wait 2");
        Assert.True(mouse.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Mouse", GameManager.Instance.currentMonsterName);
        Assert.Equal(from.x - 10, mouse.transform.position.x, 0);
        Assert.Equal(from.y - 10, mouse.transform.position.y, 0);
        Assert.Equal("Play", Find<Animator>("Lantern").state);
        Run("wait 2.1");
        Assert.True(mouse == null);
    }

    [Fact]
    public void SceneryOrbitsLocksBobsSnowsAndFollowsTheClimb() {
        Play();
        Transform moon = GameObject.Find("Moon").transform;
        moon.position = new Vector3(5, 3, 0);
        float snow = Find<ParticleSystem>("Snow").time;
        // With time frozen, the moon still returns to x = 0 keeping its y, and the snow still
        // advances by one second.
        Time.timeScale = 0;
        Run("wait 1");
        Assert.Equal(0f, moon.position.x);
        Assert.Equal(3f, moon.position.y);
        Assert.Equal(snow + 1, Find<ParticleSystem>("Snow").time, 2);
        Time.timeScale = 1;
        Vector3 bird = GameObject.Find("Bird").transform.position;
        // After climbing to 45, the bird moves 2 units from (-1, 8) and the coin bobs near 8.2.
        // The mountain and water lag the background by 1/30 and 1/15 of its height.
        Lift(45);
        Run("wait 1");
        Vector3 now = GameObject.Find("Bird").transform.position;
        Assert.Equal(2f, (now - new Vector3(-1, 8, 0)).magnitude, 3);
        Assert.True((now - bird).magnitude > 1);
        Assert.InRange(Y("Coin"), 8.2f, 8.25f);
        float bg = Y("LV_A_BG");
        Assert.Equal(bg - bg / 30, Y("Mountain1"), 3);
        Assert.Equal(bg - bg / 15, Y("Water"), 3);
        Assert.Equal(51.12f, Y("Wall01"), 3);
    }
}
