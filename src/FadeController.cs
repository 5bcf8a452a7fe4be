/*
 * Fades the material's alpha in and then out, and loads scene index 1 once the fade-out ends.
 */
using UnityEngine;

public class FadeController : MonoBehaviour {
	private bool fadingIn = true;
	
	void  Update (){
		if (fadingIn) {
		Color colr = renderer.material.color;
		colr.a += 0.3f*Time.deltaTime;
		renderer.material.color = colr;}
		
		// Nothing sets the flag back to true, so the fade-in runs only once.
		if (renderer.material.color.a >= 0.95f) fadingIn = false;
		
		if (!fadingIn) {
		Color colr = renderer.material.color;
		colr.a -= 0.5f*Time.deltaTime;
		renderer.material.color = colr;}
		
		if (renderer.material.color.a <= 0.01f && !fadingIn) Application.LoadLevel(1);
	}
	
}
