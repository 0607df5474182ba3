/*
 * Swaps one farm stage for the next: hides the old object, if there is one, and shows the new one.
 */
using UnityEngine;

public class MetagameUpgrade {
	public GameObject oldObject;
	public GameObject newObject;

	public MetagameUpgrade(GameObject oldObject, GameObject newObject) {
		this.oldObject = oldObject;
		this.newObject = newObject;
	}

	public void Apply() {
		if (oldObject) {
			oldObject.SetActive(false);
		}
		newObject.SetActive(true);
	}
}
