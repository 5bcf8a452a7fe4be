/*
 * Destroys its game object once no camera renders it anymore.
 */
using UnityEngine;

public class birdDestroy : MonoBehaviour {
	
	void OnBecameInvisible ()
		{
			Destroy (gameObject);
		}
	
}
