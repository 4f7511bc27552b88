using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GlyphScript : MonoBehaviour
{
    public GameObject fireGlphImage;//provode reference to button which the player can click to equip fire glyph
    public GameObject arcaneGlphImage;//provode reference to button which the player can click to equip arcane glyph
    public GameObject blackGlphImage;//provode reference to button which the player can click to equip black glyph
    public Sprite lockImage;

    public GameObject confText;

    public GameObject[] firePrefabs;
    public GameObject[] arcanePrefabs;
    public GameObject[] blackPrefabs;

    public static GlyphScript glyphScriptStatic;

    public GameObject nextUnlockable;
    public GameObject nextUnlockFill;
    void Awake()
    {
        // Set in Awake so GameScore can call UnlockLevelRewards from any later Start or update.
        glyphScriptStatic = GetComponent<GlyphScript>();
    }

 
    void Start()
    {

        EnableDisableGlyph(fireGlphImage, "fireEnabled", "fireGamesLeft");
        EnableDisableGlyph(arcaneGlphImage, "arcaneEnabled", "arcaneGamesLeft");
        EnableDisableGlyph(blackGlphImage, "blackEnabled", "blackGamesLeft");

        UnlockablesProgress();
        
        
    }

    /// <summary>
    /// when glyph has been bought by player we allow player to use ityah've just bought
    /// three arguments are passed, a gameObject from the scene and the save data keys for enabled state and games left
    /// we fetch the image component of the gameobject
    /// use the image object to change the image component alpha 
    /// set click function to true
    /// </summary>
    /// <param name="glyphOb"></param>
    void EnableDisableGlyph(GameObject glyphOb, string enabled, string gamesLeft)
    {

        Image glyphImg = glyphOb.GetComponent<Image>();
        Color color = glyphImg.color;

        Button glyphBtn = glyphOb.GetComponent<Button>();

        // Expects the games-left Text as the first child of each glyph button.
        GameObject numOfGamesObj = glyphOb.transform.GetChild(0).gameObject;
        
        // Both enabled and games left must be positive to show the glyph as usable.
        if(GameManager.savGlyphData[gamesLeft] > 0 && GameManager.savGlyphData[enabled] > 0) //player has recieved
        {
            color.a = 1f;
            numOfGamesObj.GetComponent<Text>().text = GameManager.savGlyphData[gamesLeft].ToString();
            GlyphAnimation(true,glyphOb);
        }
        else if(GameManager.savGlyphData[enabled] < 1 )//player has not yet bought this glyph
        {
            glyphOb.GetComponent<Image>().sprite = lockImage;
            color.a = 1f;//setting alaph to 1 so image retains color, setting it to 0.5f will cause it to fade
            numOfGamesObj.SetActive(false);//hide game count text object
            // Only the Button component is disabled; the image stays visible with the lock sprite.
            glyphBtn.enabled = false;
        }
        else//player has used but has reached out
        {
            color.a = 0.5f;//signify player has used this glyph but cannot use it again until they get mor coins
            numOfGamesObj.GetComponent<Text>().text = "0";
            GlyphAnimation(false,glyphOb);

        }

        // Color is a struct copy, so the change applies only when assigned back here.
        glyphOb.GetComponent<Image>().color = color;//set the new color alphea to glyph image

    }

    void GlyphAnimation(bool state,GameObject glyphOb)
    {
        Animator glyphAnimator = glyphOb.GetComponent<Animator>();
        glyphAnimator.SetBool("yes",state);
    }

    /// <summary>
    /// whent player buys the flame
    /// we enable the bottle so player can use it again
    /// if playpref is 1
    ///     con: player already bought this item we tell player to go play the game
    /// nelse
    ///     initialize playpref to be 1;
    ///     enable glyph
    /// </summary>
    public void AddGlyphToInventory(string glyph)
    {
        // Coins are taken whenever the balance is at least 100, even if glyph matches none of
        // "fire", "black" or "arcane".
        if(GameManager.savPlayerStatistics["Coins"] >= 100)
        {
            if(glyph == "fire")
            {
                // Each purchase adds 5 games, stacking on any left over.
                GameManager.savGlyphData["fireGamesLeft"] = GameManager.savGlyphData["fireGamesLeft"] + 5;
                EnableDisableGlyph(fireGlphImage,"fireEnabled", "fireGamesLeft");
                confText.GetComponent<Text>().text = "Glyph Added. -100 Coins";
                StartCoroutine(ResetTextToEmpty(confText));
            }
                
            else if(glyph == "black")
            {
                GameManager.savGlyphData["blackGamesLeft"] = GameManager.savGlyphData["blackGamesLeft"] + 5;
                EnableDisableGlyph(blackGlphImage,"blackEnabled", "blackGamesLeft");
                confText.GetComponent<Text>().text = "Glyph Added. -100 Coins";
                StartCoroutine(ResetTextToEmpty(confText));
            }
                
            else if(glyph == "arcane")
            {
                GameManager.savGlyphData["arcaneGamesLeft"] = GameManager.savGlyphData["arcaneGamesLeft"] + 5;
                EnableDisableGlyph(arcaneGlphImage,"arcaneEnabled", "arcaneGamesLeft");
                confText.GetComponent<Text>().text = "Glyph Added. -100 Coins";
                StartCoroutine(ResetTextToEmpty(confText));
            }
            GameManager.savPlayerStatistics["Coins"] = GameManager.savPlayerStatistics["Coins"] - 100;

        }
        else{
            confText.GetComponent<Text>().text = "Not Enough Coins!";
            StartCoroutine(ResetTextToEmpty(confText));
        }
        // Saves even when nothing was bought.
        Savemanager.SavePlayer();
        DisplayStats.displayStatsScript.SetStats();
        InformPlayer.informPlayerScript.GlyphOverPrompt();
    }

    

        /// <summary>
        /// called in camera
        /// it finds out which powerup the user has unlocked 
        /// generate a powefup in gamescene
        /// the generate power up also gets prefab name and its corosponding glyph prefab name
        /// it will only spawn power up if the power up is enabled by player
        /// </summary>
    public GameObject[] UnlockedPowerUps()
    {
        //first we need to reset to 0, when we come bacck from laod game scene so anly avalable glyphs are loaded
        BrickScript.numOfGlyphsAvailable = 0;
            
        List<GameObject> listOfPowerUps = new List<GameObject>();

        //if player has greater than 0 glyphs left
        if(GameManager.savGlyphData["fireGamesLeft"] > 0)
        {
            BrickScript.numOfGlyphsAvailable += 1;
            for(int i = 0; i < firePrefabs.Length; i++)
            {
                // The indexer throws if a prefab name has no entry in savPowerUps.
                if(GameManager.savPowerUps[firePrefabs[i].name])
                    listOfPowerUps.Add(firePrefabs[i]);
            }
        }
        if(GameManager.savGlyphData["arcaneGamesLeft"] > 0)
        {
            BrickScript.numOfGlyphsAvailable += 1;
            for(int j = 0; j < arcanePrefabs.Length; j++)
            {
                if(GameManager.savPowerUps[arcanePrefabs[j].name])
                    listOfPowerUps.Add(arcanePrefabs[j]);
            }
        }
        if(GameManager.savGlyphData["blackGamesLeft"] > 0)
        {
            BrickScript.numOfGlyphsAvailable += 1;
            for(int k = 0; k < blackPrefabs.Length; k++)
            {
                if(GameManager.savPowerUps[blackPrefabs[k].name])
                    listOfPowerUps.Add(blackPrefabs[k]);
            }
        }
        
        return listOfPowerUps.ToArray();
    }

    

    IEnumerator ResetTextToEmpty(GameObject txtObj)
    {
        yield return new WaitForSeconds(2);
        txtObj.GetComponent<Text>().text = string.Empty;
    }


    public void UnlockLevelRewards()
    {
        // Exact equality, so a reward is granted only by the clear that makes Level equal that
        // number.
        if(GameManager.savPlayerStatistics["Level"] == 8)
        {
            GameManager.savOrbUnlock["orbofhope"] = 1;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 10)
        {
            GameManager.savGlyphData["fireEnabled"] = 1;
            // The unlock sets games to 15, replacing any bought count instead of adding to it.
            GameManager.savGlyphData["fireGamesLeft"] = 15;
            GameManager.savPowerUps["split"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 11)
        {
            GameManager.savPowerUps["split"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 20)
        {
            GameManager.savGlyphData["arcaneEnabled"] = 1;
            GameManager.savGlyphData["arcaneGamesLeft"] = 15;
            GameManager.savPowerUps["mirror"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 21)
        {
            GameManager.savPowerUps["mirror"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 50)
        {
            GameManager.savGlyphData["blackEnabled"] = 1;
            GameManager.savGlyphData["blackGamesLeft"] = 15;
            GameManager.savPowerUps["lifedrain"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 51)
        {
            GameManager.savPowerUps["lifedrain"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 100)
        {
            GameManager.savPowerUps["slowtime"] = true;
            InformPlayer.anyUnlocked = true;
        }
        else if(GameManager.savPlayerStatistics["Level"] == 200)
        {
            GameManager.savPowerUps["blackhole"] = true;
            InformPlayer.anyUnlocked = true;
        }
    }

    /// <summary>
    /// provide with progress bar and unlockable upgrade
    /// </summary>
    void UnlockablesProgress()
    {
        // Key is the unlock level; inner value is the level the bar counts from.
        Dictionary<int,Dictionary<string,int>> unlockables = new Dictionary<int, Dictionary<string, int>>(){
            {
                10,//level
                new Dictionary<string,int>
                {
                    {"Fire Glyph", 0}
                }
            },
            {
                11,//level
                new Dictionary<string,int>
                {
                    {"Split", 1}
                }
            },
            {
                20,//level
                new Dictionary<string,int>
                {
                    {"Arcane Glyph", 2}
                }
            },{
                21,//level
                new Dictionary<string,int>
                {
                    {"Mirror Image", 10}
                }
            }
            ,{
                50,//level
                new Dictionary<string,int>
                {
                    {"Black Magic Glyph", 11}
                }
            },{
                51,//level
                new Dictionary<string,int>
                {
                    {"Life Drain", 50}
                }
            },{
                100,//level
                new Dictionary<string,int>
                {
                    {"Slow Time", 51}
                }
            },{
                200,//level
                new Dictionary<string,int>
                {
                    {"Black Hole", 100}
                }
            }
        };

        // Relies on insertion order, which Dictionary keeps here since nothing is removed, so the
        // first key above Level is the next unlock.
        foreach(KeyValuePair<int,Dictionary<string,int>> itemUpgrade in unlockables)
        {
            foreach(KeyValuePair<string,int> kVal in itemUpgrade.Value ){

                if(itemUpgrade.Key > GameManager.savPlayerStatistics["Level"])
                {
                    nextUnlockable.GetComponent<Text>().text = "Unlocks: " + kVal.Key.ToString() + " @ Level "+ itemUpgrade.Key.ToString();

                    // Example: Level 15 toward 20 counting from 2 gives (15 - 2) / (20 - 2) = 0.72;
                    // the divisor is the range.
                    float endValue = (float)(GameManager.savPlayerStatistics["Level"] - kVal.Value)/(itemUpgrade.Key - kVal.Value);
                    StartCoroutine(FillUnlockBar(endValue));
                    // Shows only the nearest unlock; above 200 nothing is set and the bar keeps
                    // its scene value.
                    return;
                }

            }
        }
        
       
        
    }

    IEnumerator FillUnlockBar(float endValue)
    {
        // increase health UI from current to max health over time duration

        float timeToINcrease = 2.5f;
        float t = 0f;
        // t rises from 0 to 1 over about 2.5 s; the last frame can overshoot, and Lerp clamps t to
        // 1.
        while (t < 1)
        {
        // increment timer once per frame
        t += Time.deltaTime / timeToINcrease;
        // lerp changes smoothly over time
        nextUnlockFill.GetComponent<Image>().fillAmount = Mathf.Lerp(0, endValue, t);
        // yield here
        yield return null;
        }
    }
}
