using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens the game room once the other objects' Start have run: the level, its word for a new
/// level, the board, and the bricks that stand on it in board order.
/// </summary>
public class GameRoom : MonoBehaviour
{
    public static GameRoom gameroomScript;
    public static List<Transform> justBricks;
    public GameObject taptap;

    void Awake()
    {
        gameroomScript = GetComponent<GameRoom>();
    }

    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        SceneVarsForPrefabs.ballSpeed = 5f;
        SceneVarsForPrefabs.ballRb = BatScript.ball.GetComponent<Rigidbody2D>();

        BrickScript.brickScript.AssignCorrectLevel();
        List<string> cells = RegularLevelBrickPositions.RegularPositionsList(GameManager.puzzleLevel);
        if (!BrickScript.isReplay && cells != null)
        {
            WordSetter.wordToSolve = Challenge.challengeScript.PickNewWord(cells.FindAll(c => c == "2").Count);
        }
        BrickScript.brickScript.SetupBricks();

        justBricks = new List<Transform>();
        if (cells != null)
        {
            foreach (Transform brick in BrickScript.modelRbrickParent.transform)
            {
                if (brick.gameObject.activeSelf)
                    justBricks.Add(brick);
            }
        }
        Ftue.ftueScript.EnableGameRoomHandTap();
    }
}
