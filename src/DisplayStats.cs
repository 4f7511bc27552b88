using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved coins and hearts.
/// </summary>
public class DisplayStats : MonoBehaviour
{
    public static DisplayStats displayStatsScript;
    public GameObject coinsText;
    public GameObject heartsText;

    void Awake()
    {
        displayStatsScript = GetComponent<DisplayStats>();
    }

    void Start()
    {
        SetStats();
    }

    public void SetStats()
    {
        coinsText.GetComponent<Text>().text = GameManager.savPlayerStatistics["Coins"].ToString();
        heartsText.GetComponent<Text>().text = GameManager.savPlayerStatistics["Hearts"].ToString();
    }
}
