/*
 * Checks the start sequence: the language's splash animation at one second, the Main scene at
 * three, the loading halves opening to ±320 a second later, ShowSplashInMain saved as 0 and no
 * exception in the output.
 */
using UnityEngine;
using Xunit;

public class StartTests : HostTest {
    readonly string splash;

    public StartTests() : this("en_US.UTF-8", "PlaySplash") { }

    /// <summary>
    /// LANG goes to the base constructor so it is set before the host starts.
    /// </summary>
    protected StartTests(string lang, string splash) : base(lang) {
        this.splash = splash;
    }

    [Fact]
    public void SplashPlaysThenMainMenuOpens() {
        Run("wait 1");
        Assert.Equal(splash, Find<Animator>("Splash").state);
        Run("wait 2");
        Assert.Equal("Main", Engine.ActiveScene);
        Transform left = Find<Transform>("LoadingLeft"), right = Find<Transform>("LoadingRight");
        Assert.Equal(0f, left.localPosition.x);
        Run("wait 1");
        Assert.Equal(-320f, left.localPosition.x);
        Assert.Equal(320f, right.localPosition.x);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowSplashInMain", 1));
        Assert.DoesNotContain("Exception", Output);
    }
}

public class ChineseStartTests : StartTests {
    /// <summary>
    /// Reruns the start test with a Chinese LANG and its splash state.
    /// </summary>
    public ChineseStartTests() : base("zh_CN.UTF-8", "PlaySplash_CN") { }
}
