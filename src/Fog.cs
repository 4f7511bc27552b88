/*
 * Gives callers a public method that turns this fog object off.
 */
using UnityEngine;

public class Fog : MonoBehaviour {

    public void SetInactive()
    {
        gameObject.SetActive(false);
    }
}
