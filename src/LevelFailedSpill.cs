/*
 * When enabled, waits one second of scaled game time, then shows the map button and hides its own
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelFailedSpill : MonoBehaviour
{
    public GameObject mapButton;
    private void OnEnable()
    {
        StartCoroutine(FadeSpill());
    }

    IEnumerator FadeSpill()
    {
        yield return new WaitForSeconds(1);
        mapButton.SetActive(true);
        gameObject.SetActive(false);
    }
}
