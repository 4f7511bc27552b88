// Stand-in for the ad service (banner, interstitial and rewarded ads): no ad is ever filled.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController adScript;
    public static BannerView bannerView = new BannerView();

    public class BannerView
    {
        public void Hide() { }
    }

    public void RequestInterstitial()
    {
        Debug.Log("ads: interstitial requested, none filled");
    }

    /// <summary>The rewarded-ad button: no ad is filled, so nothing is offered through it.</summary>
    public void OnAdpopClickDelegate(GameObject button, string type, GameObject popup)
    {
        Debug.Log("ads: no rewarded ad for " + type);
    }
}
