/*
 * Handles the end-of-game screens: it shows the solved word and its meaning and returns to the
 * level map. When the orb is lost it pauses the game, then either respawns the orb on the bat
 * after the wavy effect or ends the level through GameScore.
 */
using UnityEngine;
using UnityEngine.UI;








public class GameOver : MonoBehaviour {

    public GameObject solvedWord;
    public GameObject solvedWordMeaning;
    public GameObject gameOverCanvas;
    public GameObject overlayCanvas;
    public GameObject levelMapCanvas;
    public static GameOver gameOverScript;

    public static bool isGameOver;
    public GameObject orblostObj;
    public GameObject orbRebirthPos;
    public GameObject mainBat;

    public GameObject orbLostPopAdNotLoaded;
    public GameObject playAdButton;
    public GameObject wordObject;
    // Use this for initialization
    void Start () {
        // Static handle for other scripts, which stays null until this Start runs.
        gameOverScript = GetComponent<GameOver>();
    }

    public void ShowWordAndMeaning()
    {
        // The flag is set before the word is shown. Challenge.wordMeaning is read only after
        // GetWordMeaningInReplay has run for the same word.
        isGameOver = true;
        wordObject.SetActive(true);
        solvedWord.GetComponent<Text>().text = WordSetter.wordToSolve;
        Challenge.challengeScript.GetWordMeaningInReplay(WordSetter.wordToSolve);
        solvedWordMeaning.GetComponent<Text>().text = Challenge.wordMeaning + ".";
    }
    public void GoToLevelMap()
    {
        GameManager.playAudioScript.playAudioInstance(13);
        gameOverCanvas.SetActive(false);
        levelMapCanvas.SetActive(true);
    }
    public void OnGetOrb()
    {
        // OrbLostPop sets timeScale to 0, so restoring it first lets the deltaTime-driven wavy
        // effect advance and reach its callback.
        Time.timeScale = 1;
        StartCoroutine(GameManager.gameManagerScript.SetWavyEffect(ExecuteAfterWavyEffect));
    }

    void ExecuteAfterWavyEffect()
    {
        GameManager.playAudioScript.playAudioInstance(20);
        overlayCanvas.SetActive(true);

        // Puts the orb back on the bat as its first child, at orbRebirthPos's local position, with
        // the game marked as not begun. TossBall later re-enables the collider and launches it.
        BatScript.hasGameBegan = false;
        BatScript.ball.SetActive(true);
        Transform ballTransform = BatScript.ball.transform;
        ballTransform.SetParent(mainBat.transform);
        ballTransform.SetAsFirstSibling();
        BatScript.ball.transform.localPosition = orbRebirthPos.transform.localPosition;
        BatScript.ball.GetComponent<CircleCollider2D>().enabled = false;
        //dont collide with anything(by making it ghost type collider), so deactivate circle collider.

        if (GameManager.savPlayerStatistics["orb"] == 1 || GameManager.savPlayerStatistics["orb"] == 2)
        {
            BatScript.ball.transform.GetChild(3).gameObject.SetActive(true);
        }


    }
    public void AdCouldntLoad()
    {
        orbLostPopAdNotLoaded.GetComponent<Text>().text = "Sorry, We Couldn't load the Ad! Please Try Again.";
    }
    public void OrbLostPop()
    {
        overlayCanvas.SetActive(false);
        Time.timeScale = 0f;
    }
    public void NoAdEndGame()
    {
        // Unpauses before the level-fail, heart and visibility steps, which run in that order.
        Time.timeScale = 1;
        GameManager.playAudioScript.playAudioInstance(19);
        GameScore.gameScoreScript.OnLevelFail();
        GameScore.gameScoreScript.TakeAwayHearts();
        GameScore.gameScoreScript.SetUpGameObjectVisibilityOnGameOver();
    }
}
