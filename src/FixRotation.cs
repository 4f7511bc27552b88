/*
 * Keeps the object's world rotation fixed at its Awake value.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour {

	Quaternion rotation;

	void Awake() {
		rotation = transform.rotation;
	}

	void LateUpdate() {
		transform.rotation = rotation;
	}
}
