using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameScore : MonoBehaviour
{
    /// <summary>
    /// Set in Start to this component, so it is only usable once this object's Start has run.
    /// </summary>
    public static GameScore gameScoreScript;

    public static bool hasLetterLost;
    public GameObject[] objectsToHideOnGameover;//objects to hide when we lose or complete level.Object are reactivated on game restart or new level load;
    public GameObject[] objectsToShowOnGameover;//objects to show when we lose or complete leve.Object are reactivated on game restart or new level load;
    /// <summary>
    /// Static, so it survives scene reloads; Start clears it each time the scene begins so the next
    /// win can save once.
    /// </summary>
    static bool hasSaveDataUpdatedOnce;//bool to ensure save data of the player only gets updated once
    public static float scoreMultiPlier;

    static float starValue;//used to hold stars earned
    public GameObject multiplierText;//text that says x 100/x10 when player has sussesfully unravelled glyphes
    public GameObject levelFailedPanel;//when level is lost this pannel is activated
    public GameObject levelClearedPanel;//when level is won this pannel is activated;
    public GameObject coinText;
    public GameObject wordMeaning;
    public GameObject bottle;//the bttle shown in level failed and cleared screeen
    public GameObject gameRoomOverlayCanvas;

    public GameObject didntCatchLetter;
    public GameObject orbLostPop;
    public GameObject purpleStar;
    public GameObject goalFailed;
    public GameObject purplestarTxt;


    

    void Start()
    {
        TriggerLetterBrick.letterCollected = 0;
        scoreMultiPlier = 1f;
        // Tiny non-zero start rather than 0; it is replaced by StarSystem before any save, so only
        // a read before a win sees it.
        starValue = 0.0001f;
        hasLetterLost = false;
        hasSaveDataUpdatedOnce = false;
        gameScoreScript = GetComponent<GameScore>();
    }

    /// <summary>
    /// Gameoverlay has 5 items we need to check if one of tose objects have been activated
    /// </summary>
    /// <returns>number of game objects thats activated</returns>
    int CheckActiveObjectOnGameOverlay()
    {
        int numOfActive = 0;
        foreach(Transform child in gameRoomOverlayCanvas.transform)
        {
            if(child.gameObject.activeSelf)
                numOfActive += 1;
        }
        return numOfActive;
    }

    /// <summary>
    /// This method is called when game might be over.
    /// Method will check if level is lost/failed
    /// </summary>
    public void IsGameOver()
    {
        //if player has broken the required number of brick to go over
        if(BatScript.totalNumOfBricksBroke == BrickScript.totalNoOfBreakableBricks)
        {
            BatScript.hasAllBricksBeenBroken = true;
        }

        //player has unravelled the goal word and ball is sitll alive
        if(BatScript.hasAllBricksBeenBroken && TriggerLetterBrick.hasWordSolved)
        {
            OnLevelClear();
        }

        //player as cleared the first goal and has lost goal is back
        else if(TriggerLetterBrick.hasWordSolved && BottomWall.hasBallLost)
        {
            OnLevelClear();
        }
        
        //player has lost the word and ball as gone offscreen
        else if(!TriggerLetterBrick.hasWordSolved && BottomWall.hasBallLost && !hasLetterLost)
        {
            orbLostPop.SetActive(true);
            SetStaticVarsToFalse();
        }
        //player has didnt catch letter
        else if(hasLetterLost)
        {
            GameManager.playAudioScript.playAudioInstance(19);//play level failed;
            SetUpGameObjectVisibilityOnGameOver();
            OnLevelFail();
            TakeAwayHearts();
            // Flags are reset last so the checks above still see this round's state.
            SetStaticVarsToFalse();
            didntCatchLetter.SetActive(true);
        }
    }
    


    /// <summary>
    /// update score
    /// update level to next lebel
    /// get list of available power ups and add to player
    /// </summary>
    void UpdatePlayerSaveData()
    {
        if(!hasSaveDataUpdatedOnce)
        {
            //if player has just passced the current level
            if(GameManager.puzzleLevel == GameManager.savPlayerStatistics["Level"])
            {
                DisplayStats.displayStatsScript.SetStats();
                GameManager.savLevelStars[GameManager.puzzleLevel] = starValue;
                hasSaveDataUpdatedOnce = true;//ensure score and level is updated once
                // Level is raised before UnlockLevelRewards, so rewards key off the level just
                // reached, e.g. clearing 9 sets Level 10 and grants the fire glyph.
                GameManager.savPlayerStatistics["Level"] = GameManager.puzzleLevel + 1;//prepare next level
                GlyphScript.glyphScriptStatic.UnlockLevelRewards();
                // Starts an empty brick list for the new level, replacing any list already stored
                // under that level.
                GameManager.savBrickPositions[GameManager.savPlayerStatistics["Level"]] = new List<string>();
                Savemanager.SavePlayer();
            }
            //player has passes past stars
            else
            {
                GameManager.savLevelStars[GameManager.puzzleLevel] = starValue;
                hasSaveDataUpdatedOnce = true;//ensure score and level is updated once
                Savemanager.SavePlayer();
            }
            
        }
        // Runs on every call, outside the once guard, so each clear posts a score.
        PostToLeaderBoard();
    }

    /// <summary>
    /// after _data has been save
    /// post data to leaderboard
    /// </summary>
    void PostToLeaderBoard()
    {
        //lets create a list of ids from the id list
        Dictionary<string,string> titleBoards = new Dictionary<string, string>()
        {
            //0-9
            {"Acolyte", "LEADERBOARD_ID_ACOLYTE"},
            {"Trickster", "LEADERBOARD_ID_TRICKSTER"},
            //15-20
            {"Evoker",string.Empty},
            {"Seer",string.Empty},

            //21-50

            {"Adept",string.Empty},
            {"Conjurer",string.Empty},
            {"Summoner",string.Empty},
            {"Spellbinder",string.Empty},

            //51-200

            {"Mage",string.Empty},
            {"Warlock",string.Empty},
            {"Theurgist",string.Empty},
            {"Alchemist",string.Empty},
            {"Shaman",string.Empty},
            {"Shadowcaster",string.Empty},
            {"Pyromancer",string.Empty},
            {"Necromancer",string.Empty},
            {"Sorceror",string.Empty},

            //above 200

            {"Wizard",string.Empty},
            {"Archmage",string.Empty},
            {"Grand Wizard",string.Empty}

        };


        long currentScore = InformPlayer.informPlayerScript.CurrentScore();
        string currentTitle = InformPlayer.informPlayerScript.CurrentTitle();

        // The indexer throws KeyNotFoundException if the title is not in the table; titles mapped
        // to string.Empty pass an empty id.
        GPGSPlayGames.Instance.PostScoreToLeaderboard(currentScore, titleBoards[currentTitle]);
    }

    /// <summary>
    /// set factors for next Game over screen
    /// </summary>
    void SetStaticVarsToFalse()
    {
        BatScript.hasGameBegan = false;
        hasLetterLost = false;//set letter lost back to false
        BottomWall.hasBallLost = false;
        TriggerLetterBrick.hasWordSolved = false;//as game is over so set haswordsolved to false
        BatScript.hasAllBricksBeenBroken = false;
        WordCanvas.isTimerOn = false;
    }

    /// <summary>
    /// We need to handle what ots to show or hide when level is cleared or lost as the levelclearled and levelfailed panel are transparent
    /// </summary>
    public void SetUpGameObjectVisibilityOnGameOver()
    {
        ObjectsToHideOnGameOver();
        ObjectsToShowOnGameOver();
    }

    /// <summary>
    /// other ui elemnets we need to hide when game is over
    /// the levelclearedpanel and levelfailedpanel are transparent
    /// </summary>
    void ObjectsToHideOnGameOver()
    {
        foreach(GameObject obj in objectsToHideOnGameover)
            obj.SetActive(false);
    }

    void ObjectsToShowOnGameOver()
    {
        foreach(GameObject obj in objectsToShowOnGameover)
            obj.SetActive(true);
    }

    /// <summary>
    /// level is completed.
    /// if any of the overlay game objects are not active, then we play win it.
    /// also show word and meaning
    /// </summary>
    public void OnLevelClear()
    {
        int numOfActive = CheckActiveObjectOnGameOverlay();

        // The overlay holds 5 children; if all are active the clear is ignored, so this is the
        // guard against a second win screen.
        if(numOfActive < 5)
        {
            GameManager.playAudioScript.playAudioInstance(23);
            if(!BrickScript.isReplay)
                LogFireBase.logFirebaseScript.SetLog("Level_cleared_"+ GameManager.puzzleLevel.ToString());
            levelClearedPanel.SetActive(true);
            wordMeaning.SetActive(true);
            GameOver.gameOverScript.ShowWordAndMeaning();
            SetUpGameObjectVisibilityOnGameOver();
            // CalculateScore must run before UpdatePlayerSaveData, which saves the starValue it
            // sets.
            CalculateScore();
            UpdatePlayerSaveData();
            SetStaticVarsToFalse();
        }
    }

    /// <summary>
    /// level is lost
    /// activate the levelfail bottle
    /// </summary>
    public void OnLevelFail()
    {
        levelFailedPanel.SetActive(true);
        StartCoroutine(LetGoBottle());
        LogFireBase.logFirebaseScript.SetLog("Level_failed_"+ GameManager.puzzleLevel.ToString());

    }

    IEnumerator LetGoBottle()
    {
        yield return new WaitForSeconds(2.5f);
        // After 2.5 s gravity is switched on so the bottle falls.
        bottle.GetComponent<Rigidbody2D>().gravityScale = 1;
    }


    /// <summary>
    /// call this method after game is over
    /// we calculate the score using broken bricks and a score multiplier which is determined by the glyph power uyps
    /// we convert score to coins and add it to players/
    /// caculate player stars
    /// </summary>
    void CalculateScore()
    {
        //players star value
        starValue = StarSystem();

        // Fraction of breakable bricks broken, 0 to 1; a total of 0 gives NaN or infinity.
        float brokenFraction = (float)BatScript.totalNumOfBricksBroke / BrickScript.totalNoOfBreakableBricks;
        // Example: 30 of 40 bricks with multiplier 10 gives 0.75 * 100 * 10 = 750.
        float score = (100f*brokenFraction)*scoreMultiPlier;
        GiveGameWonRewards(score, starValue);

        int scr = 0;
        GameManager.savLevelScores.TryGetValue(GameManager.puzzleLevel, out scr);

        // Keeps the best score per level; the new score is truncated to int when stored.
        if(score > scr)
            GameManager.savLevelScores[GameManager.puzzleLevel] = (int)score;
        else
            GameManager.savLevelScores[GameManager.puzzleLevel] = scr;

    }


    /// <summary>
    /// wehn game ends and player has completed level, we add coins to players coin balance
    /// </summary>
    /// <param name="score">the calculated score vaaue of the player</param>
    /// <param name="starRate">the stars earned by the player</param>
    void GiveGameWonRewards(float score, float starRate)
    {
        // Example: score 750 with 2.5 stars gives 750 / 40 * 2.5 = 46.875, truncated to 46 coins;
        // a replay halves it to 23.
        int currentCoins = (int)(score/40*starRate);

        if(BrickScript.isReplay)
            currentCoins /= 2;
        
        GameManager.savPlayerStatistics["Coins"] = GameManager.savPlayerStatistics["Coins"] + currentCoins;

        coinText.GetComponent<Text>().text = "+" + currentCoins.ToString() + " Coins";
    }


    /// <summary>
    /// when player has lost.
    /// reduce heart count by 1
    /// if heart counnt is set to 0 then checkHeart timer has already been set to true 
    /// </summary>
    public void TakeAwayHearts()
    {
        if(GameManager.savPlayerStatistics["Hearts"] > 0)
        {
            // The refill timer starts only when hearts are above 2 before this loss; at 2 or fewer
            // it is left unchanged.
            if(GameManager.savPlayerStatistics["Hearts"] > 2)
            {
                GameManager.savHeartTimer = System.DateTime.Now;//startcounting
                GameManager.savIsHeartTimerRunning = true;
            }
            
            GameManager.savPlayerStatistics["Hearts"] = GameManager.savPlayerStatistics["Hearts"] - 1;
            Savemanager.SavePlayer();
        }
    }

    void SaveVictory()
    {
    }

    void AddToPurpleStar(float prevStar)
    {
        // Purple stars are given only when the level's saved stars were below 3, so each level
        // grants them at most once.
        if(prevStar < 3f)
        {
            purpleStar.SetActive(true);
            purplestarTxt.SetActive(true);
            GameManager.savPlayerStatistics["purplestar"] = GameManager.savPlayerStatistics["purplestar"] + 1;
            GameManager.savPlayerStatistics["purplestarcount"] = GameManager.savPlayerStatistics["purplestarcount"] +1;
            Debug.Log("purplestar :" + GameManager.savPlayerStatistics["purplestar"].ToString());
            Debug.Log("purplestarcount :" + GameManager.savPlayerStatistics["purplestarcount"].ToString());
        }
    }
    
    float StarSystem()
    {
        //player cleared level and been awarded their purple star
        //num of broken bricks/maximum number of bricks times 100 should give number out of 100
        float brokenFraction = (float)BatScript.totalNumOfBricksBroke / BrickScript.totalNoOfBreakableBricks;
        float currentStar = 0f;
        GameManager.savLevelStars.TryGetValue(GameManager.puzzleLevel, out currentStar);
        float returnVal;

        // Both a goal with the timer on and no goal with the timer off use the full scale; any
        // other mix caps at 2.5 and gives no purple star.
        if (Goals.goalTarget != "0" && WordCanvas.isTimerOn)
        {
            // Exact float comparison; only all bricks broken gives 1.
            if (brokenFraction == 1)
            {
                returnVal = 3;
                AddToPurpleStar(currentStar);
                Debug.Log("3 star");
            }
            else if (brokenFraction > 0.8f)
            {
                returnVal = 2.5f;
            }
            else if (brokenFraction > 0.6f)
            {
                returnVal = 2;
            }
            else if (brokenFraction > 0.4f)
            {
                returnVal = 1.5f;
            }
            else
                returnVal = 1;
        }
        else if (Goals.goalTarget == "0" && !WordCanvas.isTimerOn)
        {
            if (brokenFraction == 1)
            {
                returnVal = 3;
                AddToPurpleStar(currentStar);
                Debug.Log("3 star");
            }
            else if (brokenFraction > 0.8f)
            {
                returnVal = 2.5f;
            }
            else if (brokenFraction > 0.6f)
            {
                returnVal = 2;
            }
            else if (brokenFraction > 0.4f)
            {
                returnVal = 1.5f;
            }
            else
                returnVal = 1;
        }
        else
        {
            if (brokenFraction == 1)
            {
                returnVal = 2.5f;
                Debug.Log("3 star");
            }
            else if (brokenFraction > 0.8f)
            {
                returnVal = 2f;

            }
            else if (brokenFraction > 0.6f)
            {
                returnVal = 1.5f;

            }
            else if (brokenFraction > 0.4f)
            {
                returnVal = 1f;

            }
            else
            {
                returnVal = 0.5f;
            }
        }
       
       // Never lowers a saved rating; goalFailed shows only when a new rating under 3 is returned,
       // not when the old rating is kept.
       if(currentStar > returnVal)
            return currentStar;
        else{

            if(returnVal < 3f)
                goalFailed.SetActive(true);

            return returnVal;
        }
          
    }


}
