/*
 * Shows the level map: each time the object is enabled it lays out planets for the finished levels
 * and a hidden pin, fills the chest gauge and hides listed objects. When the wavy effect's
 * callback runs, it scrolls the content to the pin, shows the pin, and either starts the star
 * animation or drops the pin on its slot. The pin and its start and target positions are static
 * fields shared across these steps, and the unlock check at the end decides which popup appears.
 * Button handlers read the level number back out of popup text to start play.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Collections;
using System.Linq;

public class LevelMap : MonoBehaviour
{
    public GameObject content, viewPort;
    public GameObject levelPrefab;
    public Sprite levelMapReplay, levelMapPlay;
    /// <summary>
    /// Set in Start from this object's own component, so other code can reach the map.
    /// </summary>
    public static LevelMap levelMapScript;
    public GameObject[] hideonLevelMap;
    public GameObject pinPrefab;

    /// <summary>
    /// Shared by layout, scrolling, pin movement and OnDisable; set only while laying out the
    /// current level's slot.
    /// </summary>
    private static Transform pinTransform;
    /// <summary>
    /// The current level's slot position, in the pin's parent space.
    /// </summary>
    private static Vector2 targetPinPos;
    /// <summary>
    /// Where the pin starts: the previous slot's position, converted into the target slot's parent
    /// space when the parents differ.
    /// </summary>
    private static Vector2 currentPinPos;
    private List<GameObject> planets = new List<GameObject>();
    public GameObject levelMapPop, levelmapLevelText,playPops, scrollView;
    protected RectTransform viewRect, contentPanel;
    public GameObject chestFill, onchestClickTxt, criteriaNotmetObj, criteriaNotmetTxt, purpleStarCount, coinToSkipText,skipBtns,getcoinsBtn;
    private void Start()
    {
        levelMapScript = GetComponent<LevelMap>();
    }
    private void OnEnable()   

    {
        // The callback scrolls to pinTransform, so the pin built by SetupLevelMap must exist by
        // the time the wavy effect finishes.
        StartCoroutine(GameManager.gameManagerScript.SetWavyEffect(ExecuteAfterWavyEffect));

        SetupLevelMap();
        HideOnLevelMap();
        SetUpChest();
        AdsController.bannerView.Hide();
    }

    private void OnDisable()
    {
        // The pin and the planets are laid out anew on each enable, so the old ones go here.
        Destroy(pinTransform.gameObject);
        foreach (GameObject planet in planets)
            Destroy(planet);
        planets.Clear();
    }
    
    private void SetUpChest()
    {
        onchestClickTxt.GetComponent<Text>().text = "collect <color=#00ffffff> 20 </color> stars to claim the chest!";
        chestFill.GetComponentInChildren<Text>().text = GameManager.savPlayerStatistics["mapcheststar"].ToString() + "/20";
        // Dividing by 20f keeps the fraction fractional; 13 stars gives a fill of 0.65.
        chestFill.GetComponent<Image>().fillAmount = GameManager.savPlayerStatistics["mapcheststar"] / 20f;
        purpleStarCount.GetComponent<Text>().text = GameManager.savPlayerStatistics["purplestarcount"].ToString();
    }

    private void ExecuteAfterWavyEffect()
    {

        RectTransform targetPos = pinTransform.gameObject.GetComponent<RectTransform>();

        SnapTo(targetPos);
    }

    private void MoveOrPlacePin()
    {
       
        // Without stars for the current level the star coroutine runs from the pin's start
        // position; otherwise the pin jumps straight to its target.
        if (!GameManager.gameManagerScript.CurrentLevelStarsExist(GameManager.savPlayerStatistics["Level"]))
        {
            StartCoroutine(MapGoodies.mapGoodiesScript.ActivateStars(currentPinPos));
        }
        else
        {
            PlacePin();
        }
    }

    private void HideOnLevelMap()
    {
        
        foreach (GameObject obj in hideonLevelMap)
        {
            obj.SetActive(false);

        }
    }

    public void OnlickLeaderBoardIcon()
    {
        GPGSPlayGames.Instance.DisplayLeaderBoardUI();
    }
    private void SetupLevelMap()   
    {

        List<Transform> childList = new List<Transform>();
        
        foreach (Transform child in content.transform)
        {
            childList.Add(child);
            Debug.Log(child.name);
        }
        Transform[] myTransforms = childList.ToArray();
       // Reversed so the last child of content supplies the first level slots.
       System.Array.Reverse(myTransforms);

        
        List<Transform> dotsList = new List<Transform>(); //make a list of all instantiated placeholders for levels
        foreach (Transform child in myTransforms)
        {
            // Each section's first child holds that section's slots, in level order.
            foreach (Transform grandChild in child.GetChild(0).transform)
            {
                dotsList.Add(grandChild);
            }
        }
        LayoutLevelMapElemets(dotsList);
    }


    private void LayoutLevelMapElemets(List<Transform> levelPins) //place levels on those places
    {


        // Visits slots 0 to Level-1: every earlier slot gets a planet, and the last one gets the
        // pin. With Level 3, planets for levels 1 and 2 fill slots 0 and 1, and the pin starts on
        // slot 1 and heads for slot 2.
        for (int i = 0; i < GameManager.savPlayerStatistics["Level"]; i++)
        {
            if (i == GameManager.savPlayerStatistics["Level"] - 1)
            {
                // Past level 1 the pin starts on the previous slot; on level 1 it sits directly on
                // the first slot.
                if (i > 0)
                {


                    GameObject plannedPin = Instantiate(pinPrefab, levelPins[i - 1].parent);

                    targetPinPos = levelPins[i].localPosition;
                    currentPinPos = levelPins[i - 1].localPosition;


                    plannedPin.transform.localPosition = currentPinPos;
                    pinTransform = plannedPin.transform;

                    // Across sections, the start point is re-expressed in the target section's
                    // space and the pin reparented, so a single local-space lerp reaches the
                    // target.
                    if (levelPins[i].parent != levelPins[i-1].parent)
                    {
                        currentPinPos = levelPins[i].parent.InverseTransformPoint(levelPins[i - 1].position);
                        Debug.Log("Different parents");
                        pinTransform.SetParent(levelPins[i].parent);
                    }




                    // Stays hidden until the map has scrolled to it.
                    plannedPin.SetActive(false);
                }
                else
                {
                    GameObject firstpin = Instantiate(pinPrefab, levelPins[i].parent);
                    firstpin.transform.localPosition = levelPins[i].localPosition;
                    pinTransform = firstpin.transform;
                    firstpin.SetActive(false);
                }



            }
            else
            {
                GameObject planet = Instantiate(levelPrefab, levelPins[i]);
                // First sibling makes the planet the slot's child 0, which ReplayLevel reads.
                planet.transform.SetAsFirstSibling();
                planets.Add(planet);

                // Saved stars and scores are keyed by level number, i+1, not by slot index.
                planet.transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = GameManager.savLevelStars[i + 1] / 3f;
                planet.transform.GetChild(1).GetComponent<Text>().text = GameManager.savLevelScores[i + 1].ToString();
                planet.transform.GetChild(2).GetComponent<Text>().text = (i + 1).ToString();

                levelPins[i].GetChild(1).gameObject.SetActive(false);





            }
        }

    }

    public IEnumerator MovePin()
    {
      


        yield return new WaitForSeconds(0.1f);
        // On level 1 the pin already sits on its target, so there is no travel.
        if (GameManager.savPlayerStatistics["Level"] > 1)
        {
            float t = 0;
            while (t < 1)
            {
                // Divided by 1, so the move takes about one second.
                t += Time.deltaTime / 1;
                pinTransform.localPosition = Vector3.Lerp(currentPinPos, targetPinPos, t);
                yield return null;
            }
            pinTransform.GetChild(0).gameObject.SetActive(true);
        }
       

        GameManager.playAudioScript.playAudioInstance(16);

        yield return new WaitForSeconds(0.5f);

        CheckIfCriterionMet();
    }

    private void CheckIfCriterionMet()
    {
        // Every fifth level is gated: it needs (Level/5)*3 "purplestar". At Level 10 that is 6;
        // holding 4 shows the skip panel.
        if (GameManager.savPlayerStatistics["Level"] % 5 == 0 && GameManager.savPlayerStatistics["purplestar"] < (GameManager.savPlayerStatistics["Level"] / 5)*3)
        {
            FadeOutPlayButton();
        }
        else
        {
            PlayLevel();
        }
    }

    private void PlacePin()
    {
        pinTransform.localPosition = targetPinPos;

        CheckIfCriterionMet();
    }
        
    private void PlayLevel()
    
    {
        playPops.SetActive(true);
        criteriaNotmetObj.SetActive(false);
    
        levelMapPop.transform.GetChild(2).gameObject.SetActive(true);
        // OnPlayButtonClick parses the number back out of this "Play Level " text.
        levelMapPop.transform.GetChild(2).GetComponentInChildren<Text>().text = "Play Level " + GameManager.savPlayerStatistics["Level"];
    }

    private void ReplayLevel(GameObject buttonObj)
    {
        playPops.SetActive(true);
        criteriaNotmetObj.SetActive(false);
        // When the clicked object is a level slot, its child 0 is the planet and the planet's
        // child 2 holds its level number.
        levelmapLevelText.GetComponent<Text>().text = buttonObj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text;           //level Text of cliked level pin
        levelMapPop.transform.GetChild(1).gameObject.SetActive(true);           //Replay Level
 
        levelMapPop.transform.GetChild(1).GetComponentInChildren<Text>().text = "Play Level " + levelmapLevelText.GetComponent<Text>().text;  
      
    }


    public void SnapTo(RectTransform target)
    {

        viewRect = viewPort.GetComponent<RectTransform>();
        contentPanel = content.GetComponent<RectTransform>();


        // Forces a layout pass so the positions read below are current.
        Canvas.ForceUpdateCanvases();
        Vector2 pos = viewRect.transform.InverseTransformPoint(contentPanel.position);
        // Both positions are taken in viewport-local space so they can be subtracted directly.
        Vector2 targetPos = viewRect.transform.InverseTransformPoint(target.position);


        // The subtraction moves the content so the target lands about half a screen height from
        // the viewport origin; the screen's pixels are turned into viewport-local units.
        pos.y = pos.y - (targetPos.y + Screen.height / 2 / viewRect.lossyScale.y);

        StartCoroutine(MoveMapToView(contentPanel, pos));
    }

    private IEnumerator MoveMapToView(RectTransform contentPos, Vector2 tarpos)
    {
        float t = 0;
        // The start is captured once, so the move is a straight lerp lasting about one second.
        Vector2 currentPos = contentPos.localPosition;
        while (t < 1)

        {
            t += Time.deltaTime / 1;
            contentPos.localPosition = Vector2.Lerp(currentPos, tarpos, t);

            yield return null;
        }
        pinTransform.gameObject.SetActive(true);

            MoveOrPlacePin();

    }

    /// <summary>
    /// The map pop's Play and Replay buttons: plays the level named on the clicked button.
    /// </summary>
    public void OnPlayButtonClick(GameObject buttonObj)
    {
        // If parsing fails, TryParse leaves puzzleLevel at 0.
        int.TryParse(buttonObj.GetComponentInChildren<Text>().text.Replace("Play Level ", ""), out GameManager.puzzleLevel);
        GameManager.isPlay = true;
        GameManager.gameManagerScript.StartAndPlay();
    }

    public void OnLevelMapButtonClick(GameObject buttonObj)
    {
        GameManager.playAudioScript.playAudioInstance(13);

        // If ReplayLevel throws anything, the click is handled as a click on the current level and
        // the gate check runs.
        try
        {
            ReplayLevel(buttonObj);
        }
        catch
        {
            CheckIfCriterionMet();
        }

    }

    private void FadeOutPlayButton()
    {
        criteriaNotmetObj.SetActive(true);

        // The gate's requirement above less the "purplestar" held. Each missing star costs 100
        // coins to skip.
        int purpleCountNeeded = (GameManager.savPlayerStatistics["Level"] / 5)*3 - GameManager.savPlayerStatistics["purplestar"];
        criteriaNotmetTxt.GetComponent<Text>().text = "Need <color=#00ff00ff>" + purpleCountNeeded.ToString() + "</color> more      to unlock level " + GameManager.savPlayerStatistics["Level"].ToString();
        // Example: 2 missing stars cost 200 coins, and the skip buttons appear only if Coins is at
        // least that.
        int coinNeeded = purpleCountNeeded * 100;
        if (GameManager.savPlayerStatistics["Coins"] >= coinNeeded)
        {
            coinToSkipText.GetComponent<Text>().text = "Skip for <color=#00ff00ff>" + coinNeeded.ToString() + "</color> coins?";
            skipBtns.SetActive(true);
            getcoinsBtn.SetActive(false);
        }
        else
        {
            coinToSkipText.GetComponent<Text>().text = "Not enough coins to skip";
            skipBtns.SetActive(false);
            getcoinsBtn.SetActive(true);


        }
    }
}
