/*
 * Each frame, hit-tests the pointer against the main camera's GUILayer and sends hover, press and
 * release messages to the GUIElement under it. The public fields carry state between frames: the
 * element last hit, whether it was hovered, and whether the left button went down on it. Because
 * of this shared state, a release can reach a different element than the press did.
 */
using UnityEngine;

// This script is used to test GUI interactions on all platforms.
// Functionality mimics the OnMouse* events structure.


public class GUITouchController : MonoBehaviour {

	/// <summary>
	/// When false, hover is not tracked, and hit-testing runs only on the frame the left button
	/// goes down.
	/// </summary>
	public bool detectOnMouseOver = false;
	public bool wasMouseDownInPrevFrame = false;

	public bool wasMouseOverInPrevFrame = false;
	public GUIElement prevFrameElement;

	// The code below is executed both in-editor and on the device
	public GUIElement FindGUIElement(Camera camera, Vector3 mousePosition) {
		// A point outside the camera's viewport returns null without a hit test.
		if (!camera.pixelRect.Contains(mousePosition)) {
			return null;
		}
		
		GUILayer guiLayer = (GUILayer)camera.GetComponent(typeof(GUILayer));
		if (guiLayer) {
			return guiLayer.HitTest(mousePosition);
		}

		return null;
	}

	void Update () {
		if(detectOnMouseOver) {
			GUIElement curFrameElement = FindGUIElement(Camera.main, Input.mousePosition);
			if(curFrameElement) {
				// OnMouseOver fires only on entering an element or switching to a different one,
				// not every frame. When switching, the old element gets OnMouseExit first.
				if(!wasMouseOverInPrevFrame || curFrameElement != prevFrameElement) {
					if(wasMouseOverInPrevFrame) prevFrameElement.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
					wasMouseOverInPrevFrame = true;
					curFrameElement.SendMessage("OnMouseOver", null, SendMessageOptions.DontRequireReceiver);
				}
				if(Input.GetMouseButtonDown(0)) {
					if(!wasMouseDownInPrevFrame) {
						wasMouseDownInPrevFrame = true;
						curFrameElement.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
					}
				} else {
					// OnMouseUp goes to the element under the pointer now, which may not be the
					// element that got OnMouseDown.
					if(wasMouseDownInPrevFrame && !Input.GetMouseButton(0)) {
						curFrameElement.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
						wasMouseDownInPrevFrame = false;
					}
				}
		
				prevFrameElement = curFrameElement;
			} else {
				if(wasMouseOverInPrevFrame) {
					prevFrameElement.SendMessage("OnMouseExit", null, SendMessageOptions.DontRequireReceiver);
					wasMouseOverInPrevFrame = false;	
				}
				if(wasMouseDownInPrevFrame && !Input.GetMouseButton(0)) {
					prevFrameElement.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
					wasMouseDownInPrevFrame = false;
				}
			}
		} else {
			if (Input.GetMouseButtonDown (0)) {
				GUIElement curFrameElement = FindGUIElement(Camera.main, Input.mousePosition);
				if (curFrameElement && !wasMouseDownInPrevFrame) {
					wasMouseDownInPrevFrame = true;
					curFrameElement.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
					prevFrameElement = curFrameElement;
				}
			} else {
				if (wasMouseDownInPrevFrame && !Input.GetMouseButton (0)) {
					prevFrameElement.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
					wasMouseDownInPrevFrame = false;
				}
			}
		}
	}
}
