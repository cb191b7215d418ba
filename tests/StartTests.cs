using UnityEngine;
using Xunit;

public class StartTests : HostTest {
    [Fact]
    public void SplashPlaysThenMainMenuOpens() {
        Run("wait 1");
        Assert.Equal("PlaySplash", Find<Animator>("Splash").state);
        Run("wait 2");
        Assert.Equal("Main", Engine.ActiveScene);
        Assert.DoesNotContain("Exception", Output);
    }
}
