/*
 * Removes the lightning object 0.3 seconds after it is enabled.
 */
using UnityEngine;
using System.Collections;

public class LigteningInactivate : MonoBehaviour
{
    void OnEnable()
    {
        Destroy(this.gameObject, 0.3f);
    }
    IEnumerator SetInactive()
    {
        yield return new WaitForSeconds(0.5f);
        TriggerLightening.isLight = false;
        gameObject.SetActive(false);
    }
}
