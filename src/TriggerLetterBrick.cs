using UnityEngine;

/// <summary>
/// On the breakable bricks. The orb breaks the brick, or hands it the power it carries; a broken
/// letter brick falls with its letter, to be caught by the wand or lost at the bottom wall.
/// </summary>
public class TriggerLetterBrick : MonoBehaviour
{
    public static bool hasWordSolved;
    public static int letterCollected;
    bool isFalling;

    void OnCollisionEnter2D(Collision2D col)
    {
        if (isFalling)
        {
            if (col.gameObject.name == "bat")
            {
                letterCollected++;
                if (letterCollected == WordSetter.wordToSolve.Length)
                    hasWordSolved = true;
                Destroy(gameObject);
            }
            else if (col.gameObject.GetComponent<BottomWall>() != null)
            {
                GameScore.hasLetterLost = true;
                Destroy(gameObject);
            }
            return;
        }
        // The invisible steel shares this prefab and never breaks.
        if (col.gameObject.tag != "mainBall" || gameObject.name == "invisiblesteel")
            return;
        if (BatScript.powerOnOrb == "split" || BatScript.powerOnOrb == "mirror")
        {
            BrickScript.brickScript.TransferPowerFRomOrbToBrick(transform);
            return;
        }
        BatScript.totalNumOfBricksBroke++;
        if (gameObject.name == "letter")
        {
            isFalling = true;
            GetComponent<Rigidbody2D>().gravityScale = 1;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
