/*
 * On click, if the static turnOn flag is set, plays the attached audio and destroys the object 0.1
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class click : MonoBehaviour {

	public static bool turnOn = true;
	void Start () {
		turnOn = true;
	}
	
	IEnumerator OnMouseDown() {
		if (turnOn) {
			audio.Play();
			yield return new WaitForSeconds(0.1f);
			Destroy(gameObject);
		}
	}
}
