/*
 * Loads the scene offline with saved coin, gem and level, and checks that the start panel stays up
 * through loading and is gone after four seconds.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void OfflineStartShowsTheSavedProgressAfterTheSplash()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 500);
        PlayerPrefs.SetInt("gem", 20);
        PlayerPrefs.SetInt("level", 3);

        Assert.DoesNotContain("GameManager.startPanel hidden", Scene.Load());
        // After four seconds the offline notice and the seeded 500 coin, 20 gem and level 3 must
        // all be on screen.
        var screen = Scene.Do("wait 4");

        Assert.Contains("GameManager.startPanel hidden", screen);
        Assert.Contains("GameManager.bg shown", screen);
        Assert.Contains("GameManager.msg: You are offline!", screen);
        Assert.Contains("GameManager.CoinText: 500", screen);
        Assert.Contains("GameManager.GemText: 20", screen);
        Assert.Contains("GameManager.LevelText: 3", screen);
    }
}
