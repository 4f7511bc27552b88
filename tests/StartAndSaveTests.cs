/*
 * Checks default player data on a fresh start, the level-gated orb unlock, a save-and-reload round
 * trip, and defaults filled in for a save that lacks the orb and Facebook sections. Values set
 * inside the Save callback are expected back after GameScene.Load. The tests clear or replace
 * in-memory data first, so the assertions read stored state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartAndSaveTests : GameTest
{
    [Fact]
    public void AFreshStartHasTheDefaultsAndLinksItsServices()
    {
        StartGame();

        Assert.Equal(1, GameManager.savPlayerStatistics["Level"]);
        Assert.Equal(100, GameManager.savPlayerStatistics["Coins"]);
        Assert.Equal(3, GameManager.savPlayerStatistics["Hearts"]);
        // A fresh start leaves orbofhope at -1, in contrast with 1 once Level reaches 8.
        Assert.Equal(-1, GameManager.savOrbUnlock["orbofhope"]);
        Assert.NotNull(AdsController.adScript);
        Assert.NotNull(LocalizationData.localizationDataScript);
        // The shared log is expected to record that no Play Games sign-in happened.
        Assert.Contains("play games: not signed in", log.ToString());
    }

    [Fact]
    public void TheOrbOfHopeUnlocksFromLevel8()
    {
        GameScene.Load();
        GameManager.savPlayerStatistics["Level"] = 8;
        // A single Step after raising Level to 8 is expected to be enough for the unlock to be
        // recomputed.
        Host.Step();

        Assert.Equal(1, GameManager.savOrbUnlock["orbofhope"]);
    }

    [Fact]
    public void SavedProgressIsWhatTheNextStartLoads()
    {
        System.DateTime heartTimer = new System.DateTime(2026, 12, 1, 10, 30, 0);
        Save(() =>
        {
            GameManager.savPlayerStatistics["Coins"] = 340;
            GameManager.savLevelStars[1] = 2.5f;
            GameManager.savLevelScores[1] = 80;
            GameManager.savLevelWords[1] = "GO";
            GameManager.savGlyphData["fireEnabled"] = 1;
            GameManager.savGlyphData["fireGamesLeft"] = 7;
            GameManager.savPowerUps["split"] = true;
            GameManager.savHeartTimer = heartTimer;
            GameManager.savIsHeartTimerRunning = true;
        });
        // Clearing the in-memory statistics makes the asserts below read values that came back
        // through Load, not leftovers from the Save callback.
        GameManager.savPlayerStatistics = null;

        GameScene.Load();

        Assert.Equal(340, GameManager.savPlayerStatistics["Coins"]);
        Assert.Equal(2.5f, GameManager.savLevelStars[1]);
        Assert.Equal(80, GameManager.savLevelScores[1]);
        Assert.Equal("GO", GameManager.savLevelWords[1]);
        Assert.Equal(7, GameManager.savGlyphData["fireGamesLeft"]);
        Assert.Equal(heartTimer, GameManager.savHeartTimer);
        Assert.True(GameManager.savIsHeartTimerRunning);
    }

    [Fact]
    public void AnOlderSaveWithoutOrbsOrFacebookDataGetsTheirDefaults()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 5;
            GameManager.savOrbUnlock = null;
            GameManager.savFacebookData = null;
        });

        // Level 5 surviving shows that only the missing sections get defaults: orbofmagic at 0,
        // orbofhope at -1, and login as a list holding "0".
        GameScene.Load();

        Assert.Equal(5, GameManager.savPlayerStatistics["Level"]);
        Assert.Equal(0, GameManager.savOrbUnlock["orbofmagic"]);
        Assert.Equal(-1, GameManager.savOrbUnlock["orbofhope"]);
        Assert.Equal(new List<string> { "0" }, GameManager.savFacebookData["login"]);
    }
}
