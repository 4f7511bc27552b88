/*
 * Reads the first touch every frame and steers the player's wand, the object carrying this script.
 * A single 2D raycast sorts each touch: power buttons open or arm powers, a released tap on the
 * wand launches the orb, and touches on empty space slide the wand through the MoveBatToPosition
 * coroutine, clamped below the lowest surviving brick once play has begun. Static fields share
 * game state such as the orb, hasGameBegan and powerOnOrb with other scripts. Start resets that
 * state, and the isBatMoving flag lets only one move coroutine run at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BatScript : MonoBehaviour {
    public GameObject[] hideOnStartGame;
    /// <summary>
    /// Set in Start to this object's first child; BatInteractor reparents it to the game room on
    /// launch.
    /// </summary>
    public static GameObject ball;
    private GameObject touchedObject;
    public static bool hasGameBegan;
    /// <summary>
    /// True while a MoveBatToPosition coroutine runs; every touch-driven move checks it first, so
    /// touches during a move are dropped.
    /// </summary>
    private static bool isBatMoving;
    public GameObject gameRoom;
    public static int totalNumOfBricksBroke;
    public static bool hasAllBricksBeenBroken;
    private GameObject ballPowers;
    public GameObject letterBag;
    public GameObject batOerlay;
    public static BatScript staticbatscript;
    public GameObject wandCrashPart;
    public GameObject wandHealthFill;
    public GameObject[] powerBars;
    public GameObject orbAura;
    /// <summary>
    /// Holds "split" or "mirror" once such a power is tapped;
    /// BrickScript.TransferPowerFRomOrbToBrick reads it and sets it back to "none".
    /// </summary>
    public static string powerOnOrb;
    /// <summary>
    /// While true, touches do nothing but start DelayTouch, which clears it after 0.5 s.
    /// </summary>
    private static bool powerTouched;
    public static GameObject currentwand;
    /// <summary>
    /// Keeps its last value when GameRoom.justBricks is empty, so the clamp can use an earlier
    /// brick.
    /// </summary>
    private Transform lastBrick;
    /// <summary>
    /// BatInteractor launches the orb only while this is true; Start only resets it.
    /// </summary>
    public static bool hasGoalDisappeared;

    // Use this for initialization
    void Awake() {
        // Awake runs before any Start, so other scripts' Start methods can already reach this
        // instance and currentwand.
        staticbatscript = GetComponent<BatScript>();
        currentwand = this.gameObject;
    }
    void Start() {
        UpdateWandHealthFillInGame();
        // The orb must be child 0 of the wand for this lookup to work.
        ball = transform.GetChild(0).gameObject;
        totalNumOfBricksBroke = 0;
        hasGameBegan = false;
        isBatMoving = false;
        powerTouched = false;
        hasAllBricksBeenBroken = false;
        // Also resets TriggerLetterBrick's word-solved flag, so a new round starts unsolved.
        TriggerLetterBrick.hasWordSolved = false;
        hasGoalDisappeared = false;
    }
    void Update() {
        OnBatToouch();
    }
    /// <summary>
    /// Every frame with a touch runs this. While powerTouched is set, each such frame starts
    /// another 0.5 s DelayTouch, and the first one to finish clears the flag.
    /// </summary>
    private void OnBatToouch() {
        if (Input.touchCount > 0 ) {
            if (powerTouched) {
                StartCoroutine(DelayTouch(0.5f));
                return;
            }
            Touch touch = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            // Only 2D colliders within 1000 units along the camera ray count as a hit.
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 1000f);

            Vector3 pos = Camera.main.ScreenToWorldPoint(touch.position);

            if (hit) {
                touchedObject = hit.collider.gameObject;
                // Fire and arcane open power bar 0 or 1 and return early, so the bars are not
                // hidden and the wand does not move on that frame.
                if (touchedObject.name == "fire") {
                    StartCoroutine(OnMainPwrBtnTch(touchedObject, 0));
                    return;
                } else if (touchedObject.name == "arcane") {
                    StartCoroutine(OnMainPwrBtnTch(touchedObject, 1));
                    return;
                } else if (touchedObject.name == "split") {
                    // Split and mirror arm the orb: they show its aura, consume a glyph and check
                    // the glyph count under the key and bar index passed. They then fall through
                    // to HidePowerBar.
                    powerTouched = true;
                    orbAura.SetActive(true);
                    powerOnOrb = "split";
                    GameManager.gameManagerScript.ConsumeGlyph();
                    PowerBar.powerbarScript.CheckIfGlyphAvailable("fireGamesLeft", 0);
					LogFireBase.logFirebaseScript.SetLog("Powerup_used_split");
                } else if (touchedObject.name == "mirror") {
                    powerTouched = true;
                    orbAura.SetActive(true);
                    powerOnOrb = "mirror";
                    GameManager.gameManagerScript.ConsumeGlyph();
                    PowerBar.powerbarScript.CheckIfGlyphAvailable("arcaneGamesLeft", 1);
					LogFireBase.logFirebaseScript.SetLog("Powerup_used_mirror");
				} else if (!isBatMoving && hasGameBegan) {
                    Transform batPosition = this.gameObject.transform;
                    Vector3 targetPosition = new Vector3(pos.x, batPosition.localPosition.y, 2.1f);
                    StartCoroutine(MoveBatToPosition(batPosition, targetPosition, 30f));
                }
                
                HidePowerBar();

				 // The orb launches only when the touch ends over a collider named "bat" or
				 // "lightrigger".
				 if (touch.phase == TouchPhase.Ended) {
					 if (touchedObject.name == "bat" || touchedObject.name == "lightrigger") {
						BatInteractor();
					 }
				}
			} else {
				// With the orb statistic at 2 before launch, a touch on empty space aims the orb
				// instead of moving the wand.
				if(GameManager.savPlayerStatistics["orb"] == 2 && !hasGameBegan) {
					AimOrb(pos);
					return;
				}

                Transform batPosition = this.gameObject.transform;
                // Before launch the wand slides sideways at speed 30; during play
                // MoveBatBasedOnBrickPos also allows vertical moves, at speed 60.
                if (!isBatMoving && !hasGameBegan) {
                    Vector3 targetPosition = new Vector3(pos.x, batPosition.localPosition.y, 2.1f);
                    StartCoroutine(MoveBatToPosition(batPosition, targetPosition, 30f));
                } else if (!isBatMoving && hasGameBegan) {
                    MoveBatBasedOnBrickPos(pos, batPosition);
                }

            }
            
        }
        // Runs every frame, whether or not there is a touch.
        GameScore.gameScoreScript.IsGameOver();
    }



    /// <summary>
    /// Finds the last non-null entry of GameRoom.justBricks and keeps the wand at least 1 unit
    /// below it. Because the branch is if/else-if, a touch that is capped from above is never
    /// raised to the floor of -2.8 in the same call. The result is then lowered by 0.5. Example:
    /// brick at y 1.0, touch at y 3 gives 0.0, then -0.5; touch at y -4 gives -2.8, then -3.3.
    /// </summary>
    private void MoveBatBasedOnBrickPos(Vector3 touchPos, Transform batPos) {
        int decrementLastBrick = 1;
        if (GameRoom.justBricks.Count  > 1 ) {
            lastBrick = GameRoom.justBricks[GameRoom.justBricks.Count - decrementLastBrick];
            // Skips destroyed bricks from the end, down to the first entry at most.
            while(lastBrick == null && decrementLastBrick < GameRoom.justBricks.Count) {
                decrementLastBrick++;
                lastBrick = GameRoom.justBricks[GameRoom.justBricks.Count - decrementLastBrick];
            }
        } else if(GameRoom.justBricks.Count == 1) {
            lastBrick = GameRoom.justBricks[0];
        }

        
        float touchPosWithinLimits = touchPos.y;
        // Unity's null check also treats destroyed bricks as null; with no brick found, the raw
        // touch y is used.
        if(lastBrick != null) {
            if(touchPosWithinLimits > lastBrick.position.y - 1.0f) {
                touchPosWithinLimits = lastBrick.position.y - 1.0f;
            } else if(touchPosWithinLimits < -2.8f) {
                touchPosWithinLimits = -2.8f;
            }
        }
        touchPosWithinLimits -= 0.5f;
        Vector3 targetPosition = new Vector3(touchPos.x, touchPosWithinLimits, 2.1f);
        StartCoroutine(MoveBatToPosition(batPos, targetPosition, 60f));
    }

    /// <summary>
    /// Children are switched off as well, so OnMainPwrBtnTch can reveal them one by one next time.
    /// </summary>
    private void HidePowerBar() {
        foreach(GameObject powerBar in powerBars) {
            foreach(Transform child in powerBar.transform) {
                child.gameObject.SetActive(false);
            }
            powerBar.SetActive(false);
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the layout root itself and inactive children; Skip(1) drops
    /// the root so only bricks are paired with the wand's collider.
    /// </summary>
    private void WandIgnoreAllBricks() {
        Transform[] walls = BrickScript.modelRbrickParent.GetComponentsInChildren<Transform>(true);
        List<Transform> justWalls = walls.Skip(1).ToList<Transform>();
        foreach (Transform wall in justWalls) {
            Collider2D wallCol = wall.GetComponent<Collider2D>();
            if (wallCol != null) {
                Physics2D.IgnoreCollision(GetComponent<Collider2D>(), wallCol);

            }
        }
    }

    IEnumerator DelayTouch(float delayTime) {
        yield return new WaitForSeconds(delayTime);
        powerTouched = false;
    }

    /// <summary>
    /// Reveals the chosen bar's children one per 0.05 s, so four children take 0.2 s. Only then are
    /// the other bars and their children hidden.
    /// </summary>
    IEnumerator OnMainPwrBtnTch(GameObject tchedObj, int pwrBarInd) {
        powerBars[pwrBarInd].SetActive(true);
        Transform pwrBarTrans = powerBars[pwrBarInd].transform;

        foreach (Transform trans in pwrBarTrans) {
            trans.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }
        for(int i = 0; i < powerBars.Length; i++) {
            if(i != pwrBarInd) {
                foreach (Transform child in powerBars[i].transform) {
                    child.gameObject.SetActive(false);
                }
                powerBars[i].SetActive(false);
            }
        }

    }






    /// <summary>
    /// Launches only once per round: hasGameBegan is set before BrickScript.MoveBricks, whose
    /// movement loops run only while that flag is true. Reparenting the orb stops it from following
    /// the wand.
    /// </summary>
    private void BatInteractor() {

        if (!hasGameBegan && hasGoalDisappeared ) {
            
            HideOnStartGame();
            ball.transform.SetParent(gameRoom.transform);
            GameManager.playAudioScript.playAudioInstance(29);
            GameManager.gameManagerScript.TossBall();
            hasGameBegan = true;
            BrickScript.brickScript.MoveBricks();
            // A goal target of "0" starts no timer.
            if (Goals.goalTarget != "0") {
                StartCoroutine(WordCanvas.wordCanvasScript.StartTimer());
            }

            // From here on, the aura is the orb's child 2 rather than the object assigned in the
            // Inspector.
            orbAura = ball.transform.GetChild(2).gameObject;
        }

    }

    /// <summary>
    /// Subtracting 90 degrees points the orb's local up axis at the touch. Example: a touch
    /// straight to the right gives atan2 0, so a rotation of -90 turns up toward +x.
    /// </summary>
    private void AimOrb(Vector3 tPos) {
        Vector2 vector = tPos - ball.transform.position;
        float angle = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg - 90f;
        Debug.Log(angle);
        ball.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }



    /// <summary>
    /// The move lasts distance/speed seconds, measured in x and y only. Example: 3 units at speed
    /// 30 take 0.1 s. A zero distance makes the step infinite, so the wand reaches the target after
    /// one frame.
    /// </summary>
    IEnumerator MoveBatToPosition(Transform transform, Vector3 position, float speed) {
        isBatMoving = true;
        var distance = Vector2.Distance(transform.localPosition, position);
        var currentPos = transform.localPosition;

        float t = 0f;
        while (t < 1f) {
            t += Time.deltaTime / (distance / speed);
            try {
                transform.localPosition = Vector3.Lerp(currentPos, position, t);
            }
            catch {
            } // to stop error after running for a while
            yield return null;
        }
        isBatMoving = false;
    }



    /// <summary>
    /// Sets "hit" true, and SetAnimBool clears it 0.1 s later, so the animator sees a short pulse.
    /// </summary>
    public void PlayBatOverlayAnim() {
        Animator anim = batOerlay.GetComponent<Animator>();
        anim.SetBool("hit", true);
        StartCoroutine(SetAnimBool(anim, false, "hit"));

    }

    IEnumerator SetAnimBool(Animator anim, bool state, string param) {
        yield return new WaitForSeconds(0.1f);
        anim.SetBool(param, state);
    }



    private void HideOnStartGame() {
        GameRoom.gameroomScript.taptap.SetActive(false);
        foreach (GameObject game in hideOnStartGame) {
            game.SetActive(false);
        }
    }

    /// <summary>
    /// The clone is made under the wand and then unparented, so it stays where the hit object was
    /// rather than following the wand.
    /// </summary>
    public IEnumerator ActivateInactivateWandPart(GameObject hitObj) {
        GameObject clone = Instantiate(wandCrashPart, this.gameObject.transform);
        clone.transform.SetParent(null);
        clone.transform.position = hitObj.transform.position;
        clone.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Damage is subtracted only while health is above zero, so one hit can take it below zero, for
    /// example 5 - 10 = -5. The fill bar is not redrawn here.
    /// </summary>
    public void UpdateWandHealth(int damageAmt) {
        if (GameManager.savPlayerStatistics["wandcurrenthealth"] > 0) {
            GameManager.savPlayerStatistics["wandcurrenthealth"] = GameManager.savPlayerStatistics["wandcurrenthealth"] - damageAmt;
            return;
        }
        
    }

    public void UpdateWandHealthFillInGame() {
        // The cast to float avoids integer division: 3 of 5 health gives 0.6, not 0.
        float wandHealthFillAmount = (float)GameManager.savPlayerStatistics["wandcurrenthealth"] / GameManager.savPlayerStatistics["wandhealth"];
        wandHealthFill.GetComponent<Image>().fillAmount = wandHealthFillAmount;
    }


}
