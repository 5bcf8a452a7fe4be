/*
 * Keeps the music object alive across scene loads.
 */
using UnityEngine;

public class musicplayer : MonoBehaviour {

	void Awake () {
     DontDestroyOnLoad (this);
 }
}
