/*
 * Checks the glyph shop, the glyph buttons, the next-unlock bar, the stats and the heart shop
 * against seeded saves. Purchases are made by calling the shop scripts directly. Several tests
 * check both the in-memory statistics and what Savemanager.LoadPLayer reads back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingAGlyphAddsFiveGamesForAHundredCoins()
    {
        Save(() => GameManager.savGlyphData["fireEnabled"] = 1);
        GameScene scene = StartGame();

        // Starting from the unseeded 100 coins, buying fire adds 5 games and leaves 0 coins, which
        // shows in the glyph counter, the coin text and the save.
        GlyphScript.glyphScriptStatic.AddGlyphToInventory("fire");

        Assert.Equal(5, GameManager.savGlyphData["fireGamesLeft"]);
        Assert.Equal(0, GameManager.savPlayerStatistics["Coins"]);
        Assert.Equal("Glyph Added. -100 Coins", TextOf(scene.confText));
        Assert.Equal("5", TextOf(scene.fireGlyph.transform.GetChild(0).gameObject));
        Assert.Equal("0", TextOf(scene.coinsText));
        Assert.Equal(0, Savemanager.LoadPLayer().playerStatistics["Coins"]);
    }

    [Fact]
    public void WithFewerThanAHundredCoinsTheShopSaysSo()
    {
        Save(() => GameManager.savPlayerStatistics["Coins"] = 99);
        GameScene scene = StartGame();

        // With 99 coins nothing changes, and the message clears after about two seconds.
        GlyphScript.glyphScriptStatic.AddGlyphToInventory("arcane");

        Assert.Equal("Not Enough Coins!", TextOf(scene.confText));
        Assert.Equal(0, GameManager.savGlyphData["arcaneGamesLeft"]);
        Assert.Equal(99, GameManager.savPlayerStatistics["Coins"]);
        Host.Run(2.1f);
        Assert.Equal("", TextOf(scene.confText));
    }

    [Fact]
    public void GlyphButtonsShowLockedUsableAndUsedUp()
    {
        Save(() =>
        {
            GameManager.savGlyphData["fireEnabled"] = 1;
            GameManager.savGlyphData["fireGamesLeft"] = 4;
            GameManager.savPowerUps["split"] = true;
            GameManager.savGlyphData["arcaneEnabled"] = 1;
        });

        GameScene scene = StartGame();

        // Fire with 4 games plays its yes animation at full alpha. Arcane, enabled with 0 games,
        // is dimmed to 0.5 and shows its used-up prompt at index 1. Black, never enabled, shows
        // the lock sprite with its button off and its counter hidden.
        Assert.Equal("4", TextOf(scene.fireGlyph.transform.GetChild(0).gameObject));
        Assert.True(scene.fireGlyph.GetComponent<Animator>().GetBool("yes"));
        Assert.Equal(1f, scene.fireGlyph.GetComponent<Image>().color.a);
        Assert.Equal("0", TextOf(scene.arcaneGlyph.transform.GetChild(0).gameObject));
        Assert.Equal(0.5f, scene.arcaneGlyph.GetComponent<Image>().color.a);
        Assert.True(scene.glyphOutPrompts[1].activeSelf);
        Assert.False(scene.glyphOutPrompts[0].activeSelf);
        Assert.Equal("lock", scene.blackGlyph.GetComponent<Image>().sprite.name);
        Assert.False(scene.blackGlyph.GetComponent<Button>().enabled);
        Assert.False(scene.blackGlyph.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void TheNextUnlockShowsItsLevelAndProgress()
    {
        Save(() => GameManager.savPlayerStatistics["Level"] = 15);
        GameScene scene = StartGame();
        // Waiting 2.6 seconds lets the unlock bar fill. At level 15 it targets arcane at level 20
        // and reaches 13/18, about 0.7222, checked to four places.
        Host.Run(2.6f);

        Assert.Equal("Unlocks: Arcane Glyph @ Level 20", TextOf(scene.nextUnlockable));
        Assert.Equal(13f / 18f, scene.nextUnlockFill.GetComponent<Image>().fillAmount, 4);
    }

    [Fact]
    public void UnlockedPowerUpsListsTheUnlockedPowersOfGlyphsWithGamesLeft()
    {
        Save(() =>
        {
            GameManager.savGlyphData["fireGamesLeft"] = 2;
            GameManager.savPowerUps["split"] = true;
            GameManager.savPowerUps["meteor"] = true;
            GameManager.savPowerUps["mirror"] = true;
        });
        StartGame();

        // Fire has 2 games, so split and meteor are returned in that order, while mirror is left
        // out even though it is unlocked. One glyph is counted as available.
        GameObject[] powers = GlyphScript.glyphScriptStatic.UnlockedPowerUps();

        Assert.Equal(new[] { "split", "meteor" }, System.Array.ConvertAll(powers, p => p.name));
        Assert.Equal(1, BrickScript.numOfGlyphsAvailable);
    }

    [Fact]
    public void StatsShowTheSavedCoinsAndHearts()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Coins"] = 250;
            GameManager.savPlayerStatistics["Hearts"] = 1;
        });

        GameScene scene = StartGame();

        Assert.Equal("250", TextOf(scene.coinsText));
        Assert.Equal("1", TextOf(scene.heartsText));
    }

    [Theory]
    [InlineData(3, 500, "full")]
    [InlineData(2, 99, "noCoins")]
    [InlineData(2, 100, "buy")]
    public void TheHeartShopOffersWhatTheHeartsAndCoinsAllow(int hearts, int coins, string shown)
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Hearts"] = hearts;
            GameManager.savPlayerStatistics["Coins"] = coins;
        });
        GameScene scene = StartGame();

        scene.buyHeartPop.SetActive(true);

        // Exactly the option named by shown is active: full at 3 hearts, noCoins below 100 coins,
        // and buy at 100 coins. The freeCoins option is skipped.
        foreach (Transform option in scene.buyHeartPop.transform)
            if (option.name != "freeCoins") Assert.Equal(option.name == shown, option.gameObject.activeSelf);
    }

    [Fact]
    public void BuyingAHeartTakesAHundredCoinsAndSaves()
    {
        Save(() => GameManager.savPlayerStatistics["Hearts"] = 1);
        GameScene scene = StartGame();
        scene.buyHeartPop.SetActive(true);

        // A heart costs 100 coins, so the coins go from 100 to 0 and the hearts from 1 to 2, and
        // then the popup closes.
        scene.buyHeartPop.GetComponent<BuyHeart>().OnClickBuyHeart();

        Assert.Equal(2, GameManager.savPlayerStatistics["Hearts"]);
        Assert.Equal(0, GameManager.savPlayerStatistics["Coins"]);
        Assert.Equal("2", TextOf(scene.heartsText));
        Assert.Equal(2, Savemanager.LoadPLayer().playerStatistics["Hearts"]);
        Assert.False(scene.buyHeartPop.activeSelf);
    }
}
