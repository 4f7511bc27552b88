/*
 * On enable it shows a random tip, fills a loading bar over about two seconds, and then starts
 * loading the "game" scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingScreen : MonoBehaviour
{
    public GameObject loadFill, tipText;
    void OnEnable()
    {
        SetTooltip();
        StartCoroutine(LoadBar());

    }
    IEnumerator LoadBar()
				{
        float t = 0;
        while (t < 1)
				{
            // Halving the frame time stretches the fill to about two seconds.
            t += Time.deltaTime / 2;
            loadFill.GetComponent<Image>().fillAmount = Mathf.Lerp(0, 1, t);
            yield return null;
				}
        StartCoroutine(LoadGameScene());
    }
    IEnumerator LoadGameScene()
				{
        SceneManager.LoadSceneAsync("game");   //load gamescene
        yield return null;
				}

    private void SetTooltip()
				{
        List<string> tips = new List<string>(new string[] { "Lose a letter and you are done", "Equip glyphs for more fun gameplay", 
            "Catch powerups and combos to improve your score", "Clear Levels With 3-star rating to Get Purple Stars", "Not enough purple stars? Complete levels with 3-star rating" });

        // The integer Range excludes its upper bound, so with five tips any index from 0 to 4 can
        // be chosen.
        tipText.GetComponent<Text>().text = "Tip: " + tips[Random.Range(0, tips.Count)];
    }
}
