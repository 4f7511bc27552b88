/*
 * On every enable, switches off each object in objToHide and then switches on each object in
 * objToShow, so an object listed in both ends up active.
 */
using UnityEngine;

public class BlackPowers : MonoBehaviour {

    public GameObject[] objToHide;
    public GameObject[] objToShow;

    void OnEnable() {
        HideOnEnable();
        ShowOnEnable();
    }

	private void HideOnEnable() {
        foreach (GameObject obj in objToHide) {
            obj.SetActive(false);
        }
    }

    private void ShowOnEnable() {
        foreach (GameObject obj in objToShow) {
            obj.SetActive(true);
        }
    }
}
