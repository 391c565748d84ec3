/*
 * Each test starts from a new, offline install, seeds the PlayerPrefs it needs, and starts the
 * game. It then sends the same press lines the example reads and checks the reported changes,
 * script fields and saved prefs. Game.Out captures standard output, where the ads and the browser
 * write. Random results are checked by ranges or by repeating until both outcomes appear.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, from the presses that the scene's buttons make.
public class JobTests
{
    /// <summary>
    /// A property rather than a field, because each Game.Start builds a new GameManager.
    /// </summary>
    static GameManager manager => Game.Manager;

    [Fact]
    public void ChangePageShowsThatPageAndNowAndThenAnInterstitial()
    {
        Game.Install();
        Game.Start();
        // Page 2 is the one shown at start, so the first change hides Menu2.
        int last = 2;
        foreach (int page in new[] { 1, 3, 4, 2 })
        {
            var screen = Game.Do("MenuManager.ChangePage " + page);
            Assert.Contains("MenuManager.Menu" + page + " shown", screen);
            Assert.Contains("MenuManager.Menu" + last + " hidden", screen);
            last = page;
        }
        // The ad stub always has an initialized ad ready, so only the game's own choice decides
        // when the interstitial appears; 200 changes must show one.
        Assert.Contains("Ad shown: interstitial", Game.Out(Enumerable.Range(0, 200).Select(i => "MenuManager.ChangePage " + (i % 4 + 1)).ToArray()));
    }

    [Fact]
    public void BoxTwoIsPaidAndGivesCoinsGemsACardAndExperience()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 1500);
        Game.Start();
        Assert.Contains("BoxOpen.WinBox shown", Game.Do("BoxOpen.BoxSet 2"));
        // Box 2 costs 1000 of the 1500 coins.
        Assert.Equal(500, manager.coin);
        Game.Do("BoxOpen.OpenBox", "BoxOpen.OpenGem", "BoxOpen.OpenCard", "BoxOpen.End");
        var box = Game.Get<BoxOpen>();
        // The box pays between 600 and 1099 coins on top of the 500 left.
        Assert.InRange(manager.coin - 500, 600, 1099);
        Assert.Equal("x" + (manager.coin - 500), box.coinText.text);
        Assert.Equal("x" + manager.gem, box.gemText.text);
        Assert.Equal(1, Game.Get<Inventory>().count.Sum());
        // The card's name is also its PlayerPrefs key, which now holds one copy.
        Assert.Equal(1, PlayerPrefs.GetInt(box.nameCard.text));
        Assert.Equal(1, Game.Get<quests>().id[1]);
        Assert.InRange(manager.experience, 10, 29);
    }

    [Fact]
    public void EnoughExperienceLevelsUpAndTheRewardIsPaidAndSaved()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 1000);
        // Starting at 99 experience, the box's experience crosses the level; the 1000 coins pay
        // exactly for box 2.
        PlayerPrefs.SetFloat("exp", 99);
        Game.Start();
        var screen = Game.Do("BoxOpen.BoxSet 2", "BoxOpen.OpenBox", "BoxOpen.OpenGem", "BoxOpen.OpenCard", "BoxOpen.End");
        Assert.Contains("GameManager.levelUp shown", screen);
        Assert.Contains("GameManager.countReward: x300", screen);
        Assert.Contains("GameManager.LevelText: 2", screen);
        // The expected total is the current coins plus the 300 reward shown.
        int coins = manager.coin + 300;
        screen = Game.Do("GameManager.getReward");
        Assert.Contains("GameManager.levelUp hidden", screen);
        Assert.Contains("GameManager.CoinText: " + coins, screen);
        Assert.Equal(coins, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void SellingAHeroPaysItsCountTimesItsPriceAndAHeroWithNoneOpensNoWindow()
    {
        Game.Install();
        // Pam is hero 14; two copies sell for 1400, and 100 + 1400 = 1500 coins.
        PlayerPrefs.SetInt("Pam", 2);
        PlayerPrefs.SetInt("coin", 100);
        Game.Start();
        var screen = Game.Do("Inventory.SellHero 14");
        Assert.Contains("Inventory.SellWindow shown", screen);
        Assert.Contains("Inventory.PriceT: 1400", screen);
        screen = Game.Do("Inventory.Sell");
        Assert.Contains("GameManager.CoinText: 1500", screen);
        Assert.Contains("Inventory.countText[14]: x 0", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("Pam"));
        // Nita, hero 1, has no copies, so no window opens.
        Assert.DoesNotContain("Inventory.SellWindow shown", Game.Do("Inventory.SellHero 1"));
    }

    [Fact]
    public void TheShopSellsItsSixBundlesAndNothingElse()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 332700);
        Game.Start();
        // 31 matches no bundle, so nothing changes.
        Game.Do("shop.buyGem 31");
        Assert.Equal((332700, 0), (manager.coin, manager.gem));
        Game.Do("shop.buyGem 30", "shop.buyGem 80", "shop.buyGem 170", "shop.buyGem 350", "shop.buyGem 900", "shop.buyGem 1850");
        // The six bundles cost 332600 coins and give 30+80+170+350+900+1850 = 3380 gems.
        Assert.Equal((100, 3380), (manager.coin, manager.gem));
        // The 100 coins left cannot pay for the smallest bundle.
        Game.Do("shop.buyGem 30");
        Assert.Equal((100, 3380), (manager.coin, manager.gem));
    }

    [Fact]
    public void TheStoreBonusIsGivenOnceAndItsButtonStaysHidden()
    {
        Game.Install();
        Game.Start();
        Assert.Contains("Browser opens https://play.google.com/store/apps/details?id=com.example.game", Game.Out("shop.getReward"));
        Assert.Equal(10, manager.gem);
        Assert.False(Game.Get<shop>().btnField.activeSelf);
        // PlayerPrefs survive Game.Start, so the button stays hidden after a restart.
        Game.Start();
        Assert.False(Game.Get<shop>().btnField.activeSelf);
    }

    [Fact]
    public void ACoinFlipPaysCountTimesTheChanceOrKeepsTheBet()
    {
        Game.Install();
        PlayerPrefs.SetInt("coin", 10000);
        Game.Start();
        bool won = false, lost = false;
        // Flips repeat, up to 40 times, until both a win and a loss have been seen.
        for (int flip = 0; flip < 40 && !(won && lost); flip++)
        {
            int coins = manager.coin;
            // A loss takes 100 coins, while a win shows 120 and nets +20; 1.4 seconds lets the
            // flip's routine finish.
            Game.Do("coinFlip.betCoin 10", "wait 1.4");
            won |= manager.msg.text == "You won <color=yellow>120</color> coins!" && manager.coin == coins + 20;
            lost |= manager.msg.text == "You lost <color=yellow>100</color> coins!" && manager.coin == coins - 100;
        }
        Assert.True(won && lost);
        Assert.Contains("Ad shown: rewarded video", Game.Out("coinFlip.addChance"));
        Assert.Equal("Your Reward: <color=yellow>130%</color>", Game.Get<coinFlip>().chanceText.text);
    }

    [Fact]
    public void RewardedVideosGiveTheirRewards()
    {
        Game.Install();
        Game.Start();
        string shown = Game.Out("ads.showReward 1", "ads.showReward 2", "ads.showReward 3", "ads.showReward 4", "ads.showReward 5");
        Assert.Equal(5, Regex.Matches(shown, "Ad shown: rewarded video").Count);
        // The five rewards give 1200 coins, 20 gems, a flipChance of 13, a CatchIt time of 12 and
        // 5 magic gems.
        Assert.Equal((1200, 20, 13, 12, 5), (manager.coin, manager.gem, PlayerPrefs.GetInt("flipChance"), Game.Get<CatchIt>().time, manager.magicGem));
        // The ad button is disabled after use and enabled again a second later.
        Assert.False(Game.Get<ads>().btn.GetComponent<Button>().interactable);
        Assert.Contains("ads.btn enabled", Game.Do("wait 1"));
    }

    [Fact]
    public void CatchingAHeadAddsThatHeroAndTheResultShowsAtTheEnd()
    {
        Game.Install();
        Game.Start();
        // After 4.1 seconds, a clone of the prefab is on screen and the timer shows 9 s.
        var screen = Game.Do("CatchIt.OnPlay", "wait 4.1");
        Assert.Contains("CatchIt.brawlerPrefab(Clone) shown", screen);
        Assert.Contains("CatchIt.leftTime: Timer:   <color=aqua>9s</color> left", screen);
        // Press finds the clone's catchBtn, because the prefab is off the object list.
        Game.Do("catchBtn.OnPointerEnter");
        Assert.Equal(1, Game.Get<Inventory>().count.Take(10).Sum());
        // Eleven seconds run out the timer, and the end screen shows an interstitial.
        Assert.Contains("Ad shown: interstitial", Game.Out("wait 11"));
        var game = Game.Get<CatchIt>();
        Assert.True(game.panel1.activeSelf && game.panel2.activeSelf && !game.catchitObj.activeSelf);
    }

    [Fact]
    public void TheDailyQuestIsDoneOnceADayAndEachQuestPaysItsMagicGems()
    {
        Game.Install();
        // Both counters start at 19, so opening two boxes completes those quests.
        PlayerPrefs.SetInt("Quest1", 19);
        PlayerPrefs.SetInt("Quest2", 19);
        PlayerPrefs.SetInt("coin", 1000);
        PlayerPrefs.SetInt("gem", 100);
        Game.Start();
        var quests = Game.Get<quests>();
        Assert.Equal(new[] { true, false, false }, quests.btns.Select(b => b.interactable));
        Game.Do("BoxOpen.BoxSet 2", "BoxOpen.OpenBox", "BoxOpen.BoxSet 3", "BoxOpen.OpenBox");
        Assert.Equal(new[] { true, true, true }, quests.btns.Select(b => b.interactable));
        Game.Do("quests.getReward 0", "quests.getReward 1", "quests.getReward 2");
        // The three quests pay 160 magic gems in all.
        Assert.Equal(160, manager.magicGem);
        Assert.Equal(new[] { 0, 0, 0 }, quests.id);
        Assert.Equal(new[] { false, false, false }, quests.btns.Select(b => b.interactable));
        Game.Start();
        // After a restart the daily quest stays done, at 0.
        Assert.Equal(0, Game.Get<quests>().id[0]);
        Assert.Equal(160, PlayerPrefs.GetInt("magicGem"));
    }

    [Fact]
    public void TheLanguageChosenLastIsShownAfterARestart()
    {
        Game.Install();
        Assert.Contains("language.shop: Shop", Game.Start());
        // setLang switches between English and Russian, and the choice survives a restart.
        Assert.Contains("language.shop: Магазин", Game.Do("language.setLang"));
        Assert.Contains("language.shop: Магазин", Game.Start());
        Game.Do("language.setLang");
        Assert.Contains("language.shop: Shop", Game.Start());
    }

    [Fact]
    public void OptionsMuteAndUnmuteAndShowAndHidePanels()
    {
        Game.Install();
        Game.Start();
        Assert.Contains("options.musicText: Off", Game.Do("options.musicOF"));
        Assert.Contains("options.musicTexta: Off", Game.Do("options.soundOff"));
        // Sound off mutes all eight sfxs.
        Assert.True(manager.sfxs.All(s => s.mute));
        Assert.Contains("options.musicText: On", Game.Do("options.musicOF"));
        Assert.Contains("options.musicTexta: On", Game.Do("options.soundOff"));
        Assert.True(manager.sfxs.All(s => !s.mute));
        // The panel is passed by name and found through Scene.Find.
        Assert.Contains("GameManager.levelUp shown", Game.Do("options.showPanel GameManager.levelUp"));
        Assert.Contains("GameManager.levelUp hidden", Game.Do("options.hidePanel GameManager.levelUp"));
    }

    [Fact]
    public void TheInstallBonusIsGivenOnce()
    {
        Game.Install();
        Game.Start();
        // Two installs in one run and one more after a restart still give only 10 gems.
        Game.Do("intro.Install", "intro.Install");
        Game.Start();
        Game.Do("intro.Install");
        Assert.Equal(10, manager.gem);
    }

    [Fact]
    public void OpenUrlOpensTheAddress()
    {
        Game.Install();
        Game.Start();
        Assert.Contains("Browser opens https://example.com/news", Game.Out("GameManager.OpenUrl https://example.com/news"));
    }
}
