/*
 * Plays whole rounds through simulated touches and collisions and checks launching, aiming, wand
 * movement, clearing, failing and the rewards written to the save. StartRound starts the game,
 * waits for the goal panel to leave and launches the orb. ClearBoard breaks every brick, catches
 * every falling letter and steps once so the clear is handled. LoseOrb drops the orb on the bottom
 * wall.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    static GameScene StartRound()
    {
        GameScene scene = StartGame();
        Play.WaitForGoal();
        Play.Launch(scene);
        return scene;
    }

    static void ClearBoard(GameScene scene)
    {
        Play.BreakAllBricks(scene);
        Play.CatchAllLetters(scene);
        Host.Step();
    }

    static void LoseOrb(GameScene scene)
    {
        Play.Collide(scene.orb, scene.bottomWall);
        Host.Step();
    }

    [Fact]
    public void ATouchThatEndsOnTheWandLaunchesTheOrbOnceTheGoalIsGone()
    {
        GameScene scene = StartGame();
        // A launch while the goal is still showing is ignored, so the game only begins after
        // WaitForGoal.
        Play.Launch(scene);
        Assert.False(BatScript.hasGameBegan);

        Play.WaitForGoal();
        Play.Launch(scene);

        Assert.True(BatScript.hasGameBegan);
        // A plain launch sends the orb straight up at speed 5 and moves it from the wand into the
        // game room.
        Assert.Equal(new Vector2(0f, 5f), scene.orb.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(scene.gameRoom.transform, scene.orb.transform.parent);
        Assert.False(scene.startCanvas.activeSelf);
        Assert.False(scene.taptap.activeSelf);
    }

    [Fact]
    public void TheOrbOfHopeAimsWhereTheFingerPoints()
    {
        Save(() => GameManager.savPlayerStatistics["orb"] = 2);
        GameScene scene = StartGame();
        Play.WaitForGoal();
        Vector3 from = scene.orb.transform.position;

        // The finger is moved 2 left and 2 up from the orb, so the launch velocity has x equal to
        // -y with y positive, which is a 45 degree aim.
        Input.SetTouch(Scene.ScreenPoint(from + new Vector3(-2f, 2f)), TouchPhase.Moved);
        Host.Step();
        Play.Launch(scene);

        Vector2 v = scene.orb.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(-v.y, v.x, 3);
        Assert.True(v.y > 0f);
        Assert.False(scene.orb.transform.GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void TheWandFollowsTheFingerAndStaysBelowTheBricks()
    {
        GameScene scene = StartRound();

        Input.SetTouch(Scene.ScreenPoint(new Vector3(1.5f, 4f)), TouchPhase.Moved);
        Host.Run(0.5f);

        Transform lowest = GameRoom.justBricks.Last();
        Assert.Equal(1.5f, scene.bat.transform.localPosition.x, 3);
        // The finger asks for y = 4, but the wand is held 1.5 below the lowest brick, while x
        // follows the finger to 1.5.
        Assert.Equal(lowest.position.y - 1.5f, scene.bat.transform.localPosition.y, 3);
    }

    [Fact]
    public void SteeringWhileTheLastLetterIsCaughtStillClearsTheLevel()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 3;
            GameManager.savLevelScores[1] = GameManager.savLevelScores[2] = 10;
        });
        GameScene scene = StartRound();
        Play.BreakAllBricks(scene);

        // Every letter is caught and a move touch is handled in the same step, and this must not
        // stop the level from clearing.
        foreach (GameObject letter in Play.FallingLetters()) Play.Collide(letter, scene.bat);
        Input.SetTouch(Scene.ScreenPoint(new Vector3(1.5f, 0f)), TouchPhase.Moved);
        Host.Step();

        Assert.True(scene.levelClearedPanel.activeSelf);
    }

    [Fact]
    public void ClearingTheLevelShowsTheWordAndSavesTheRewards()
    {
        GameScene scene = StartRound();

        ClearBoard(scene);

        string word = GameManager.savLevelWords[1];
        Assert.True(scene.levelClearedPanel.activeSelf);
        Assert.Equal(word, TextOf(scene.solvedWord));
        Assert.Equal(Challenge.wordMeaning + ".", TextOf(scene.solvedWordMeaning));
        Assert.NotEqual(".", TextOf(scene.solvedWordMeaning));
        // A first clear of level 1 pays 7 coins, taking the coins to 107. It also gives 3 stars, a
        // score of 100 and a purple star, and raises the saved level to 2 both in memory and on
        // disk.
        Assert.Equal("+7 Coins", TextOf(scene.coinText));
        Assert.Equal(107, GameManager.savPlayerStatistics["Coins"]);
        Assert.Equal(3f, GameManager.savLevelStars[1]);
        Assert.Equal(100, GameManager.savLevelScores[1]);
        Assert.Equal(1, GameManager.savPlayerStatistics["purplestar"]);
        Assert.True(scene.purpleStar.activeSelf);
        Assert.Equal(2, GameManager.savPlayerStatistics["Level"]);
        Assert.Equal(2, Savemanager.LoadPLayer().playerStatistics["Level"]);
        // The score is posted to the Acolyte leaderboard, which is checked through the test log.
        Assert.Contains("leaderboard: posted 100 to 'LEADERBOARD_ID_ACOLYTE'", log.ToString());
    }

    [Fact]
    public void ClearingLevel9GrantsTheFireGlyph()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 9;
            for (int level = 1; level < 9; level++) GameManager.savLevelScores[level] = 10;
        });
        GameScene scene = StartRound();
        Assert.Equal("puzzle lvl. 9", TextOf(scene.puzzleLvlText));

        ClearBoard(scene);

        // Clearing level 9 raises the level to 10 and grants the fire glyph with 15 games and the
        // split power. It also raises anyUnlocked, so the unlock popup can announce the new glyph.
        Assert.Equal(10, GameManager.savPlayerStatistics["Level"]);
        Assert.Equal(1, GameManager.savGlyphData["fireEnabled"]);
        Assert.Equal(15, GameManager.savGlyphData["fireGamesLeft"]);
        Assert.True(GameManager.savPowerUps["split"]);
        Assert.True(InformPlayer.anyUnlocked);
    }

    [Fact]
    public void AReplayedClearKeepsTheLevelHalvesTheCoinsAndKeepsTheBestScore()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 3;
            GameManager.savLevelWords[1] = "GO";
            GameManager.savLevelStars[1] = 3f;
            GameManager.savLevelScores[1] = 150;
        });
        GameManager.puzzleLevel = 1;
        GameScene scene = StartRound();

        ClearBoard(scene);

        Assert.Equal(3, GameManager.savPlayerStatistics["Level"]);
        // Replaying level 1 keeps the saved level at 3 and pays half of the first-clear 7 coins,
        // rounded down to 3. The saved best score of 150 stays, and no purple star is given.
        Assert.Equal("+3 Coins", TextOf(scene.coinText));
        Assert.Equal(150, GameManager.savLevelScores[1]);
        Assert.False(scene.purpleStar.activeSelf);
        Assert.Equal("GO", TextOf(scene.solvedWord));
    }

    [Fact]
    public void ALostOrbIsBornAgainOnTheWand()
    {
        GameScene scene = StartRound();
        LoseOrb(scene);
        Assert.True(scene.orbLostPop.activeSelf);
        // OrbLostPop hides the orb after one second. OnGetOrb then brings it back after about a
        // second as the wand's first child with its collider off, and the next launch turns the
        // collider back on.
        GameOver.gameOverScript.OrbLostPop();
        Host.Run(1f);
        Assert.False(scene.orb.activeSelf);

        GameOver.gameOverScript.OnGetOrb();
        Host.Run(1.1f);

        Assert.Equal(1f, Time.timeScale);
        Assert.True(scene.orb.activeSelf);
        Assert.Equal(scene.bat.transform, scene.orb.transform.parent);
        Assert.Equal(0, scene.orb.transform.GetSiblingIndex());
        Assert.False(scene.orb.GetComponent<CircleCollider2D>().enabled);
        Assert.False(BatScript.hasGameBegan);
        Play.Launch(scene);
        Assert.True(BatScript.hasGameBegan);
        Assert.True(scene.orb.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void EndingWithoutAnAdFailsTheLevelAndTakesAHeart()
    {
        GameScene scene = StartRound();
        LoseOrb(scene);
        GameOver.gameOverScript.OrbLostPop();

        // Ending without the ad drops hearts to 2 and starts the heart timer. After 2.6 seconds
        // the bottle falls with gravity 1 and the map button shows.
        GameOver.gameOverScript.NoAdEndGame();

        Assert.Equal(1f, Time.timeScale);
        Assert.True(scene.levelFailedPanel.activeSelf);
        Assert.Equal(2, GameManager.savPlayerStatistics["Hearts"]);
        Assert.True(GameManager.savIsHeartTimerRunning);
        Assert.Equal(2, Savemanager.LoadPLayer().playerStatistics["Hearts"]);
        Host.Run(2.6f);
        Assert.Equal(1f, scene.bottle.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(scene.mapButton.activeSelf);
    }

    [Fact]
    public void ALetterThatReachesTheBottomFailsTheLevel()
    {
        GameScene scene = StartRound();
        Play.BreakAllBricks(scene);

        Play.Collide(Play.FallingLetters()[0], scene.bottomWall);
        Host.Step();

        // One uncaught letter fails the level: hearts drop to 2 and the saved level stays 1.
        Assert.True(scene.didntCatchLetter.activeSelf);
        Assert.True(scene.levelFailedPanel.activeSelf);
        Assert.False(scene.levelClearedPanel.activeSelf);
        Assert.Equal(2, GameManager.savPlayerStatistics["Hearts"]);
        Assert.Equal(1, GameManager.savPlayerStatistics["Level"]);
    }

    [Fact]
    public void AGoalTimerThatRunsOutCapsTheStars()
    {
        Save(() =>
        {
            GameManager.savPlayerStatistics["Level"] = 2;
            GameManager.savLevelScores[1] = 100;
        });
        GameScene scene = StartRound();
        Assert.True(WordCanvas.isTimerOn);

        // The level 2 goal timer runs out after 60 seconds. Clearing afterwards caps the stars at
        // 2.5, shows the failed goal and gives no purple star.
        Host.Run(60.1f);
        Assert.False(WordCanvas.isTimerOn);
        ClearBoard(scene);

        Assert.Equal(2.5f, GameManager.savLevelStars[2]);
        Assert.True(scene.goalFailed.activeSelf);
        Assert.False(scene.purpleStar.activeSelf);
    }

    [Fact]
    public void TheGoalsBrickPairMovesWhileTheRoundRuns()
    {
        Save(() => GameManager.savPlayerStatistics["Level"] = 3);
        GameScene scene = StartGame();
        Transform layout = BrickScript.modelRbrickParent.transform;
        // On level 3, child 23 stays still during the goal display. It reaches child 30's starting
        // position after one second of play and is back at its own start after another second.
        Vector3 start = layout.GetChild(23).localPosition, end = layout.GetChild(30).localPosition;
        Play.WaitForGoal();
        Assert.Equal(start, layout.GetChild(23).localPosition);

        Play.Launch(scene);
        Host.Run(1f);
        Assert.True((end - layout.GetChild(23).localPosition).magnitude < 0.05f);
        Host.Run(1f);
        Assert.True((start - layout.GetChild(23).localPosition).magnitude < 0.05f);
    }
}
