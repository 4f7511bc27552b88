/*
 * Slows the ball while enabled: it halves its velocity, sets the shared ball speed, and removes
 * itself after 1.5 seconds.
 */
using UnityEngine;

public class LifeDrainAura : MonoBehaviour
{
    void OnEnable()
    {
        SceneVarsForPrefabs.ballRb.velocity = SceneVarsForPrefabs.ballRb.velocity * 0.5f;
        SceneVarsForPrefabs.ballSpeed = 2; //also decrease the ball speed
        Destroy(this.gameObject, 1.5f);
    } 
    
    
}
