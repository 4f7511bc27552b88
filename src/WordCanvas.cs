using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the goal's timer: isTimerOn stays true while the goal's seconds (Goals.goalTarget) run and
/// turns false once they are up.
/// </summary>
public class WordCanvas : MonoBehaviour
{
    public static WordCanvas wordCanvasScript;
    public static bool isTimerOn;

    void Awake()
    {
        wordCanvasScript = GetComponent<WordCanvas>();
    }

    public IEnumerator StartTimer()
    {
        isTimerOn = true;
        yield return new WaitForSeconds(float.Parse(Goals.goalTarget));
        isTimerOn = false;
    }
}
