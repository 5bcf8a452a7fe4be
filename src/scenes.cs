/*
 * Gives tiles 0 through the saved progress value their unlocked textures, so a progress of 3
 * unlocks four tiles.
 */
using UnityEngine;

public class scenes : MonoBehaviour {

	
	public Transform[] cube;
	public Texture[] textures;
	void Start () {
		for (var i = 0; i <= PlayerPrefs.GetInt("killredlevel"); i++) cube[i].root.renderer.material.mainTexture = textures[i];
	}
}
