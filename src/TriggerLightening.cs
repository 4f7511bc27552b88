using UnityEngine;

public class TriggerLightening : MonoBehaviour
{
    public static bool isLight;
}
