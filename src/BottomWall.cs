/*
 * Acts as the floor: the main orb is switched off and hasBallLost is set, while power drops and ad
 * balls are destroyed. This class only ever sets the flag to true, and other collisions are
 * ignored.
 */
using UnityEngine;

public class BottomWall : MonoBehaviour
{
    public static bool hasBallLost;
    void OnCollisionEnter2D(Collision2D col)
    {
        
        if (col.gameObject.tag == "mainBall")
        {
            col.gameObject.SetActive(false);
            hasBallLost = true;
        }
        else if (col.gameObject.name.Contains("power") || col.gameObject.tag == "powerdrop" || col.gameObject.tag == "adballs")
        {
            Destroy(col.gameObject);
        }
    }
}
