using UnityEngine;

public class LocalizationData : MonoBehaviour
{
    public static LocalizationData localizationDataScript;
}
