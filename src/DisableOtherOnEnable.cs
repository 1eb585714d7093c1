/*
 * Deactivates the listed objects while this component is enabled and reactivates them when it is
 * disabled.
 */
using UnityEngine;

public class DisableOtherOnEnable : MonoBehaviour {
	public GameObject[] toDisable;

	void OnEnable() {
		foreach(GameObject g in toDisable) {
			g.SetActive(false);
		}
	}

	void OnDisable() {
		foreach(GameObject g in toDisable) {
			g.SetActive(true);
		}
	}
}
