// The host's part: runs the game scene (or, with "designer", the level designer's scene) as Unity
// would, standing in for the player's touches and for the physics engine's collision messages.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs one round of the game scene and follows it onto the next board, or drives the level
/// designer. Main, without arguments, sets the save path, installs a loader that rebuilds GameScene
/// when "game" is requested, steps once and stops if nomoreLevels is showing. Otherwise it waits
/// out the goal, launches, breaks every brick, catches every falling letter and prints the result,
/// then opens the level map, presses play and runs the loading screen so the loader builds the next
/// board. With "designer", RunDesigner paints bricks and prints the codes before and after loading
/// level 2.
/// </summary>
public static class Program
{
    static GameScene scene;

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "designer")
        {
            RunDesigner();
            return;
        }
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
        // The loader replaces the static scene field, so reads of scene after a reload see the
        // rebuilt objects.
        Host.sceneLoader = name => { if (name == "game") scene = GameScene.Load(); };
        scene = GameScene.Load();
        Host.Step();
        if (scene.nomoreLevels.activeSelf)
        {
            Console.WriteLine("No more levels: every level is cleared.");
            return;
        }
        Console.WriteLine("Board: " + Text(scene.puzzleLvlText) + ", goal: " + Text(scene.goalText));
        Play.WaitForGoal();
        Play.Launch(scene);
        Play.BreakAllBricks(scene);
        Play.CatchAllLetters(scene);
        Host.Step();
        Console.WriteLine("Cleared: " + Text(scene.solvedWord) + " - " + Text(scene.solvedWordMeaning));
        Console.WriteLine("Won: " + Text(scene.coinText) + ", stars: " + GameManager.savLevelStars[GameManager.puzzleLevel]);
        Console.WriteLine("Saved Level: " + Savemanager.LoadPLayer().playerStatistics["Level"]);

        GameOver.gameOverScript.GoToLevelMap();
        Host.Run(5f);
        GameObject play = scene.levelMapPop.transform.GetChild(2).gameObject;
        Console.WriteLine("Level map offers: " + play.GetComponentInChildren<Text>().text);
        LevelMap.levelMapScript.OnPlayButtonClick(play);
        Host.Run(0.5f);
        // The orb confirm's OK opens the loading screen, which loads the "game" scene.
        scene.loadingScreen.SetActive(true);
        Host.Run(2.5f);
        Host.Step();
        if (scene.nomoreLevels.activeSelf) Console.WriteLine("New board: none, every level is cleared.");
        else Console.WriteLine("New board: " + Text(scene.puzzleLvlText) + ", goal: " + Text(scene.goalText));
    }

    static string Text(GameObject go) { return go.GetComponent<Text>().text; }

    static void RunDesigner()
    {
        DesignerScene d = DesignerScene.Load();
        DesignerScene.Click(d.Type("regular"));
        // In the 77-cell board of rows of 7, cells 8 to 12 are row 1, columns 1 to 5.
        for (int i = 8; i < 13; i++) DesignerScene.Click(d.board.transform.GetChild(i).gameObject);
        DesignerScene.Click(d.Type("letter"));
        // Cell 16 is row 2, column 2, and cell 18 is row 2, column 4.
        DesignerScene.Click(d.board.transform.GetChild(16).gameObject);
        DesignerScene.Click(d.board.transform.GetChild(18).gameObject);
        Console.WriteLine(Text(d.currentSelBrick));
        Console.WriteLine("Codes of the painted board:");
        d.designer.CreatePosList();
        d.levelInput.GetComponent<Text>().text = "2";
        d.designer.OnLoadLevelClick(d.levelInput.GetComponent<Text>());
        Console.WriteLine("Codes of level 2:");
        d.designer.CreatePosList();
    }
}
