/*
 * Runs a level-editing board: each frame it reads one touch or mouse click, raycasts it into 2D
 * colliders, and either picks a brick type from the palette or paints the picked type's sprite
 * onto a board brick. CreatePosList reads the board back as numeric codes and logs them in rows of
 * 20, and LoadSavedLevel turns a stored code list back into sprites. The board is found through
 * the object tagged layoutonboard, which SelectLayout replaces with a 77- or 71-brick prefab. The
 * chosen brick type lives in a static field, so all instances share it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelDesigner : MonoBehaviour
{
    /// <summary>
    /// Last object hit by a touch or click, overwritten on every hit whatever its tag.
    /// </summary>
    GameObject brickTouched;
    /// <summary>
    /// Palette brick whose sprite gets painted; null until a palette brick is chosen, and board
    /// bricks ignore taps until then.
    /// </summary>
    static GameObject brickTypeTouched;

    /// <summary>
    /// Text label that shows the chosen brick type's name.
    /// </summary>
    public GameObject currentSelBrick;

    GameObject allTheBricksOnBoard;
    /// <summary>
    /// After LoadSavedLevel, every Transform under the layout, inactive ones included, with the
    /// layout root first.
    /// </summary>
    public Transform[] rBricks;

    /// <summary>
    /// Sprites placed by LoadSavedLevel, one per code; codes 6 and 7 take their sprites from
    /// BrickScript.brickScript instead.
    /// </summary>
    public Sprite emptySprite, regularSprite, letterSprite, glassSprite, steelSprite, splitSprite,
        leftupSprite, leftdownSprite, rightupSprite, rightdownSprite,
        invisibleleftdownSprite, invisibleSteelSprite,
        invisibleSteelDownSprite, invisibleSteelUpSprite, invisibleRegularSprite, invisibleRegularUpSprite,
        invisibleRegularDownSprite, invisibleGlassSprite;
    /// <summary>
    /// Index 0 is the 77-brick layout and index 1 the 71-brick layout, as SelectLayout picks them.
    /// </summary>
    public GameObject[] brickLayOutPrefabs;

    void Start()
    {

    }

    void Update()
    {
        OnTouch();
    }

    /// <summary>
    /// brickno must carry a Text whose text is the wanted brick count, such as 77.
    /// </summary>
    public void SwitchLayOuts(GameObject brickno)
    {
        int brickAmount = 0;
        int.TryParse(brickno.GetComponent<Text>().text, out brickAmount);
        allTheBricksOnBoard = GameObject.FindGameObjectWithTag("layoutonboard");
        SelectLayout(brickAmount);
    }

    GameObject SelectLayout(int mLength)
    {
        GameObject newLayout = null;
        // Only 77 and 71 are recognised counts; any other value, including 0 from a failed parse,
        // keeps the board as it is.
        if (mLength == 77)
        {
            newLayout = Instantiate(brickLayOutPrefabs[0]);
        }
        else if (mLength == 71)
        {
            newLayout = Instantiate(brickLayOutPrefabs[1]);
        }
        else
        {
            return allTheBricksOnBoard;
        }
        // Copies the old layout's local position before destroying it; Destroy takes effect at the
        // end of the frame, so the old object still exists until then.
        newLayout.transform.localPosition = allTheBricksOnBoard.transform.localPosition;
        Destroy(allTheBricksOnBoard);
        return newLayout;
    }

    /// <summary>
    /// Touch input wins over the mouse: while any finger is down the mouse branch is skipped. A
    /// touch acts only in its Ended phase, while a click acts on the frame the button goes down;
    /// both paths then treat tags the same way.
    /// </summary>
    void OnTouch()
    {
        if (Input.touchCount > 0)
        {
            //First finger touch
            Debug.Log("touched");
            Touch touch = Input.GetTouch(0);
            Ray ray = Camera.main.ScreenPointToRay(touch.position);
            // Finds the first 2D collider along the ray within 1000 units; with no hit nothing
            // changes.
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 1000.0f);
            if (hit)
            {
                brickTouched = hit.collider.gameObject;
                if (touch.phase == TouchPhase.Ended)
                {
                    Debug.Log(brickTouched.name);
                    // bricktypeDesign marks palette bricks; rbrick and lbrick mark board bricks,
                    // and both kinds of board brick are painted alike.
                    if (brickTouched.tag == "bricktypeDesign")
                    {
                        Debug.Log("design clicked");
                        brickTypeTouched = brickTouched;
                        currentSelBrick.GetComponent<Text>().text = "Current Brick Type: " + brickTypeTouched.name;
                    }else if (brickTouched.tag == "rbrick" && brickTypeTouched)
                    {
                        brickTouched.GetComponent<SpriteRenderer>().sprite = brickTypeTouched.GetComponent<SpriteRenderer>().sprite;
                    }else if (brickTouched.tag == "lbrick" && brickTypeTouched)
                    {
                        brickTouched.GetComponent<SpriteRenderer>().sprite = brickTypeTouched.GetComponent<SpriteRenderer>().sprite;
                    }

                }
            }

        }
        else if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, 1000.0f);
            if (hit)
            {
                brickTouched = hit.collider.gameObject;
                Debug.Log(brickTouched.name);
                if (brickTouched.tag == "bricktypeDesign")
                {
                    Debug.Log("design clicked");
                    brickTypeTouched = brickTouched;
                    currentSelBrick.GetComponent<Text>().text = "Current Brick Type: " + brickTypeTouched.name;
                }
                else if (brickTouched.tag == "rbrick" && brickTypeTouched)
                {
                    brickTouched.GetComponent<SpriteRenderer>().sprite = brickTypeTouched.GetComponent<SpriteRenderer>().sprite;
                }
                else if (brickTouched.tag == "lbrick" && brickTypeTouched)
                {
                    brickTouched.GetComponent<SpriteRenderer>().sprite = brickTypeTouched.GetComponent<SpriteRenderer>().sprite;
                }
            }
        }
    }

    /// <summary>
    /// Walks the direct children of the layout in order and turns each sprite name into its code,
    /// from 0 for empty up to 19 for invisibleglass. A sprite whose name matches none of them adds
    /// no entry, so the list can be shorter than the logged child count and every later code moves
    /// up one place.
    /// </summary>
    public void CreatePosList() {
        allTheBricksOnBoard = GameObject.FindGameObjectWithTag("layoutonboard");
        List<string> posList = new List<string>();
        int index = 0;
        foreach (Transform child in allTheBricksOnBoard.transform) {
            GameObject brick = child.gameObject;
            index++;
            Sprite mSprite = brick.GetComponent<SpriteRenderer>().sprite;
            if (mSprite.name == "empty")
            {
                posList.Add("0");
            }else if (mSprite.name == "regular")
            {
                posList.Add("1");
            }else if (mSprite.name == "letter")
            {
                posList.Add("2");
            }
            else if (mSprite.name == "glass")
            {
                posList.Add("3");
            } else if (mSprite.name == "steel")
            {
                posList.Add("4");
            } else if (mSprite.name == "split1")
            {
                posList.Add("5");
            } else if (mSprite.name == "arcaneDecoySprite")
            {
                posList.Add("6");
            } else if (mSprite.name == "blackDecoySprite")
            {
                posList.Add("7");
            } else if (mSprite.name == "leftup")
            {
                posList.Add("8");
            } else if (mSprite.name == "leftdown")
            {
                posList.Add("9");
            } else if (mSprite.name == "rightup")
            {
                posList.Add("10");
            } else if (mSprite.name == "rightdown")
            {
                posList.Add("11");
            } else if (mSprite.name == "invisibleleftdown")
            {
                posList.Add("12");
            } else if (mSprite.name == "invisiblesteel")
            {
                posList.Add("13");
            } else if (mSprite.name == "invisiblesteeldown")
            {
                posList.Add("14");
            }
            else if (mSprite.name == "invisiblesteelup")
            {
                posList.Add("15");
            }
            else if (mSprite.name == "invisibleregular")
            {
                posList.Add("16");
            }
            else if (mSprite.name == "invisibleregularup")
            {
                posList.Add("17");
            }
            else if (mSprite.name == "invisibleregulardown")
            {
                posList.Add("18");
            }
            else if (mSprite.name == "invisibleglass")
            {
                posList.Add("19");
            }
        }
        // Child count, logged so it can be checked against the number of codes.
        Debug.Log(index.ToString());
        PrintPosList(posList);
    }

    /// <summary>
    /// A blank or non-numeric entry parses to 0, and level 0 is passed on as is.
    /// </summary>
    public void OnLoadLevelClick(Text inputTxt)
    {
        int level = 0;
        int.TryParse(inputTxt.text, out level);
        LoadSavedLevel(level);
    }

    /// <summary>
    /// Writes each code in quotes followed by a comma and a space, breaking the line after every
    /// 20th entry: codes 1, 0 and 4 come out as "1", "0", "4", on one line, with a trailing comma.
    /// </summary>
    void PrintPosList(List<string> posList)
    {
        string printingString = string.Empty;
        int index = 0;
        foreach (string s in posList)
        {
            index++;
            printingString = printingString + "\"" + s + "\", ";
            if (index % 20 == 0)
            {
                printingString += "\n";
            }
        }
        Debug.Log(printingString);
    }

    void LoadSavedLevel(int level)
    {
        allTheBricksOnBoard = GameObject.FindGameObjectWithTag("layoutonboard");
        // One code string per brick, in board order.
        List<string> posList = RegularLevelBrickPositions.RegularPositionsList(level);
        int brickAmount = posList.Count;
        // The layout is picked by brick count, so a saved level whose count is neither 77 nor 71
        // keeps the board as it is.
        allTheBricksOnBoard = SelectLayout(brickAmount);


        // GetComponentsInChildren returns the root's own Transform first, which Skip(1) drops, and
        // its true argument includes inactive bricks so hidden ones can be reused.
        rBricks = allTheBricksOnBoard.GetComponentsInChildren<Transform>(true);
        var justBricks = rBricks.Skip(1).ToList();
        // The layout needs at least as many bricks as posList has entries, otherwise justBricks[i]
        // goes out of range.
        for (int i = 0; i < posList.Count; i++)
        {
            // Each recognised code reactivates the brick before setting its sprite, so bricks
            // hidden on the board come back; an unrecognised code leaves the brick as it was.
            GameObject brick = justBricks[i].gameObject;
            // Codes 0 to 19, as CreatePosList gives them.
            if (posList[i] == "0")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = emptySprite;
            }else if (posList[i] == "1")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = regularSprite;
            }else if (posList[i] == "2")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = letterSprite;
            }else if (posList[i] == "3")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = glassSprite;
            }else if (posList[i] == "4")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = steelSprite;
            }else if (posList[i] == "5")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = splitSprite;
            }else if (posList[i] == "6")
            {
                brick.SetActive(true);
                // Codes 6 and 7 read sprites from BrickScript.brickScript, so that instance must
                // be set before loading.
                brick.GetComponent<SpriteRenderer>().sprite = BrickScript.brickScript.arcaneBrick;
            } else if (posList[i] == "7")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = BrickScript.brickScript.blackBrick;
            } else if (posList[i] == "8")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = leftupSprite;
            } else if (posList[i] == "9")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = leftdownSprite;
            }else if (posList[i] == "10")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = rightupSprite;
            }else if (posList[i] == "11")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = rightdownSprite;
            }else if (posList[i] == "12")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleleftdownSprite;
            }else if (posList[i] == "13")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleSteelSprite;
            }else if (posList[i] == "14")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleSteelDownSprite;
            }else if (posList[i] == "15")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleSteelUpSprite;
            }else if (posList[i] == "16")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleRegularSprite;
            }else if (posList[i] == "17")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleRegularUpSprite;
            }else if (posList[i] == "18")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleRegularDownSprite;
            }else if (posList[i] == "19")
            {
                brick.SetActive(true);
                brick.GetComponent<SpriteRenderer>().sprite = invisibleGlassSprite;
            }
        }
    }
}
