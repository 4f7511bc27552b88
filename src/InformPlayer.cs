/*
 * Announces newly unlocked glyphs and power-ups in a pop-up, turns on prompts for glyphs with no
 * games left, and builds the rank list, current title and block score from saved player data in
 * GameManager. ShowUnlockPop acts on the static anyUnlocked flag and can be reached through the
 * static informPlayerScript reference, which Awake fills. It fills the pop-up through UnlockLogic
 * and SetUnlockImageText, then freezes time until ContinueGame sets it back to 1. Each unlock is
 * marked in savInformPlayer once shown, so repeated calls step through the announcements one at a
 * time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InformPlayer : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by every instance; ShowUnlockPop acts only while it is true and
    /// resets it to false after one announcement.
    /// </summary>
    public static bool anyUnlocked;
    public static InformPlayer informPlayerScript;
    public GameObject informPlayer;
    public GameObject unlockImage, unlockHeader, unlockText;

    public Sprite[] unlockImagesSprite;

    public GameObject rankAndTitlePrefab;
    public Sprite[] rankImages;

    public GameObject[] glyphOutPromt;

    /// <summary>
    /// Ranks in order, one per block of 50 levels; SetUpTitleAndRank pairs entry i with
    /// rankImages[i], and CurrentTitle picks an entry by level.
    /// </summary>
    List<string> titles = new List<string> { "Acolyte", "Trickster", "Evoker", "Seer", "Adept",
        "Conjurer", "Summoner", "Spellbinder", "Mage", "Warlock", "Theurgist", "Alchemist", "Shaman", "Shadowcaster",
        "Pyromancer", "Necromancer", "Sorceror", "Wizard", "Archmage", "Grand Wizard"};

    private void Awake() {
        informPlayerScript = GetComponent<InformPlayer>();
    }

    void Start()
    {
        GlyphOverPrompt();
    }

    public void ShowUnlockPop()
    {
        if (anyUnlocked)
        {
            informPlayer.SetActive(true);
            Debug.Log("somethings unlocked");
            UnlockLogic();
            anyUnlocked = false;
            // A time scale of 0 freezes the game behind the pop-up; ContinueGame restores it.
            PauseGame();
        }
    }

    /// <summary>
    /// Fills the pop-up with the first pending item in a fixed order. Each glyph or power-up branch
    /// sets its savInformPlayer entry to 1, so the next call moves on to the next pending item. The
    /// level 8 branch marks nothing, so it shows again whenever the pop-up opens on that level.
    /// </summary>
    void UnlockLogic() {
        // This check heads the chain below, so on level 8 no glyph announcement overwrites its
        // text in the same call.
        if (GameManager.savPlayerStatistics["Level"] == 8)
        {
            SetUnlockImageText(unlockImagesSprite[6], "orb of hope", "allows you to control the direction of orb release, choose from orbs below");
        }
        else if (GameManager.savGlyphData["fireEnabled"]>0 && GameManager.savInformPlayer["fire"] == 0)
        {
            SetUnlockImageText(unlockImagesSprite[0], "Fire Glyph", "Allows The Use Of Fire Magic In Game");
            GameManager.savInformPlayer["fire"] = 1;
        }else if (GameManager.savPowerUps["split"] && GameManager.savInformPlayer["split"] == 0)
        {
            SetUnlockImageText(unlockImagesSprite[1], "Split (Fire Magic)", "Splits Orb Into Multiple Small Balls. Lasts 3 seconds");
            GameManager.savInformPlayer["split"]=1;
        }else if (GameManager.savGlyphData["arcaneEnabled"] > 0 && GameManager.savInformPlayer["arcane"] == 0)
        {
            SetUnlockImageText(unlockImagesSprite[2], "Arcane Glyph", "Allows The Use Of Arcane Magic In Game");
            GameManager.savInformPlayer["arcane"] = 1;
        }
        else if (GameManager.savPowerUps["mirror"] && GameManager.savInformPlayer["mirror"] == 0)
        {
            SetUnlockImageText(unlockImagesSprite[3], "Mirror Image (Arcane Magic)", "Instantly Creates A Mirror Image Of The Wand. Lasts 3 seconds");
            GameManager.savInformPlayer["mirror"] = 1;
        }else if (GameManager.savGlyphData["blackEnabled"] > 0 && GameManager.savInformPlayer["black"] == 0)
        {
            SetUnlockImageText(unlockImagesSprite[4], "Black Glyph", "Allows The Use Of Black Magic In Game");
            GameManager.savInformPlayer["black"] = 1;
        }
        else if (GameManager.savPowerUps["lifedrain"] && GameManager.savInformPlayer["lifedrain"] == 0)
        {
            SetUnlockImageText(unlockImagesSprite[5], "Life Drain (Black Magic)", "Drain The Life Of Orb, Resetting Its Speed to Initital Speed");
            GameManager.savInformPlayer["lifedrain"] = 1;
        }
    }

    /// <summary>
    /// Turns on the prompt for each enabled glyph with fewer than one game left: index 0 fire, 1
    /// arcane, 2 black. It only activates prompts and never hides them.
    /// </summary>
    public void GlyphOverPrompt() {
        if (GameManager.savGlyphData["fireGamesLeft"] < 1 && GameManager.savGlyphData["fireEnabled"]>0) {
            glyphOutPromt[0].SetActive(true);
        }
        if (GameManager.savGlyphData["arcaneGamesLeft"] < 1 && GameManager.savGlyphData["arcaneEnabled"] > 0) {
            glyphOutPromt[1].SetActive(true);
        }
        if (GameManager.savGlyphData["blackGamesLeft"] < 1 && GameManager.savGlyphData["blackEnabled"] > 0) {
            glyphOutPromt[2].SetActive(true);
        }
    }

    void SetUnlockImageText(Sprite mSprite, string mTitle, string mText)
    {
        unlockImage.GetComponent<Image>().sprite = mSprite;
        unlockHeader.GetComponent<Text>().text = mTitle;
        unlockText.GetComponent<Text>().text = mText;
    }

    public void ContinueGame()
    {
        Time.timeScale = 1;
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
    }

    /// <summary>
    /// Uses the template itself as a stamp: each pass rewrites its sprite and texts to entry i and
    /// clones it under the same parent, giving one row per title, then hides the template.
    /// rankImages needs at least as many sprites as titles has entries.
    /// </summary>
    public void SetUpTitleAndRank() {
        GameObject title = rankAndTitlePrefab.transform.GetChild(0).gameObject;
        GameObject score = rankAndTitlePrefab.transform.GetChild(1).gameObject;
        for (int i = 0; i < titles.Count; i++) {
            rankAndTitlePrefab.GetComponent<Image>().sprite = rankImages[i];
            score.GetComponent<Text>().text = "---";
            title.GetComponent<Text>().text = titles[i];
            Instantiate(rankAndTitlePrefab, rankAndTitlePrefab.transform.parent);
        }
        rankAndTitlePrefab.SetActive(false);
    }

    /// <summary>
    /// Uses puzzleLevel when it is 1 or more, otherwise the saved level. The loop returns the title
    /// of the 50-level block the level falls in: level 49 gives titles[0], level 50 gives
    /// titles[1].
    /// </summary>
    public string CurrentTitle() {
        int level = GameManager.puzzleLevel;
        if (level < 1) {
            level = GameManager.savPlayerStatistics["Level"];
        }
        for (int i = 1; i < 1000; i++) {
            if (level < 50 * i) {
                return titles[i - 1];
            }
        }
        return "None";
    }

    public long CurrentScore() {
        int level = GameManager.puzzleLevel;
        if (level < 1) {
            level = GameManager.savPlayerStatistics["Level"];
        }
        // Sums saved scores from the first level of the current 50-level block through the current
        // level: level 57 gives a starter of 51 and a blockLevel of 58, summing levels 51 to 57;
        // level 7 sums levels 1 to 7; level 50 gives 51 and 51, so the sum is 0.
        int blockLevelStarter = (level / 50) * 50 + 1;
        int blockLevel = blockLevelStarter + (level % 50);
        int scoreSum = 0;
        for (int i = blockLevelStarter; i < blockLevel; i++) {
            scoreSum += GameManager.savLevelScores[i];
        }
        return scoreSum;
    }
}
