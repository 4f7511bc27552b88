/*
 * Checks the level map, the level gate, the loading screen and the orb carousel against saves laid
 * down by SaveClearedLevels. OpenMap starts the game, switches to the map through GameOver and
 * runs the host for five seconds so the map can lay itself out. Spot then finds a level's slot
 * inside the map content.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Every level below the given one is marked cleared. Level 1 gets 3 stars and the rest get
    /// 1.5, level i scores 10 * i, and the words cycle GO, ACT, HOP, TUG, so level 2 gets ACT, as
    /// the replay test checks.
    /// </summary>
    static void SaveClearedLevels(int level, int purpleStars)
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = level;
            GameManager.savPlayerStatistics["Coins"] = 300;
            GameManager.savPlayerStatistics["purplestar"] = purpleStars;
            GameManager.savPlayerStatistics["purplestarcount"] = purpleStars;
            GameManager.savPlayerStatistics["mapcheststar"] = 12;
            string[] words = { "GO", "ACT", "HOP", "TUG" };
            for (int i = 1; i < level; i++)
            {
                GameManager.savLevelStars[i] = i == 1 ? 3f : 1.5f;
                GameManager.savLevelScores[i] = 10 * i;
                GameManager.savLevelWords[i] = words[(i - 1) % words.Length];
            }
        });
    }

    static Transform Spot(GameScene scene, int level)
    {
        // Sections hold five levels each and run backwards from child 3. For level 7, the section
        // is (7 - 1) / 5 = 1, so the child is 3 - 1 = 2, and the slot is (7 - 1) % 5 = 1.
        int section = (level - 1) / 5;
        return scene.content.transform.GetChild(3 - section).GetChild(0).GetChild((level - 1) % 5);
    }

    static GameScene OpenMap()
    {
        GameScene scene = StartGame();
        GameOver.gameOverScript.GoToLevelMap();
        Host.Run(5f);
        return scene;
    }

    [Fact]
    public void TheMapLaysOutClearedLevelsThenOffersTheNextOne()
    {
        SaveClearedLevels(4, 0);

        GameScene scene = OpenMap();

        for (int level = 1; level < 4; level++)
        {
            Transform planet = Spot(scene, level).GetChild(0);
            Assert.Equal("planet(Clone)", planet.name);
            // A planet's star fill is stars / 3, so 3 stars fill it completely and 1.5 stars fill
            // it halfway.
            Assert.Equal(GameManager.savLevelStars[level] / 3f, planet.GetChild(0).GetChild(0).GetComponent<Image>().fillAmount);
            Assert.Equal((10 * level).ToString(), planet.GetChild(1).GetComponent<Text>().text);
            Assert.Equal(level.ToString(), planet.GetChild(2).GetComponent<Text>().text);
            Assert.False(Spot(scene, level).GetChild(1).gameObject.activeSelf);
        }
        Assert.Equal("dot", Spot(scene, 4).GetChild(0).name);
        Assert.False(scene.hud.activeSelf);
        // The chest counter shows the seeded mapcheststar value of 12 out of 20.
        Assert.Equal("12/20", TextOf(scene.chestFill.transform.GetChild(0).gameObject));
        GameObject play = scene.levelMapPop.transform.GetChild(2).gameObject;
        Assert.True(play.activeSelf);
        Assert.True(scene.playPops.activeSelf);
        Assert.Equal("Play Level 4", play.GetComponentInChildren<Text>().text);

        // Closed and opened again, the map still has one planet a cleared level and one pin.
        scene.levelMapCanvas.SetActive(false);
        scene.levelMapCanvas.SetActive(true);
        Host.Run(5f);
        // Inactive children are included, so hidden planets or pins would be counted as well.
        Transform[] laidOut = scene.content.GetComponentsInChildren<Transform>(true);
        Assert.Equal(3, laidOut.Count(t => t.name == "planet(Clone)"));
        Assert.Equal(1, laidOut.Count(t => t.name == "pin(Clone)"));
        Assert.Equal("Play Level 4", play.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void AGateWithTooFewPurpleStarsOffersTheSkipForCoins()
    {
        SaveClearedLevels(10, 4);

        GameScene scene = OpenMap();

        Assert.True(scene.criteriaNotmetObj.activeSelf);
        // Ten levels cleared with four purple stars leaves the gate two stars short. The skip
        // costs 200 of the 300 seeded coins, and the play button stays hidden.
        Assert.StartsWith("Need <color=#00ff00ff>2</color> more", TextOf(scene.criteriaNotmetTxt));
        Assert.Equal("Skip for <color=#00ff00ff>200</color> coins?", TextOf(scene.coinToSkipText));
        Assert.True(scene.skipBtns.activeSelf);
        Assert.False(scene.levelMapPop.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void PlayOpensTheOrbConfirmAndAReplayedLevelStaysItsLevel()
    {
        SaveClearedLevels(3, 0);
        GameScene scene = OpenMap();
        // The loader stub reloads the scene and stores it back into scene, so the asserts after
        // loading read the new scene.
        Host.sceneLoader = name => scene = GameScene.Load();

        LevelMap.levelMapScript.OnLevelMapButtonClick(Spot(scene, 2).gameObject);
        GameObject replay = scene.levelMapPop.transform.GetChild(1).gameObject;
        Assert.Equal("Play Level 2", replay.GetComponentInChildren<Text>().text);
        LevelMap.levelMapScript.OnPlayButtonClick(replay);

        Assert.True(scene.confirmOrb.activeSelf);
        Assert.False(GameManager.isPlay);
        scene.loadingScreen.SetActive(true);
        // The loading screen runs for about two seconds before it requests the scene, and the
        // extra step lets the reloaded scene start.
        Host.Run(2.5f);
        Host.Step();
        Assert.Equal("puzzle lvl. 2", TextOf(scene.puzzleLvlText));
        Assert.Equal("ACT", WordSetter.wordToSolve);
        Assert.True(BrickScript.isReplay);
    }

    [Fact]
    public void TheLoadingScreenShowsATipFillsItsBarAndLoadsTheGame()
    {
        GameScene scene = StartGame();

        scene.loadingScreen.SetActive(true);
        Assert.StartsWith("Tip: ", TextOf(scene.tipText));
        Host.Run(1f);
        // Halfway through the roughly two-second load, the bar is near 0.5 and no scene has been
        // requested yet.
        Assert.Equal(0.5f, scene.loadFill.GetComponent<Image>().fillAmount, 1);
        Assert.Null(Host.sceneRequested);
        Host.Run(1.1f);

        Assert.Equal(1f, scene.loadFill.GetComponent<Image>().fillAmount);
        Assert.Equal("game", Host.sceneRequested);
    }

    [Fact]
    public void TheOrbCarouselOpensOnTheSavedOrbAndSelectsOnlyUnlockedOrbs()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["orb"] = 1;
            GameManager.savOrbUnlock["orbofhope"] = 1;
        });
        GameScene scene = StartGame();
        scene.confirmOrb.SetActive(true);
        Host.Step();
        Transform content = scene.orbContent.transform;
        OrbScrollContent carousel = scene.confirmOrb.GetComponent<OrbScrollContent>();

        // Orb 1 is saved, so the strip starts at -300 and that orb is scaled up.
        Assert.Equal(-300f, content.localPosition.x);
        Assert.Equal(18f, content.GetChild(1).localScale.x);
        Assert.StartsWith("<color=#00ff00ff>orb of hope:</color>", TextOf(scene.orbName));
        Assert.True(content.GetChild(2).GetChild(1).gameObject.activeSelf);

        // Dropping at -590 snaps to -600, which is the locked orb 2: OK is disabled and the saved
        // orb stays 1. Dropping at -20 snaps to 0, the unlocked orb 0, which enables OK and saves
        // 0.
        content.localPosition = new Vector3(-590f, 0f);
        carousel.OnEndDrag(new PointerEventData());
        Host.Run(0.3f);
        Assert.Equal(-600f, content.localPosition.x);
        Assert.False(scene.orbOkBtn.GetComponent<Button>().interactable);
        Assert.Equal(1, GameManager.savPlayerStatistics["orb"]);

        content.localPosition = new Vector3(-20f, 0f);
        carousel.OnEndDrag(new PointerEventData());
        Host.Run(0.3f);
        Assert.True(scene.orbOkBtn.GetComponent<Button>().interactable);
        Assert.Equal(0, GameManager.savPlayerStatistics["orb"]);
    }
}
