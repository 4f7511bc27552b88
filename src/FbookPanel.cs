/*
 * Swaps the start and persistent canvases for a full-screen social panel, and inside it shows one
 * of four tab windows at a time. Opening starts the game manager's wavy-effect coroutine, shows
 * the main window, hides both canvases and selects the request tab. Each tab handler raises its
 * own button to alpha 1, dims the other three to 0.4, activates only its window and sets the
 * title. Closing reverses the canvas swap.
 */
using UnityEngine;
using UnityEngine.UI;

public class FbookPanel : MonoBehaviour {

    public GameObject titleText;

    public GameObject mainWindow, startCanvas, persistentCanvas;

    public GameObject requestBtn, reqLifeBtn, reqCoinBtn, settingsBtn;

    public GameObject requestWindow, lifeWindow, coinWindow, settingsWindow;

    public static FbookPanel fbookPanelScript;

    private void Awake()
    {
        // Static handle to the panel, set in Awake; if a second instance awakes it overwrites this
        // one.
        fbookPanelScript = gameObject.GetComponent<FbookPanel>();
    }

    public void ActivateFbPanel()
    {
        // The coroutine runs on this MonoBehaviour, so it stops if this object is deactivated or
        // destroyed.
        StartCoroutine(GameManager.gameManagerScript.SetWavyEffect());

        mainWindow.SetActive(true);
        startCanvas.SetActive(false);
        persistentCanvas.SetActive(false);

        // The panel always opens on the request tab, whichever tab was shown when it was last
        // closed.
        OnRequestBtnClick();
    }

    private void ExecuteAfterWavyEffect()
    {

    }

    public void OnFbWindowClose()
    {
        mainWindow.SetActive(false);
        startCanvas.SetActive(true);
        persistentCanvas.SetActive(true);
    }

    public void OnRequestBtnClick()
    {
        ChangeBtnTransparency(requestBtn, 1f);
        ChangeBtnTransparency(reqCoinBtn, 0.4f);
        ChangeBtnTransparency(reqLifeBtn, 0.4f);
        ChangeBtnTransparency(settingsBtn, 0.4f);

        requestWindow.SetActive(true);
        lifeWindow.SetActive(false);
        coinWindow.SetActive(false);
        settingsWindow.SetActive(false);

        titleText.GetComponent<Text>().text = "Request & Send";
    }

    public void OnLifeBtnClick()
    {
        ChangeBtnTransparency(requestBtn, 0.4f);
        ChangeBtnTransparency(reqCoinBtn, 0.4f);
        ChangeBtnTransparency(reqLifeBtn, 1f);
        ChangeBtnTransparency(settingsBtn, 0.4f);

        requestWindow.SetActive(false);
        lifeWindow.SetActive(true);
        coinWindow.SetActive(false);
        settingsWindow.SetActive(false);

        titleText.GetComponent<Text>().text = "Accept & Send Lives";
    }

    public void OnCoinBtnClick()
    {
        ChangeBtnTransparency(requestBtn, 0.4f);
        ChangeBtnTransparency(reqCoinBtn, 1f);
        ChangeBtnTransparency(reqLifeBtn, 0.4f);
        ChangeBtnTransparency(settingsBtn, 0.4f);

        requestWindow.SetActive(false);
        lifeWindow.SetActive(false);
        coinWindow.SetActive(true);
        settingsWindow.SetActive(false);

        titleText.GetComponent<Text>().text = "Accept & Send Coins";
    }

    public void OnSettingsBtnClick()
    {
        ChangeBtnTransparency(requestBtn, 0.4f);
        ChangeBtnTransparency(reqCoinBtn, 0.4f);
        ChangeBtnTransparency(reqLifeBtn, 0.4f);
        ChangeBtnTransparency(settingsBtn, 1f);

        requestWindow.SetActive(false);
        lifeWindow.SetActive(false);
        coinWindow.SetActive(false);
        settingsWindow.SetActive(true);

        titleText.GetComponent<Text>().text = "Facebook Settings";
    }

    void ChangeBtnTransparency(GameObject btn, float alpha)
    {
        // By default this includes the button's own Image but skips inactive children, so hidden
        // images keep their old alpha.
        Image[] imagesChildren = btn.GetComponentsInChildren<Image>();
        foreach(Image img in imagesChildren)
        {
            // Color is a struct, so it is copied, edited and assigned back; only alpha changes,
            // e.g. RGB stays and alpha becomes 0.4.
            Color imgColor = img.color;
            imgColor.a = alpha;
            img.color = imgColor;
        }
    }
}
