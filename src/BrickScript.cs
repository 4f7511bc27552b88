/*
 * Builds the brick board for the current puzzle level and animates its moving bricks. SetupBricks
 * reads the level's position codes, sets goals, picks a layout prefab by code count and has
 * LoadSavedBoardPos swap each placeholder child for a brick prefab, putting scrambled letters on
 * letter bricks. AssignCorrectLevel runs IsReplay, which sets the isReplay flag that SetupBricks
 * reads. The static modelRbrickParent is shared with BatScript, which calls MoveBricks on launch
 * so brick pairs from the goal data move back and forth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class BrickScript : MonoBehaviour {
    /// <summary>
    /// Child 2 of gameRoom, the layout instance; its children are the placeholders, indexed in
    /// level-code order.
    /// </summary>
    public static GameObject modelRbrickParent;
    public GameObject gameRoom;
    public GameObject[] brickLayoutPrefabs;
    private Transform[] rBricks;
    public GameObject nomoreLevels;
    public Sprite letterBrick;
    public Sprite regularBrick;
    public Sprite steelBrick;
    public Sprite glassBrick;
    public Sprite arcaneBrick;
    public Sprite fireBrick;
    public Sprite blackBrick;
    public Sprite leftUpBrick;
    public Sprite leftDownBrick;
    public Sprite rightUpBrick;
    public Sprite rightDownBrick;
    public Sprite invisibleLeftDownBrick;
    public GameObject attackingBatPrefab;
    public GameObject letterPart;
    public static int arcaneBrickNum;
    public static int fireBrickNum;
    public static int blackBrickNum;

    public static BrickScript brickScript;
    public Sprite[] letterSprites;
    private static List<Transform> allTheBricksOnBard;
    private Dictionary<GameObject, Vector3> brickMoveDict;
    /// <summary>
    /// Reset in LoadSavedBoardPos; counts every code except "0", "4" and "13".
    /// </summary>
    public static int totalNoOfBreakableBricks;
    public static bool isReplay;

    public GameObject[] nonPowerUpPrefabs;
    public GameObject[] arcanePowerUpPrefabs;
    public GameObject[] blackPowerUpPrefabs;
    public GameObject[] firePowerUpPrefabs;
    public GameObject[] sliceBirckDecoyPrefabs;
    public GameObject[] invisibleBrickPrefabs;
    public static int numOfGlyphsAvailable;
    /// <summary>
    /// Set by CheckForMorePuzzles; a null position list leaves it unchanged.
    /// </summary>
    private int posListLength;
    /// <summary>
    /// Spawn budget taken from Goals.myEnemies; each enemy spawned lowers it by one.
    /// </summary>
    private int enemiesLeftToSpawn;
    /// <summary>
    /// Set once per board in LoadSavedBoardPos and indexed by letter brick order.
    /// </summary>
    private string scrambledWord;

    public GameObject goalObj;
    public GameObject goalText;
    public GameObject goalDifText;

    public GameObject puzzleLvltxt;

    // Use this for initialization
    void Start() {
        isReplay = false;
        brickScript = GetComponent<BrickScript>();
        brickMoveDict = new Dictionary<GameObject, Vector3>();
    }

    /// <summary>
    /// Both powers use the fire prefab array, at index 0 or 1. Index 1 also gets
    /// InstantiateBrickprefab's enemy roll. powerOnOrb is reset whatever its value was.
    /// </summary>
    public void TransferPowerFRomOrbToBrick(Transform brick) {
        if (BatScript.powerOnOrb == "split") {
            InstantiateBrickprefab(firePowerUpPrefabs, brick, 0);
        } else if(BatScript.powerOnOrb == "mirror") {
            InstantiateBrickprefab(firePowerUpPrefabs, brick, 1);
        }
        BatScript.powerOnOrb = "none";
    }

    private bool SetUpBrickLayoutPrefab() {
        GameObject brickPrefab = null;
        // The layout is picked by the level's position count; only 77 and 71 cells have layouts.
        // Any other count shows the no-more-levels panel and builds no board.
        if (posListLength == 77) {
            brickPrefab = Instantiate(brickLayoutPrefabs[0], gameRoom.transform);    
        } else if (posListLength == 71) {
            brickPrefab = Instantiate(brickLayoutPrefabs[1], gameRoom.transform);
        } else {
            nomoreLevels.SetActive(true); // all the puzzles are cleared
            return false;
        }
        // The new layout is moved to sibling index 2 and read back from there, so
        // modelRbrickParent is always this instance.
        brickPrefab.transform.SetSiblingIndex(2);
        modelRbrickParent = gameRoom.transform.GetChild(2).gameObject;
        return true;
    }

    private void CheckForMorePuzzles() {
        // Returns null when the level has no codes; this shows the end panel.
        List<string> regPosList = RegularLevelBrickPositions.RegularPositionsList(GameManager.puzzleLevel);
        if(regPosList == null) {
            nomoreLevels.SetActive(true); // all the puzzles are cleared
            return;
        }
        posListLength = regPosList.Count;
    }

    /// <summary>
    /// A level with no saved word is new, so puzzleLevel is reset to the saved Level statistic; a
    /// replay keeps the level already chosen.
    /// </summary>
    public void AssignCorrectLevel() {
        if (!IsReplay()) { // normal mode
            GameManager.puzzleLevel = GameManager.savPlayerStatistics["Level"];
        }
    }


    /// <summary>
    /// An empty or null goal shows no goal panel and plays no warning sound.
    /// </summary>
    private void ShowGoal() {
        if(!string.IsNullOrEmpty(Goals.myGoal) ){
            GameManager.playAudioScript.playAudioInstance(22); //Warning 

            goalObj.SetActive(true);
            SetGoalDifficultyText();
            SetGoalText();
        }
    }

    private void SetPuzzleLevelTxt() {
        puzzleLvltxt.GetComponent<Text>().text = "puzzle lvl. " + GameManager.puzzleLevel.ToString();
    }

    /// <summary>
    /// A goal other than these three leaves the text as it was.
    /// </summary>
    private void SetGoalText() {
        if (Goals.myGoal == "clear") {
            goalText.GetComponent<Text>().text = "Clear tablets & catch letters";
        } else if (Goals.myGoal == "time") {
            goalText.GetComponent<Text>().text = "Clear everything in <color=>" + Goals.goalTarget + "</color> seconds";
        } else if (Goals.myGoal == "letter") {
            goalText.GetComponent<Text>().text = "Collect all the letters in <color=>" + Goals.goalTarget + "</color> seconds";
        }
    }

    /// <summary>
    /// An unknown difficulty keeps new Color(), which is all zeros and so transparent; both texts
    /// get the same color.
    /// </summary>
    private void SetGoalDifficultyText() {
        goalDifText.GetComponent<Text>().text = "Difficulty: " + Goals.myGoalDifficulty;
        Color difColor = new Color();
        if (Goals.myGoalDifficulty == "very easy") {
            difColor = new Color(0f, 0.81f, 1f, 1f);
        }else if (Goals.myGoalDifficulty == "easy") {
            difColor = Color.green;
        } else if (Goals.myGoalDifficulty == "medium") {
            difColor = Color.yellow;
        } else if (Goals.myGoalDifficulty == "hard") {
            difColor = Color.red;
        } else if (Goals.myGoalDifficulty == "very hard") {
            difColor = new Color(0.81f, 0f, 1f, 1f);
        }
        goalDifText.GetComponent<Text>().color = difColor;
        goalText.GetComponent<Text>().color = difColor;
    }

    /// <summary>
    /// The order matters: codes are checked first, goals are set before enemiesLeftToSpawn is read,
    /// and the layout must exist before the board is filled. A new level stores its word in
    /// savLevelWords before LoadSavedBoardPos reads it back, which also lets IsReplay find the word
    /// later. Replay differs only in logging.
    /// </summary>
    public void SetupBricks() {
        CheckForMorePuzzles();
        if (posListLength < 1) {
            nomoreLevels.SetActive(true); // all the puzzles are cleared
            return;
        }
        Goals.goalsScript.SetGoals();
        enemiesLeftToSpawn = Goals.myEnemies;
        if (!SetUpBrickLayoutPrefab()) return;
        if (!isReplay) {
            GameManager.savLevelWords[GameManager.puzzleLevel] = WordSetter.wordToSolve;
            LoadSavedBoardPos();
            SetPuzzleLevelTxt();
        } else {
			LogFireBase.logFirebaseScript.SetLog("Replay_Level_" + GameManager.puzzleLevel.ToString());
            LoadSavedBoardPos();
            SetPuzzleLevelTxt();
        }
        ShowGoal();
	}

    /// <summary>
    /// TryGetValue leaves val null when the level is missing, so missing and empty words both count
    /// as a new level.
    /// </summary>
    private bool IsReplay() {
        string val = string.Empty;
        GameManager.savLevelWords.TryGetValue(GameManager.puzzleLevel, out val);
        if (string.IsNullOrEmpty(val)) { // new level 
            isReplay = false;
            return false;
        }
        isReplay = true;
        return true;
    }

    /// <summary>
    /// Example: codes 1, 0, 2 and 4 add 2.
    /// </summary>
    private void SetBreakbleBrickCount(string brickNum) {
        List<string> unbreakableBrickNums = new List<string>() { "0", "4" ,"13" };
        if (!unbreakableBrickNums.Contains(brickNum)) {
            totalNoOfBreakableBricks++;
        }
    }

    /// <summary>
    /// Placeholder i takes code i, so the layout needs at least as many children as there are
    /// codes. The number of "2" codes must not exceed the word's length. Codes with no branch, such
    /// as "14", leave their placeholder untouched.
    /// </summary>
    private void LoadSavedBoardPos() {
        totalNoOfBreakableBricks = 0;
        int letterInd = 0;
        WordSetter.wordToSolve = GameManager.savLevelWords[GameManager.puzzleLevel];
        // Scrambled once per board, so each letter of the word stands on exactly one brick.
        scrambledWord = Challenge.challengeScript.rearrangeWord(WordSetter.wordToSolve);
        rBricks = modelRbrickParent.GetComponentsInChildren<Transform>(true);
        // The component list starts with the layout root itself, which Skip(1) removes.
        List<Transform> justBricks = rBricks.Skip(1).ToList<Transform>();

        List<string> rgPositions = RegularLevelBrickPositions.RegularPositionsList(GameManager.puzzleLevel);
        for (int i = 0; i < rgPositions.Count; i++) {
            GameObject brickObj = justBricks[i].gameObject;
            SetBreakbleBrickCount(rgPositions[i]);
            if (rgPositions[i] == "0") { // blanks
                brickObj.SetActive(false);
            } else if(rgPositions[i] == "1") { // normal x5
                brickObj.SetActive(true);
                InstantiateBrickprefab(nonPowerUpPrefabs, justBricks[i], 1);
            } else if (rgPositions[i] == "2") { // letter x6
                brickObj.SetActive(true);
                InstantiateLetterBrickprefab(nonPowerUpPrefabs, justBricks[i], 3, letterInd);// the one with falling letter child
                letterInd++;
            } else if (rgPositions[i] == "3") { // steel x3
                brickObj.SetActive(true);
                InstantiateBrickprefab(nonPowerUpPrefabs, justBricks[i], 2);
            } else if (rgPositions[i] == "4") { // invisible normal(blank)
                brickObj.SetActive(true);
                InstantiateBrickprefab(nonPowerUpPrefabs, justBricks[i], 0);// invisibler block
            } else if (rgPositions[i] == "5") { // fire powers x1
                brickObj.SetActive(true);
                InstantiateBrickprefab(firePowerUpPrefabs, justBricks[i], 0);
            } else if (rgPositions[i] == "6") { // arcane powers x1
                brickObj.SetActive(true);
                ReplaceExistingPowerUpPrefabs("arcaneDecoySprite", justBricks[i], arcanePowerUpPrefabs, "arcaneGamesLeft"); 
            } else if (rgPositions[i] == "7") { // black powers x1
                brickObj.SetActive(true);
                ReplaceExistingPowerUpPrefabs("blackDecoySprite", justBricks[i], blackPowerUpPrefabs,"blackGamesLeft");
            } else if (rgPositions[i] == "8") { // slice normal x2
                brickObj.SetActive(true);
                InstantiateBrickprefab(sliceBirckDecoyPrefabs, justBricks[i], 0);
            } else if (rgPositions[i] == "9") {
                brickObj.SetActive(true);
                InstantiateBrickprefab(sliceBirckDecoyPrefabs, justBricks[i], 1);
            } else if (rgPositions[i] == "10") {
                brickObj.SetActive(true);
                InstantiateBrickprefab(sliceBirckDecoyPrefabs, justBricks[i], 2);
            } else if (rgPositions[i] == "11") {
                brickObj.SetActive(true);
                InstantiateBrickprefab(sliceBirckDecoyPrefabs, justBricks[i], 3);
            } else if (rgPositions[i] == "12") { // invisible shadow left down
                brickObj.SetActive(true);
                InstantiateInvisibleBrickprefab(invisibleBrickPrefabs, justBricks[i], 0, "invisibleleftdown");
            } else if (rgPositions[i] == "13") { // invisible steel
                brickObj.SetActive(true);
                InstantiateInvisibleBrickprefab(invisibleBrickPrefabs, justBricks[i], 0, "invisiblesteel");
            } else if (rgPositions[i] == "16") { // invisible regular
                brickObj.SetActive(true);
                InstantiateInvisibleBrickprefab(invisibleBrickPrefabs, justBricks[i], 0, "invisibleregular");
            }
        }
    }

    /// <summary>
    /// The glyph check uses the same key for every prefab, so either all unlocked powers qualify or
    /// none do. A random candidate gets the glass sprite; with no candidates, a normal brick is
    /// placed with the regular sprite.
    /// </summary>
    private void ReplaceExistingPowerUpPrefabs(string spriteName, Transform brickToChange, GameObject[] prefabsArr, string glyphLeft) {
        List<GameObject> powerList = new List<GameObject>();
        for(int i = 0; i < prefabsArr.Length; i++) {
            if (GameManager.savPowerUps[prefabsArr[i].name] && GameManager.savGlyphData[glyphLeft] > 0) {
                powerList.Add(prefabsArr[i]);
            }
        }
        if(powerList.Count > 0) {
            int randomPrefabInd = Random.Range(0, powerList.Count);
            // randomPrefabInd indexes the filtered list, so candidates 1 and 2 also get
            // InstantiateBrickprefab's enemy roll.
            InstantiateBrickprefab(powerList.ToArray(), brickToChange, randomPrefabInd).GetComponent<SpriteRenderer>().sprite = glassBrick;
        } else {
            InstantiateBrickprefab(nonPowerUpPrefabs, brickToChange, 1).GetComponent<SpriteRenderer>().sprite = regularBrick;
        }
        
    }

    /// <summary>
    /// Places the prefab like InstantiateBrickprefab but names it bName and makes no enemy roll.
    /// </summary>
    private void InstantiateInvisibleBrickprefab(GameObject[] prefabs, Transform brickToChange, int prefabInd, string bName) {
        GameObject brickObj = Instantiate(prefabs[prefabInd]);
        brickObj.transform.SetParent(modelRbrickParent.transform);
        brickObj.transform.SetSiblingIndex(brickToChange.GetSiblingIndex());
        brickObj.transform.position = brickToChange.position;
        brickObj.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        brickObj.name = bName;
        Destroy(brickToChange.gameObject);
    }

    /// <summary>
    /// Inserting at the placeholder's sibling index moves the placeholder one slot later. Destroy
    /// takes effect at frame end, and then the new brick sits at the placeholder's old index, which
    /// is what MoveBricks' GetChild lookups rely on.
    /// </summary>
    private GameObject InstantiateBrickprefab(GameObject[]prefabs, Transform brickToChange, int prefabInd) {
        GameObject brickObj = Instantiate(prefabs[prefabInd]);
        brickObj.transform.SetParent(modelRbrickParent.transform);
        brickObj.transform.SetSiblingIndex(brickToChange.GetSiblingIndex());
        brickObj.transform.position = brickToChange.position;
        brickObj.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        Destroy(brickToChange.gameObject);

        // 'attacking bat'
        if(prefabInd == 1 || prefabInd == 2) {
            InstatiateEnemies(brickObj);
        }
        return brickObj;
    }

    private void InstatiateEnemies(GameObject powerObject) {
        
        // The upper bound of the integer Random.Range is exclusive, so this gives 0 to 3 and a
        // 1-in-4 chance per brick while budget remains.
        int randomNum = Random.Range(0, 4);
        if (randomNum == 1 && enemiesLeftToSpawn > 0) {
            GameObject enemy = Instantiate(attackingBatPrefab,powerObject.transform);
            enemy.transform.position = powerObject.transform.position;
            enemiesLeftToSpawn -= 1;
        }
    }

    private void InstantiateLetterBrickprefab(GameObject[] prefabs, Transform brickToChange, int prefabInd, int letIndex) {
        GameObject brickObj = Instantiate(prefabs[prefabInd]);
        brickObj.transform.SetParent(modelRbrickParent.transform);
        brickObj.transform.SetSiblingIndex(brickToChange.GetSiblingIndex());
        brickObj.transform.position = brickToChange.position;
        brickObj.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        Destroy(brickToChange.gameObject);

        MakeLetterAsLetterSpriteChild(brickObj, letIndex);
    }

    /// <summary>
    /// The sprite whose name matches the scrambled letter is used, and the last match wins; with no
    /// match the renderer stays empty. The parent is renamed "letter", and the local z of -0.01
    /// puts the letter in front of the brick.
    /// </summary>
    private void MakeLetterAsLetterSpriteChild(GameObject parent, int letterIndex) {
        GameObject letObj = new GameObject("Letter Object");
        GameObject lPart = Instantiate(letterPart);
        letObj.AddComponent<SpriteRenderer>();
        foreach (Sprite let in letterSprites) {
            if (let.name == scrambledWord[letterIndex].ToString()) {
                letObj.GetComponent<SpriteRenderer>().sprite = let;
            }
        }
        letObj.transform.SetParent(parent.transform);
        lPart.transform.SetParent(parent.transform);
        letObj.transform.parent.name = "letter";
        letObj.transform.position = parent.transform.position;
        lPart.transform.position = parent.transform.position;
        letObj.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        letObj.transform.localPosition = new Vector3(letObj.transform.localPosition.x, letObj.transform.localPosition.y, -0.01f);
    }

    /// <summary>
    /// Goal keys that parse as integers are start child indices, and their values are end indices;
    /// a value that fails to parse becomes 0. Example: "12":"15" makes child 12 move between its
    /// own position and child 15's.
    /// </summary>
    public void MoveBricks() {

        List<int> startCells = new List<int>();
        List<int> endCells = new List<int>();

        int cellIndex = 0;
        foreach(string goalKey in Goals.goalsScript.goalsDict[GameManager.puzzleLevel].Keys) {

            if(int.TryParse(goalKey, out cellIndex)) {
                Debug.Log(cellIndex);

                startCells.Add(cellIndex);
                int.TryParse(Goals.goalsScript.goalsDict[GameManager.puzzleLevel][goalKey],out cellIndex);
                endCells.Add(cellIndex);
            }
        }

        for(int i = 0; i < startCells.Count; i++) {
            StartCoroutine(StartMovingBricks(modelRbrickParent.transform.GetChild(startCells[i]), modelRbrickParent.transform.GetChild(endCells[i])));
        }



    }


    /// <summary>
    /// Both positions are captured once, so later movement of the end brick does not change the
    /// path. Each leg takes 1 s, and the loop conditions are checked again only after each 2 s
    /// round trip.
    /// </summary>
    private IEnumerator StartMovingBricks(Transform beginTrans, Transform endTrans) {
        Vector2 beginPos = beginTrans.localPosition; 
        Vector2 endPos = endTrans.localPosition; 

        float timeToINcrease = 1f;
        while (beginTrans.gameObject && BatScript.hasGameBegan) {

            float t = 0f;
            while (t < 1f) {
                t += Time.deltaTime / timeToINcrease;
                beginTrans.localPosition = Vector2.Lerp(beginPos, endPos, t);
                yield return null;
            }
            t = 0f;
            while (t < 1f) {
                t += Time.deltaTime / timeToINcrease;
                beginTrans.localPosition =  Vector2.Lerp(endPos, beginPos, t);
                yield return null;
            }
        }
    }
   
}
