/*
 * Drives the unlock announcement, the title list and the Facebook panel through their public
 * methods on a started scene, then checks the resulting UI and saved state. Static flags such as
 * InformPlayer.anyUnlocked and FB.IsLoggedIn are set by hand because the tested methods read them
 * instead of taking arguments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InformAndFacebookTests : GameTest
{
    [Fact]
    public void AnUnlockIsAnnouncedOnceAndPausesUntilContinue()
    {
        Save(() =>
        {
            GameManager.savGlyphData["fireEnabled"] = 1;
            GameManager.savGlyphData["fireGamesLeft"] = 15;
            GameManager.savPowerUps["split"] = true;
        });
        GameScene scene = StartGame();
        // ShowUnlockPop reads this static flag, so it is raised by hand; the call clears it again,
        // as asserted below.
        InformPlayer.anyUnlocked = true;

        InformPlayer.informPlayerScript.ShowUnlockPop();

        Assert.True(scene.informPopup.activeSelf);
        Assert.Equal("Fire Glyph", TextOf(scene.unlockHeader));
        // Fire and split are both unlocked, but one call announces only fire: its savInformPlayer
        // entry becomes 1 while split stays 0, which leaves split for the next call.
        Assert.Equal(1, GameManager.savInformPlayer["fire"]);
        Assert.Equal(0, GameManager.savInformPlayer["split"]);
        Assert.False(InformPlayer.anyUnlocked);
        // The popup stops the game clock until ContinueGame puts timeScale back to 1.
        Assert.Equal(0f, Time.timeScale);
        InformPlayer.informPlayerScript.ContinueGame();
        Assert.Equal(1f, Time.timeScale);

        // The flag is raised again because the first call cleared it, and this second call
        // announces the pending split power.
        InformPlayer.anyUnlocked = true;
        InformPlayer.informPlayerScript.ShowUnlockPop();
        Assert.Equal("Split (Fire Magic)", TextOf(scene.unlockHeader));
    }

    [Fact]
    public void TheTitlesAreListedFromTheTemplate()
    {
        GameScene scene = StartGame();

        InformPlayer.informPlayerScript.SetUpTitleAndRank();

        // There are 21 children and the template stays inactive; the titles are read from index 1
        // through index 20.
        Assert.Equal(21, scene.ranks.transform.childCount);
        Assert.False(scene.rankTemplate.activeSelf);
        Transform first = scene.ranks.transform.GetChild(1);
        Assert.Equal("Acolyte", first.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("---", first.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("rank0", first.GetComponent<Image>().sprite.name);
        Assert.Equal("Grand Wizard", scene.ranks.transform.GetChild(20).GetChild(0).GetComponent<Text>().text);
    }

    [Fact]
    public void TheTitleAndScoreFollowThePuzzleLevelElseTheSavedLevel()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 50;
            for (int level = 1; level < 50; level++) GameManager.savLevelScores[level] = level;
        });
        GameScene.Load();
        InformPlayer player = InformPlayer.informPlayerScript;

        // With puzzleLevel 0 the title comes from the saved level 50 and the score is 0. At 49
        // both the title and the score follow the puzzle level, and the score is 1 + 2 + ... + 49
        // = 1225 from the seeded per-level scores.
        GameManager.puzzleLevel = 0;
        Assert.Equal("Trickster", player.CurrentTitle());
        Assert.Equal(0, player.CurrentScore());
        GameManager.puzzleLevel = 49;
        Assert.Equal("Acolyte", player.CurrentTitle());
        Assert.Equal(Enumerable.Range(1, 49).Sum(), player.CurrentScore());
    }

    [Fact]
    public void TheFacebookPanelOpensOnRequestsAndEachTabShowsOnlyItsWindow()
    {
        GameScene scene = StartGame();
        FbookPanel panel = FbookPanel.fbookPanelScript;

        panel.ActivateFbPanel();
        Assert.True(scene.fbMainWindow.activeSelf);
        Assert.False(scene.startCanvas.activeSelf);
        Assert.Equal("Request & Send", TextOf(panel.titleText));

        panel.OnCoinBtnClick();

        Assert.Equal("Accept & Send Coins", TextOf(panel.titleText));
        Assert.True(panel.coinWindow.activeSelf);
        Assert.False(panel.requestWindow.activeSelf || panel.lifeWindow.activeSelf || panel.settingsWindow.activeSelf);
        // The active tab's images are fully opaque, while the other tab buttons are dimmed to
        // alpha 0.4.
        Assert.All(panel.reqCoinBtn.GetComponentsInChildren<Image>(), i => Assert.Equal(1f, i.color.a));
        Assert.All(panel.requestBtn.GetComponentsInChildren<Image>(), i => Assert.Equal(0.4f, i.color.a));
        panel.OnFbWindowClose();
        Assert.False(scene.fbMainWindow.activeSelf);
        Assert.True(scene.startCanvas.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheStartOpensTheFacebookPanelOnlyWhenSignedIn(bool signedIn)
    {
        Facebook.Unity.FB.IsLoggedIn = signedIn;

        GameScene scene = StartGame();

        Assert.Equal(signedIn, scene.fbMainWindow.activeSelf);
        // FB.IsLoggedIn is static, so it is put back to false and later tests start signed out.
        Facebook.Unity.FB.IsLoggedIn = false;
    }
}
