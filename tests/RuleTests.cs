/*
 * Checks the game's rules by driving it through scripted commands and reading back the screen text
 * and the manager's saved values. Each case calls Game.Install, seeds PlayerPrefs and then calls
 * Game.Start, so the seeded coin, gem, magicGem and level values are the ones that start reads.
 * Later cases in a test call Game.Start again without Install, which keeps the current stock and
 * changes only the level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: prices, limits and level gates.
public class RuleTests
{
    static GameManager manager => Game.Manager;

    /// <summary>
    /// A box counts as opened only when the command's screen output reports the win box as shown.
    /// </summary>
    static bool Opens(int box) => Game.Do("BoxOpen.BoxSet " + box).Contains("BoxOpen.WinBox shown");

    [Fact]
    public void EachBoxTakesItsPriceAndWithTooLittleNothingIsPaidOrOpened()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 999);
        PlayerPrefs.SetInt("gem", 99);
        PlayerPrefs.SetInt("magicGem", 9);
        Game.Start();
        // With one short of every price (999 coin, 99 gem, 9 magicGem), none of boxes 2 to 6 may
        // open, and the next line checks that nothing was taken either.
        Assert.DoesNotContain(Enumerable.Range(2, 5), Opens);
        Assert.Equal((999, 99, 9), (manager.coin, manager.gem, manager.magicGem));

        Game.Install();
        PlayerPrefs.SetInt("coin", 1000);
        PlayerPrefs.SetInt("gem", 100);
        PlayerPrefs.SetInt("magicGem", 160);
        Game.Start();
        // Select is lazy, so the boxes are only bought when Assert.Equal enumerates the result, in
        // order 2 to 6, each delta taken against the stock left by the box before.
        var spent = Enumerable.Range(2, 5).Select(box =>
        {
            var before = (manager.coin, manager.gem, manager.magicGem);
            Game.Do("BoxOpen.BoxSet " + box);
            return (before.coin - manager.coin, before.gem - manager.gem, before.magicGem - manager.magicGem);
        });
        // Box 2 costs 1000 coin, box 3 costs 100 gem, and boxes 4 to 6 cost 10, 50 and 100
        // magicGem, which is why 160 magicGem is exactly enough: 10 + 50 + 100.
        Assert.Equal(new[] { (1000, 0, 0), (0, 100, 0), (0, 0, 10), (0, 0, 50), (0, 0, 100) }, spent);
    }

    [Fact]
    public void TheFreeBoxIsClosedForFiveSecondsAfterItEnds()
    {
        Game.Install();
        Game.Start();
        var screen = Game.Do("BoxOpen.BoxSet 1", "BoxOpen.OpenBox", "BoxOpen.OpenGem");
        // The gem window does not always appear, so the card is only taken when it is active.
        if (Game.Get<BoxOpen>().WinGem.activeSelf) screen = Game.Do("BoxOpen.OpenCard");
        Assert.InRange(manager.experience, 5, 14);
        Assert.Contains("BoxOpen.FreeText: 5", screen);
        // At 4.9 seconds the free box must still refuse to open; 0.1 seconds more makes 5 and the
        // label turns back to Free.
        Game.Do("wait 4.9");
        Assert.DoesNotContain("BoxOpen.WinBox shown", Game.Do("BoxOpen.BoxSet 1"));
        Assert.Contains("BoxOpen.FreeText: Free", Game.Do("wait 0.1"));
        Assert.Contains("BoxOpen.WinBox shown", Game.Do("BoxOpen.BoxSet 1"));
    }

    [Fact]
    public void AMagicBoxGivesACardAtEachEndUntilItCloses()
    {
        Game.Install();
        PlayerPrefs.SetInt("magicGem", 10);
        Game.Start();
        // The count is fetched once and summed after each step, so the checks rely on it showing
        // later changes.
        var count = Game.Get<Inventory>().count;
        Game.Do("BoxOpen.BoxSet 4", "BoxOpen.OpenBox", "BoxOpen.OpenGem", "BoxOpen.OpenCard");
        for (int end = 1; end <= 4; end++)
        {
            // Each of four ends adds one card to the one from OpenCard; the fifth end shows
            // Optimize[0] instead and the total stays at 5.
            Game.Do("BoxOpen.End");
            Assert.Equal(1 + end, count.Sum());
        }
        Assert.Contains("BoxOpen.Optimize[0] shown", Game.Do("BoxOpen.End"));
        Assert.Equal(5, count.Sum());
    }

    [Fact]
    public void BigCoinBetsNeedLevelFourAndGemBetsLevelEight()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 20000);
        PlayerPrefs.SetInt("gem", 1000);
        PlayerPrefs.SetInt("level", 3);
        Game.Start();
        // At level 3 the 500 coin bet is refused and no coin is taken.
        Assert.Contains("GameManager.msg: You must be above level <color=aqua>4</color>!", Game.Do("coinFlip.betCoin 500"));
        Assert.Equal(20000, manager.coin);

        PlayerPrefs.SetInt("level", 7);
        Game.Start();
        Assert.Contains("GameManager.msg: You must be above level <color=aqua>8</color>!", Game.Do("coinFlip.betGem 10"));
        Game.Do("coinFlip.betCoin 1500");
        // The refused gem bet leaves 1000 gem, while the allowed 1500 coin bet takes the coin from
        // 20000 down to 5000.
        Assert.Equal((5000, 1000), (manager.coin, manager.gem));

        PlayerPrefs.SetInt("level", 8);
        Game.Start();
        Game.Do("coinFlip.betGem 10", "wait 1.4");
        // After 1.4 seconds the 10 gem bet has settled either way: 100 gem lost or 20 gem won.
        Assert.Contains(manager.gem, new[] { 900, 1020 });
    }
}
