/*
 * A button that swaps texture on hover and, on click, loads the scene with the next build index.
 */
using UnityEngine;

public class nextlevel : MonoBehaviour {

	public Texture2D textura;
	
	public Texture2D texturaover;
	
	void OnMouseOver (){
		guiTexture.texture = texturaover;
		
	}
	
	void OnMouseExit (){
		guiTexture.texture = textura;
	}

	void OnMouseDown (){	
		Application.LoadLevel(Application.loadedLevel+1);
		
	}
}
