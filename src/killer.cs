/*
 * Decides the level outcome from objects entering this trigger; each object entering decrements
 * reds, stopping at zero. When reds hits zero on a "bad" object and the failed banner is hidden,
 * it waits 1.2 seconds and checks again. It then shows the next-level banner, or on scene 17 shows
 * congratulations after a further wait. In both cases it disables clicks and saves progress. A
 * "good" object shows the failed banner instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class killer : MonoBehaviour {
	public int reds = 1;
	public GUITexture nextlevel;
	public GUITexture congratulations;
	public GUITexture failed;
	IEnumerator OnTriggerEnter (Collider @object) {
		if (reds > 0) reds--;
		
		if (@object.gameObject.tag == "bad" && reds == 0 && !failed.enabled) {
		yield return new WaitForSeconds(1.2f);
		if (@object.gameObject.tag == "bad" && reds == 0 && !failed.enabled) {		
		if (Application.loadedLevel!=17){
		nextlevel.enabled = true;
		click.turnOn = false;
		// Progress is saved as scene index minus 2 and only ever rises. For example, finishing
		// scene 5 with a stored 2 gives 4 <= 5, so 3 is stored.
		if (PlayerPrefs.GetInt("killredlevel")+2 <= Application.loadedLevel) PlayerPrefs.SetInt("killredlevel", Application.loadedLevel-2);
		} else {
			yield return new WaitForSeconds(1.2f); if (!failed.enabled) {click.turnOn = false; PlayerPrefs.SetInt("killredlevel", Application.loadedLevel-2); congratulations.enabled = true;}}}
		Destroy(@object.gameObject);}
		if (@object.gameObject.tag == "good") {
		failed.enabled = true;
		congratulations.enabled = false;
		nextlevel.enabled = false;
		click.turnOn = false;
		Destroy(@object.gameObject);	
		}
	}
}
