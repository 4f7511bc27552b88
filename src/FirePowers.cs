/*
 * Each time it is enabled, deactivates every object in objToHide, then activates every object in
 * objToShow; an object in both lists ends active.
 */
using UnityEngine;

public class FirePowers : MonoBehaviour {

    public GameObject[] objToHide;
    public GameObject[] objToShow;

    private void OnEnable()
    {
        HideOnEnable();
        ShowOnEnable();
    }

    void HideOnEnable()
    {
        foreach (GameObject go in objToHide)
            go.SetActive(false);
    }

    void ShowOnEnable()
    {
        foreach (GameObject go in objToShow)
            go.SetActive(true);
    }
}
