/*
 * Holds the game's save state in static dictionaries and runs a few shared gameplay actions. Awake
 * either loads a saved PlayerData or builds default dictionaries. It then sets static references
 * to the audio, ad and localization components, which other scripts reach through GameManager.
 * Other code reads and writes the static dictionaries directly, and ConsumeGlyph writes them back
 * through Savemanager. The two SetWavyEffect coroutines fade a camera material distortion over
 * about one second, and one of them runs a callback when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour {

    public static int puzzleLevel = -1;
    public GameObject ball;
    /// <summary>
    /// Set in Awake so other scripts, such as GameOver, can start coroutines on this instance.
    /// </summary>
    public static GameManager gameManagerScript;
    public GameObject titleText;

    public GameObject fireGlyhAmt;
    public GameObject arcaneGlyhAmt;
    public GameObject blackGlyhAmt;
    //static save variables
    public static PlayAudio playAudioScript;
    public static Dictionary<string, int> savUnlockables;
    public static Dictionary<string, string> savLocalizedPrice;
    public static Dictionary<int, List<string>> savBrickPositions;
    public static Dictionary<string, int> savPlayerStatistics;
    public static Dictionary<string, int> savPurchaseDict;
    public static Dictionary<string ,int> savGlyphData;
    public static Dictionary<string ,int > savInformPlayer;
    public static Dictionary<string ,int > savOrbUnlock;
    public static Dictionary<string, int> savWandUnlock;
    public static Dictionary<int, float> savLevelStars;
    public static Dictionary<int, int> savLevelScores;
    public static Dictionary<int, string> savLevelWords;
    public static Dictionary<string, bool> savPowerUps;
    public static Dictionary<string, List<string>> savFacebookData;
    public Material mainCamMaterial;
    //static save variables

    public static bool isPlay;
    /// <summary>
    /// Both timers start at DateTime.Now for a new save and are otherwise copied from PlayerData.
    /// </summary>
    public static System.DateTime savHeartTimer;
    public static System.DateTime savFbResetTimer;
    public static bool savIsHeartTimerRunning;
    public GameObject confirmOrb;
    GameObject _playAudio;


    /// <summary>
    /// LoadSaveGame runs first so every static dictionary exists before Start, or any other scene
    /// script's Start, reads it. The object tagged fx must exist and carry PlayAudio, or these
    /// lookups throw. EnableBgAudioComponents is called before PlayAudio.bgAudio is read for the ad
    /// and localization components.
    /// </summary>
    void Awake()
    {
        LoadSaveGame();
        gameManagerScript = GetComponent<GameManager>();
        _playAudio = GameObject.FindGameObjectWithTag("fx");
        playAudioScript = _playAudio.GetComponent<PlayAudio>();
        playAudioScript.EnableBgAudioComponents();
        AdsController.adScript = PlayAudio.bgAudio.GetComponent<AdsController>();
        LocalizationData.localizationDataScript = PlayAudio.bgAudio.GetComponent<LocalizationData>();

    }

    void OnEnable ()
    {
         // Unity calls Awake before OnEnable on the same object, so adScript has already been
         // assigned here.
         AdsController.adScript.RequestInterstitial();
    }
	// Use this for initialization
	void Start () {
       
        
        
        // Reaching Level 8 sets orbofhope to 1, while new saves start it at -1. The Level key must
        // exist or the indexer throws.
        if (savPlayerStatistics["Level"] >= 8) {
            savOrbUnlock["orbofhope"] = 1;
        }
        
        GPGSPlayGames.Instance.SilentSignIntoPlaygames();
        
        Debug.Log("puzzlelevel: "+ puzzleLevel);
    }

    /// <summary>
    /// Works once per flag: it shows confirmOrb only when isPlay is set and clears the flag, so a
    /// second call does nothing until isPlay is set again.
    /// </summary>
    public void StartAndPlay()
    {
        if (isPlay)
        {
            confirmOrb.SetActive(true);
            isPlay = false;
        }
    }
    /// <summary>
    /// TryGetValue leaves the value at 0 for a missing level, so an absent entry and a stored value
    /// of 0 or less both return false. A stored 1.5 returns true.
    /// </summary>
    public bool CurrentLevelStarsExist(int level)
    {
        float currentLevelStarsCheck = 0;
        savLevelStars.TryGetValue(level, out currentLevelStarsCheck);
        if (currentLevelStarsCheck <= 0f)
            return false;
        else
            return true;
    }
    /// <summary>
    /// Launches the ball along its own local up axis. Rotating Vector2.up by 90 degrees about z
    /// gives (-1, 0), which is then scaled by ballSpeed. The collider is re-enabled here because
    /// GameOver turns it off while the orb sits on the bat.
    /// </summary>
    public void TossBall()
    {
        Vector2 ballDir = BatScript.ball.transform.rotation * Vector2.up;
        BatScript.ball.GetComponent<CircleCollider2D>().enabled = true;
        BatScript.ball.GetComponent<Rigidbody2D>().velocity = ballDir * SceneVarsForPrefabs.ballSpeed;

        // For orb types 1 and 2 the fourth child is hidden on launch, and GameOver shows it again
        // when the orb respawns.
        if(GameManager.savPlayerStatistics["orb"] == 1 || GameManager.savPlayerStatistics["orb"] == 2)
        {
            BatScript.ball.transform.GetChild(3).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Spends one charge only when the glyph is enabled and has charges left. For example,
    /// fireEnabled 1 and fireGamesLeft 3 becomes 2, the label shows 2 and its Animator gets play
    /// set to true. At 0 charges nothing changes, so the count never goes negative.
    /// </summary>
    void DeductGlyphCharges(string enabled, string gamesLeft, GameObject amtText)
    {
        if (savGlyphData[enabled] > 0 && savGlyphData[gamesLeft] > 0)
        {
            Animator playAnimRef = amtText.GetComponent<Animator>();
            playAnimRef.SetBool("play", true);
            savGlyphData[gamesLeft] = savGlyphData[gamesLeft] - 1;
            amtText.GetComponent<Text>().text =  savGlyphData[gamesLeft].ToString() ;

        }
    }
    /// <summary>
    /// All three glyph counts are updated before one save, so each call uses at most one charge of
    /// each glyph and writes the save once.
    /// </summary>
    public void ConsumeGlyph()
    {
        DeductGlyphCharges("fireEnabled", "fireGamesLeft", fireGlyhAmt);
        DeductGlyphCharges("arcaneEnabled", "arcaneGamesLeft", arcaneGlyhAmt);
        DeductGlyphCharges("blackEnabled", "blackGamesLeft", blackGlyhAmt);

        Savemanager.SavePlayer();
    }


    // Loads save game if it exists or creates a new one if it doesnt
    public void LoadSaveGame()
    {
        // 1. Try to load savegame from local .dat file
        PlayerData localSaveData = Savemanager.LoadPLayer();

        // 2. If no file is availble, create a new savedata object from code
        if (localSaveData == null)
        {

            // These are the new game defaults. Keys that this class and GameOver index directly,
            // such as Level, orb and the glyph counters, are created here because a missing key
            // would throw.
            savUnlockables = new Dictionary<string, int>()
            {
               {"regularwand" ,1 },
               {"regularorb" ,1 },
               {"thunderorb" ,0 }
            };
            savOrbUnlock = new Dictionary<string, int>()
            {
                {"orbofmagic" ,0},
                {"orbofhope" ,-1},
                {"orbofprecision" ,-1},
                {"orbofshock" ,-1},
                {"orbofpower",-1}
            };

            savLevelWords = new Dictionary<int, string>();
            // Only level 1 gets an entry, which holds an empty brick list.
            savBrickPositions = new Dictionary<int, List<string>>()
            {
                {1, new List<string>()}
            };
            savPlayerStatistics = new Dictionary<string, int>()
            {
                { "Level", 1 },
                { "Coins", 100 },
                { "Hearts",3 },
                { "wandhealth", 100 },
                { "wandcurrenthealth",100 },
                { "mapcheststar", 0 },
                { "wand", 0 },
                { "purplestar", 0 },
                { "purplestarcount", 0 },
                { "orb", 0 }
            };
            savLevelStars = new Dictionary<int, float>();
            savLevelScores = new Dictionary<int, int>();

            savGlyphData = new Dictionary<string, int>()
            {
                { "fireGamesLeft",0 },
                { "arcaneGamesLeft",0 },
                { "blackGamesLeft",0 },
                { "fireEnabled",0 },
                { "arcaneEnabled",0 },
                { "blackEnabled",0 }
            };

            savInformPlayer = new Dictionary<string, int>()
            {
                {"fire",0 },
                {"arcane",0 },
                {"black",0 },
                {"split",0 },
                {"mirror",0 },
                {"lifedrain",0 }

            };

            savPowerUps = new Dictionary<string, bool>()
            {
                {"clone",false },
                {"lifedrain",false },
                {"mirror",false },
                {"split",false },
                {"slowtime",false },
                {"vortex",false },
                {"blink",false },
                {"blackhole",false },
                {"teleport",false },
                {"batswarm",false },
                {"soulstone",false },
                 {"meteor",false },
                 {"powerorb",false },
                 {"recall",false },
                 {"detonate",false }

            };

            savHeartTimer = System.DateTime.Now;
            savIsHeartTimerRunning = false;
            savPurchaseDict = new Dictionary<string, int>()
            {
            {"noAd",0},
            {"beginnersPack",0}
            };

            savFacebookData = new Dictionary<string, List<string>>()
            {
            {"login", new List<string>(){"0"}},
            {"ids", new List<string>()},
            {"coinlimit", new List<string>(){"0"}},
            };
            savFbResetTimer = System.DateTime.Now;
        }
        else
        {
            // PlayerData found. Lets load savegame and pass it around to our scripts
            PassSaveDataToStaticVars(localSaveData);
        }
    }

    /// <summary>
    /// The loaded dictionaries are assigned by reference, so later edits through the static fields
    /// also change saveData's collections. orbUnlock and facebookData are set in NewDataAdded,
    /// which handles null.
    /// </summary>
    void PassSaveDataToStaticVars(PlayerData saveData)
    {
        savUnlockables = saveData.unlockables;
        savBrickPositions = saveData.brickPositions;
        savPlayerStatistics = saveData.playerStatistics;
        savLevelStars = saveData.levelStars;
        savLevelScores = saveData.levelScores;
        savLevelWords = saveData.levelWords;
        savGlyphData = saveData.glyphData;
        savPowerUps = saveData.powerUps;
        savInformPlayer = saveData.informPlayer;
        savHeartTimer = saveData.heartTimer;
        savIsHeartTimerRunning = saveData.isHeartTimerRunning;
        savPurchaseDict = saveData.purchaseDict;
        savLocalizedPrice = saveData.localizedPrice;
        Debug.Log("local file loaded :" + savPlayerStatistics["Level"]);
        NewDataAdded(saveData);

    }

    /// <summary>
    /// A loaded save may have a null orbUnlock or facebookData. Each null one is replaced with the
    /// same defaults a new game uses, so later indexing such as orbofhope in Start still works.
    /// </summary>
    void NewDataAdded (PlayerData saveData)
    {
        if (saveData.orbUnlock == null)
        {
            savOrbUnlock = new Dictionary<string, int>()
            {
                {"orbofmagic" ,0},
                {"orbofhope" ,-1},
                {"orbofprecision" ,-1},
                {"orbofshock" ,-1},
                {"orbofpower",-1}
            };
        }
        else
        {
            savOrbUnlock = saveData.orbUnlock;
        }

        if(saveData.facebookData == null)
        {
            savFacebookData = new Dictionary<string, List<string>>()
            {
            {"login", new List<string>(){"0"}},
            {"ids", new List<string>()},
            {"coinlimit", new List<string>(){"0"}},
            };
        }
        else
        {
            savFacebookData = saveData.facebookData;
        }

        // Copied as stored with no null check, since DateTime is a value type.
        savFbResetTimer = saveData.fbResetTimer;

    }

    /// <summary>
    /// Fades the camera material's _Magnitude from 0.1 down to 0 over about one second of scaled
    /// time, then runs the callback. t grows by deltaTime each frame: after 30 frames at 60 fps, t
    /// is 0.5 and the value is 0.05. Lerp clamps, so the last frame sets exactly 0. If
    /// Time.timeScale is 0, deltaTime is 0 and the loop never ends.
    /// </summary>
    public IEnumerator SetWavyEffect(System.Action ExecuteAfterWavyEffect)
    {
        float startvalue = 0f;
        float endValue = 0.1f;
        float timeToINcrease = 1;
        float t =0f;

        playAudioScript.playAudioInstance(5);

        while(t < 1)
        {
            t += Time.deltaTime / timeToINcrease;
            mainCamMaterial.SetFloat("_Magnitude", Mathf.Lerp(endValue, startvalue, t));
            yield return null;
        }

        ExecuteAfterWavyEffect();
        
    }
    /// <summary>
    /// Same sound and fade as the overload above, but nothing runs after it.
    /// </summary>
    public IEnumerator SetWavyEffect()
    {
        float startvalue = 0f;
        float endValue = 0.1f;
        float timeToINcrease = 1;
        float t = 0f;

        playAudioScript.playAudioInstance(5);

        while (t < 1)
        {
            t += Time.deltaTime / timeToINcrease;
            mainCamMaterial.SetFloat("_Magnitude", Mathf.Lerp(endValue, startvalue, t));
            yield return null;
        }           
    }
																																		
}
