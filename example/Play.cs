// The host's part: the player's touches and the physics engine's messages during a round.
using System.Linq;
using UnityEngine;
using static Scene;

public static class Play
{
    /// <summary>The goal popup hides itself after its countdown.</summary>
    public static void WaitForGoal() { Host.Run(4.5f); }

    /// <summary>A finger lifted over the wand.</summary>
    public static void Launch(GameScene scene) { Touch(scene.bat, TouchPhase.Ended); }

    public static void Touch(GameObject target, TouchPhase phase)
    {
        Input.SetTouch(ScreenPoint(target.transform.position), phase);
        Host.Step();
    }

    /// <summary>Physics: two objects meet, and each is told of the other.</summary>
    public static void Collide(GameObject a, GameObject b)
    {
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
    }

    /// <summary>The orb hits every brick still on the board.</summary>
    public static void BreakAllBricks(GameScene scene)
    {
        foreach (Transform brick in GameRoom.justBricks.Where(b => b != null).ToList())
        {
            scene.orb.transform.position = brick.position;
            Collide(scene.orb, brick.gameObject);
            Host.Step();
        }
    }

    public static GameObject[] FallingLetters()
    {
        return BrickScript.modelRbrickParent.GetComponentsInChildren<TriggerLetterBrick>()
            .Where(b => b.name == "letter" && b.GetComponent<Rigidbody2D>().gravityScale > 0f).Select(b => b.gameObject).ToArray();
    }

    /// <summary>Every falling letter reaches the wand.</summary>
    public static void CatchAllLetters(GameScene scene)
    {
        foreach (GameObject letter in FallingLetters())
        {
            Collide(letter, scene.bat);
            Host.Step();
        }
    }
}
