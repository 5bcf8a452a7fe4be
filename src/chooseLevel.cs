/*
 * A level tile that grows while the pointer is over it and shrinks back after the pointer leaves.
 * It loads its assigned scene on click unless its texture is the lock texture.
 */
using UnityEngine;

public class chooseLevel : MonoBehaviour {
	
	public Texture @lock;
	private bool zoom;
	public int loadlevel;
	
	void  OnMouseOver (){
		zoom = true;
				// Growth stops once x-scale passes 0.95. Update shrinks the tile until x-scale
				// drops below 0.81.
				if (transform.localScale.x > 0.95f) return;
				if (renderer.material.mainTexture == @lock) return;
				Vector3 scale = transform.localScale;
				scale.x += 0.7f*Time.deltaTime;
				scale.y += 0.7f*Time.deltaTime;
				transform.localScale = scale;
		
		
	}
	
	void OnMouseExit(){
		zoom = false;
	}

	void  OnMouseDown (){	
		if (renderer.material.mainTexture != @lock) Application.LoadLevel(loadlevel);
	}
	

	void Update () {
	if (zoom == false) {
		if (renderer.material.mainTexture != @lock) {
				if (transform.localScale.x < 0.81f) return;
				Vector3 scale = transform.localScale;
				scale.x -= 0.8f*Time.deltaTime;
				scale.y -= 0.8f*Time.deltaTime;
				transform.localScale = scale;
		}
	}

	}
}
