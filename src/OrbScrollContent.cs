/*
 * Drives a horizontal orb picker in a scroll view. Start gathers the content panel's children as
 * orbs, measures their spacing and centres the saved orb. When a drag ends, OnEndDrag picks the
 * orb nearest the viewport centre, and SnapOrb slides the content onto it over 0.2 seconds. Only
 * after that does DecorateSnappedOrb enlarge the orb and show its name.
 * GameManager.savPlayerStatistics["orb"] changes only for an orb whose child 1 is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OrbScrollContent : MonoBehaviour , IEndDragHandler
{
    /// <summary>
    /// Start appends the content panel's children here, so orb i is the i-th child and also indexes
    /// orbNames, which has three entries.
    /// </summary>
    public List<Transform> orbs;
    public GameObject contentPanel,centerOfViewPort,viewPort,orbName,orbOkBtn,selectedOrb;
    RectTransform viewPortRect;
    RectTransform contentRect;
    Vector2 centrePos;
    /// <summary>
    /// Taken from orbs 0 and 1 and used for every orb, so orbs must be evenly spaced on x; orbs at
    /// x 0 and 300 give 300. With fewer than two children, orbs[1] throws.
    /// </summary>
    float distanceBetwOrbs = 0;
    List<string> orbNames = new List<string>()
    {
     "<color=#00ff00ff>orb of magic:</color> the plain old vanilla orb",
     "<color=#00ff00ff>orb of hope:</color> hopefully you can aim the orb well",
      "<color=#00ff00ff>orb of precision:</color> precisely aim the orb at the time of first release"

    };
    private void OnEnable()
    {
        GameManager.playAudioScript.playAudioInstance(31);
    }
    void Start()
    {
        foreach (Transform child in contentPanel.transform)
        {
            orbs.Add(child);
        }
        distanceBetwOrbs = orbs[1].localPosition.x - orbs[0].localPosition.x;
        contentRect = contentPanel.GetComponent<RectTransform>();
        viewPortRect = viewPort.GetComponent<RectTransform>();
        // In the viewport's own space, as the orb positions that OnEndDrag compares with it.
        centrePos = viewPortRect.transform.InverseTransformPoint(centerOfViewPort.transform.position);
        Debug.Log("Total Orbs: " + orbs.Count);
        SetUpOrbPanel();
   }
    /// <summary>
    /// Shifts the content left by the saved index times the spacing: spacing 300 and saved orb 2
    /// give x -600. That orb gets scale 18 and child 0; the rest get scale 12 with child 0 hidden.
    /// </summary>
    void SetUpOrbPanel()
    {
        //************setup initial***********
        contentRect.transform.localPosition = new Vector2(GameManager.savPlayerStatistics["orb"] * -distanceBetwOrbs,0);
        for (int i = 0; i < orbs.Count; i++)
        {
            if (i != GameManager.savPlayerStatistics["orb"])
            {
                orbs[i].localScale = new Vector2(12, 12);
                orbs[i].GetChild(0).gameObject.SetActive(false);
                // savOrbUnlock values are read as orb indices. Any orb whose index appears has
                // child 1 hidden, which DecorateSnappedOrb treats as selectable.
                foreach (int k in GameManager.savOrbUnlock.Values)
                {
                    if(i == k)
                       orbs[i].GetChild(1).gameObject.SetActive(false);
                }
               
            }
            else
            {
                orbs[i].localScale = new Vector2(18, 18); //******bigger
                orbs[i].GetChild(0).gameObject.SetActive(true);
                selectedOrb.GetComponent<SpriteRenderer>().sprite = orbs[i].GetComponent<SpriteRenderer>().sprite;
                selectedOrb.GetComponent<SpriteRenderer>().color = orbs[i].GetComponent<SpriteRenderer>().color;
                orbName.GetComponent<Text>().text = orbNames[i];
                foreach (int k in GameManager.savOrbUnlock.Values)
                {
                    if (i == k)
                        orbs[i].GetChild(1).gameObject.SetActive(false);
                }
            }

        }
    }
    /// <summary>
    /// Compares each orb's viewport-space x with centrePos, truncated to int. The strict &lt; keeps
    /// the lower index on ties. Example: spacing 300 and orbs at -310, -10 and 290 from the centre
    /// pick orb 1, with mDistance 300.
    /// </summary>
    public void OnEndDrag(PointerEventData data)
    {
        int nearestDistance = 20000;
        float mDistance = 0;
        int snappedOrbInd = 0;
        Vector2 snapOrbPos = Vector2.zero;
        for (int i = 0; i < orbs.Count; i++)
        {
            Vector2 localPos = viewPortRect.transform.InverseTransformPoint(orbs[i].position);
            int distanceToCentre = (int)Mathf.Abs(centrePos.x - localPos.x);
            if (distanceToCentre < nearestDistance)
            {
                nearestDistance = distanceToCentre;
                snapOrbPos = localPos;
                mDistance = i * distanceBetwOrbs;
                snappedOrbInd = i;
                Debug.Log(i);
                Debug.Log(nearestDistance);
            }
        }
     
        StartCoroutine(SnapOrb(contentRect, snapOrbPos, mDistance, snappedOrbInd));
        Debug.Log("Stopped Dragging");
    }
    /// <summary>
    /// Highlights orb ind. If its child 1 is inactive, the orb becomes the saved orb, is copied to
    /// selectedOrb and enables the OK button. Otherwise the saved orb stays as it was, and the
    /// button is disabled with grey text.
    /// </summary>
    void DecorateSnappedOrb(int ind)
    {
        for (int i = 0; i < orbs.Count; i++)
        {
            if (i != ind)
            {
                orbs[i].localScale = new Vector2(12, 12);
                orbs[i].GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                orbs[i].localScale = new Vector2(18, 18); //******bigger
                orbs[i].GetChild(0).gameObject.SetActive(true);
                orbName.GetComponent<Text>().text = orbNames[i];
                if(orbs[i].GetChild(1).gameObject.activeSelf == false)
                {
                    GameManager.savPlayerStatistics["orb"] = ind;
                    selectedOrb.GetComponent<SpriteRenderer>().sprite = orbs[i].GetComponent<SpriteRenderer>().sprite;
                    selectedOrb.GetComponent<SpriteRenderer>().color = orbs[i].GetComponent<SpriteRenderer>().color;
                    orbOkBtn.GetComponent<Button>().interactable = true;
                    orbOkBtn.GetComponentInChildren<Text>().color = new Color(0.0039f, 1f, 0.0157f, 1f);
                }
                else
                {
                    orbOkBtn.GetComponent<Button>().interactable = false;
                    orbOkBtn.GetComponentInChildren<Text>().color = Color.grey;
                }

            }
        }
    }
    IEnumerator SnapOrb(RectTransform contentPos,Vector2 tarpos,float mDistance,int snappedOrbInd)
    {
        Debug.Log(tarpos);
        float t = 0;
        Vector2 currentPos = contentPos.localPosition;
        Vector2 newPos = contentPos.localPosition;
        // Only x moves. The target is -mDistance, the content offset that centres the orb, or
        // +mDistance when the content is right of zero; y keeps its current value.
        if (currentPos.x <= 0)
        {
            tarpos.x = -mDistance;
        }
        else if(currentPos.x > 0)
        {
            tarpos.x = mDistance;
        }

        while (t < 1f)
        {
            // t grows by deltaTime/0.2, about 12 frames at 60 fps. Lerp clamps t, so the last step
            // lands exactly on the target before the decoration runs.
            t += (Time.deltaTime / 0.2f);
            newPos.x = Mathf.Lerp(currentPos.x, tarpos.x , t);
            contentPos.localPosition = newPos;
            yield return null;
        }

        DecorateSnappedOrb(snappedOrbInd);
    }
}
