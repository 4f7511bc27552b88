/*
 * Caps the frame rate at 30, turns off vsync and anti-aliasing, sets shadows by quality level and
 * keeps the screen awake.
 */
using UnityEngine;

public class qualitySettings : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        //*********TESTING**********
        int levelEntered = QualitySettings.GetQualityLevel();
        // The level read is replaced by 5, so the high branch applies: two cascades, distance 70.
        levelEntered = 5;
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 0;
        QualitySettings.antiAliasing = 0;
 
        if (levelEntered == 0)//low
        {
            QualitySettings.shadowCascades = 0;
            QualitySettings.shadowDistance = 15;
        }
        if (levelEntered == 5)//high
        {
            QualitySettings.shadowCascades = 2;
            QualitySettings.shadowDistance = 70;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
}
