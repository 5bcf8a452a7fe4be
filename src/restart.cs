/*
 * A button that swaps texture on hover and reloads the current scene when clicked.
 */
using UnityEngine;

public class restart : MonoBehaviour {

	public Texture2D textura;
	
	public Texture2D texturaover;
	
	void OnMouseOver (){
		guiTexture.texture = texturaover;
		
	}
	
	void OnMouseExit (){
		guiTexture.texture = textura;
	}

	void OnMouseDown (){	
		Application.LoadLevel(Application.loadedLevel);
		
	}
}
