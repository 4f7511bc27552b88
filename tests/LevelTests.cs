/*
 * Starts puzzle levels from seeded saves and checks the built board, the word to solve and the
 * goal panel. Board letters are compared as sorted strings, so the comparison ignores where each
 * letter sits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Takes the first character of each letter sprite's name, so a board showing X and O yields
    /// "OX" after sorting.
    /// </summary>
    static string LettersOnBoard()
    {
        return new string(BrickScript.modelRbrickParent.GetComponentsInChildren<SpriteRenderer>()
            .Where(r => r.name == "Letter Object").Select(r => r.sprite.name[0]).OrderBy(c => c).ToArray());
    }

    static string Sorted(string word) { return new string(word.OrderBy(c => c).ToArray()); }

    [Fact]
    public void ANewLevel1BuildsItsBoardWordAndGoal()
    {
        GameScene scene = StartGame();

        Assert.Equal(1, GameManager.puzzleLevel);
        // A fresh level 1 has 77 layout children, 14 of them breakable, and counting justBricks
        // shows that every breakable brick carries a TriggerLetterBrick.
        Assert.Equal(77, BrickScript.modelRbrickParent.transform.childCount);
        Assert.Equal(14, BrickScript.totalNoOfBreakableBricks);
        Assert.Equal(14, GameRoom.justBricks.Count(b => b.GetComponent<TriggerLetterBrick>() != null));
        string word = GameManager.savLevelWords[1];
        Assert.Equal(2, word.Length);
        Assert.Equal(word, WordSetter.wordToSolve);
        Assert.Equal(Sorted(word), LettersOnBoard());
        Assert.True(scene.goalObj.activeSelf);
        Assert.Equal("Clear tablets & catch letters", TextOf(scene.goalText));
        Assert.Equal("Difficulty: very easy", TextOf(scene.goalDifText));
        Assert.Equal(new Color(0f, 0.81f, 1f, 1f), scene.goalText.GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal("puzzle lvl. 1", TextOf(scene.puzzleLvlText));
    }

    [Fact]
    public void PlayingLevel1AgainKeepsItsSavedWord()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 2;
            GameManager.savLevelWords[1] = "OX";
        });
        // A saved level of 2 with puzzleLevel set to 1 makes this a replay, so the saved word OX
        // is reused instead of a new word being picked.
        GameManager.puzzleLevel = 1;

        StartGame();

        Assert.True(BrickScript.isReplay);
        Assert.Equal(1, GameManager.puzzleLevel);
        Assert.Equal("OX", WordSetter.wordToSolve);
        Assert.Equal("OX", LettersOnBoard());
    }

    [Fact]
    public void ALevelWithNoDataShowsNoMoreLevels()
    {
        // Saved level 11 has no level data, so the no-more-levels panel shows instead of the goal.
        Save(() => GameManager.savPlayerStatistics["Level"] = 11);

        GameScene scene = StartGame();

        Assert.True(scene.nomoreLevels.activeSelf);
        Assert.False(scene.goalObj.activeSelf);
    }

    [Fact]
    public void Level2UsesTheOtherLayoutAndOffersOnlyUnlockedPowers()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 2;
            GameManager.savGlyphData["arcaneGamesLeft"] = 3;
            GameManager.savPowerUps["blink"] = true;
        });

        GameScene scene = StartGame();

        Transform layout = BrickScript.modelRbrickParent.transform;
        Assert.Equal(71, layout.childCount);
        Assert.Equal(3, WordSetter.wordToSolve.Length);
        Assert.Equal(12, BrickScript.totalNoOfBreakableBricks);
        // Layout slots are checked by sibling index: slots 7 and 11 hold power brick clones, slot
        // 22 a regular brick, and slot 21 an uncloned invisible steel brick.
        Assert.Equal("splitpower(Clone)", layout.GetChild(7).name);
        Assert.Equal("blink(Clone)", layout.GetChild(11).name);
        Assert.Equal("regular(Clone)", layout.GetChild(22).name);
        Assert.Equal("invisiblesteel", layout.GetChild(21).name);
        Assert.Equal("Difficulty: medium", TextOf(scene.goalDifText));
        Assert.False(scene.handTapGameRoom.activeSelf);
    }
}
