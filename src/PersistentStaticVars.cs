/*
 * Once per Start, waits for the end of the first frame, then initializes in-app purchases and the
 * Facebook login, and opens the Facebook panel if a user is already logged in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PersistentStaticVars : MonoBehaviour
{
    public static PersistentStaticVars persistentStaticScript;
    public static string playerRank = "Rank: --";
     void Start()
    {
        StartCoroutine(LaunchOncePerSession());
    }
    IEnumerator LaunchOncePerSession()
    {
        yield return new WaitForEndOfFrame();
        IAPmanager.Instance.InitializeIAPmanager();
        FaceBLogin.faceBLoginScript.InitializeFaceB();
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            FbookPanel.fbookPanelScript.ActivateFbPanel();
        }
    }
}
