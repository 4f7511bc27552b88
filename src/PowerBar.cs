/*
 * Fills the three main power slots (fire, arcane, black) each time the object is enabled. For each
 * slot whose count in GameManager.savGlyphData is positive, SetUpPowerBar draws random children of
 * the matching powerBars entry until one maps to true in GameManager.savPowerUps. It then copies
 * that child's name and sprite onto powersMain. CheckIfGlyphAvailable fades a slot and disables
 * its collider once its count drops below 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerBar : MonoBehaviour
{
    public GameObject[] powerBars;
    //fire power involves ->split,meteor,powerorb,recall,detonate;
    //arcane power involves -> mirror,slowtime,vortex,blink,clone
    //black power involves= > lifedram,blackhole,teleport,batswarm,soulstone
    public GameObject[] powersMain;//three power GameObjects under mainPowerOrb
    public static PowerBar powerbarScript;

    //****assist variables*************
    List<string> firePowerNames;
    List<string> arcanePowerNames, blackPowerNames;

    void Start()
    {
        firePowerNames = new List<string> { "split","meteor","powerorb","recall","detonate"};
        arcanePowerNames = new List<string> { "mirror", "slowtime", "vortex", "blink", "clone" };
        blackPowerNames = new List<string> { "lifedrain", "blackhole", "teleport", "batswarm", "soulstone" };
        // Start runs after the first OnEnable, so this static is still unassigned during the first
        // setup.
        powerbarScript = GetComponent<PowerBar>();
    }
    void OnEnable()
    {
        SetUpPowerBar("fireGamesLeft", 0);// ****************for fire power*******************
                                          //****************for arcane power*******************
        SetUpPowerBar("arcaneGamesLeft", 1);
        //****************for black power*******************
        SetUpPowerBar("blackGamesLeft", 2);
    }
    void SetUpPowerBar(string glyphLeft,int index)
    {
        bool isUnlocked = false;
        List<Transform> powers = new List<Transform>();
        foreach (Transform t in powerBars[index].transform)
        {
            powers.Add(t);
        }
        int powerInd = 0;
        // The loop exits only when a drawn child maps to true. With a positive count, at least one
        // child of that bar must be marked true.
        while (!isUnlocked && GameManager.savGlyphData[glyphLeft] > 0)
        {
            powerInd = Random.Range(0, powers.Count);//***fire randoming****
            // Names missing from savPowerUps leave isUnlocked false, so that draw is retried.
            GameManager.savPowerUps.TryGetValue(powers[powerInd].name, out isUnlocked);
        }
        // With a count of 0 there is no draw, and the slot keeps the name and sprite it already
        // had.
        if (isUnlocked)
        {
            powersMain[index].name = powers[powerInd].name;
            powersMain[index].GetComponent<SpriteRenderer>().sprite = powers[powerInd].GetComponent<SpriteRenderer>().sprite;
        }
    }
    void InactivateOnGlyphOver()
    {
        CheckIfGlyphAvailable("fireGamesLeft", 0);
        CheckIfGlyphAvailable("arcaneGamesLeft", 1);
        CheckIfGlyphAvailable("blackGamesLeft", 2);
    }
    public void CheckIfGlyphAvailable(string glyphLeft, int spriteInd)
    {
        if (GameManager.savGlyphData[glyphLeft] < 1)
        {
            powersMain[spriteInd].GetComponent<CircleCollider2D>().enabled = false;
            // Color is a struct, so the changed copy has to be assigned back.
            Color c = powersMain[spriteInd].GetComponent<SpriteRenderer>().color;
            c.a = 0.3f;
            powersMain[spriteInd].GetComponent<SpriteRenderer>().color = c;
        }
    }
}
