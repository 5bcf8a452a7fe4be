/*
 * For each touch that begins this frame, casts a ray from this object's camera through the touch
 * point and sends OnMouseDown to the first object hit.
 */
using UnityEngine;

public class TouchRaycaster : MonoBehaviour {

	void Update()
	{
	    RaycastHit hit;
	    foreach (Touch touch in Input.touches) {
	          if (touch.phase == TouchPhase.Began) {        
	             Ray ray = camera.ScreenPointToRay(touch.position);
	             if(Physics.Raycast(ray, out hit))
	             {
	                // Here we get the gameobject which has been hit
	                hit.transform.gameObject.SendMessage("OnMouseDown");
	             }
	          }
	    }
	}
}
