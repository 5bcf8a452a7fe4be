using UnityEngine;

public class loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Goes straight to the scene at index 2.
		Application.LoadLevel(2);
	}	
}
