using System.Collections;
using UnityEngine;

/// <summary>
/// The level map's star effect: shown at the pin's start for a moment, then the pin moves on.
/// </summary>
public class MapGoodies : MonoBehaviour
{
    public static MapGoodies mapGoodiesScript;
    public GameObject starEffect;

    void Awake()
    {
        mapGoodiesScript = GetComponent<MapGoodies>();
    }

    public IEnumerator ActivateStars(Vector2 pinPos)
    {
        starEffect.transform.localPosition = pinPos;
        starEffect.SetActive(true);
        yield return new WaitForSeconds(1f);
        starEffect.SetActive(false);
        yield return LevelMap.levelMapScript.MovePin();
    }
}
