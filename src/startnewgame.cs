/*
 * A yellow text button that resets saved level progress to zero and reloads the current scene.
 */
using UnityEngine;

public class startnewgame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		guiText.material.color = Color.yellow;
	}
	void OnMouseDown () {
		PlayerPrefs.SetInt("killredlevel", 0);
		Application.LoadLevel(Application.loadedLevel);
	}
}
