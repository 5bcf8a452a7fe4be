/*
 * A button that swaps texture on hover and loads scene index 2 when clicked.
 */
using UnityEngine;

public class selectlevel : MonoBehaviour {

	public Texture2D textura;
	
	public Texture2D texturaover;
	
	void OnMouseOver (){
		guiTexture.texture = texturaover;
		
	}
	
	void OnMouseExit (){
		guiTexture.texture = textura;
	}

	void OnMouseDown (){	
		Application.LoadLevel(2);
		
	}
}
