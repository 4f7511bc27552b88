/*
 * Each time the object is enabled, it plays audio 28, then after four seconds sets
 * BatScript.hasGoalDisappeared and hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalPopUp : MonoBehaviour
{
    void OnEnable()
    {
        GameManager.playAudioScript.playAudioInstance(28);
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        yield return new WaitForSeconds(4f);
        BatScript.hasGoalDisappeared = true;
        gameObject.SetActive(false);
    }

}
