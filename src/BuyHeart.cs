/*
 * Runs the heart potion store popup. On enable it shows exactly one panel: full at 3 or more
 * hearts, no-coins below 100 coins, otherwise buy. It also wires the free-coins ad button. Buying
 * adds a heart, takes 100 coins, refreshes the stats display, saves and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyHeart : MonoBehaviour {

    public GameObject full;
    public GameObject buy;
    public GameObject noCoins;
    public GameObject buyHeartPop;
    public GameObject freeCoins;
    private int healthPotionCost = 100;
    private int maxNumPotions = 3;

	void OnEnable () {
        CheckIfPotionFullOrHaveCoins();
        AdsController.adScript.OnAdpopClickDelegate(freeCoins, "heart", buyHeartPop);
    }

    private void CheckIfPotionFullOrHaveCoins() {
        if (GameManager.savPlayerStatistics["Hearts"] >= maxNumPotions) {
            full.SetActive(true);
            buy.SetActive(false);
            noCoins.SetActive(false);
        } else if (GameManager.savPlayerStatistics["Coins"] < healthPotionCost) {
            full.SetActive(false);
            buy.SetActive(false);
            noCoins.SetActive(true);
        } else {
            full.SetActive(false);
            buy.SetActive(true);
            noCoins.SetActive(false);
        }
        
    }

    /// <summary>
    /// Limits are not checked again here; the code relies on the buy panel being shown only when
    /// the player is not full and can afford a potion.
    /// </summary>
    public void OnClickBuyHeart() {
        GameManager.savPlayerStatistics["Hearts"] += 1;
        GameManager.savPlayerStatistics["Coins"] -= healthPotionCost;
        DisplayStats.displayStatsScript.SetStats();
        OnStoreClose();
    }

    public void OnStoreClose() {
        // Saves before hiding the popup, so a purchase is stored on close.
        Savemanager.SavePlayer();
        buyHeartPop.SetActive(false);
    }
}
