/*
 * A music toggle that finds the persistent object named musicplayer and stops or restarts its
 * AudioSource on click. It swaps between the normal, hover and off textures to show the current
 * state.
 */
using UnityEngine;

public class musicswitch : MonoBehaviour {
	
	public Texture2D texture;
	public Texture2D textureover;
	public Texture2D textureoff;

	private bool turnedoff;
	
	private GameObject musicplayer;
	
	void Start(){musicplayer = GameObject.Find("musicplayer");
		// If the music is already stopped when the scene opens, the button starts in the off
		// state.
		if (musicplayer && !((AudioSource)musicplayer.GetComponent(typeof(AudioSource))).isPlaying) {turnedoff = true; guiTexture.texture = textureoff;}}
	
	void  OnMouseOver (){
		if (!turnedoff) guiTexture.texture = textureover;
		
	}
	
	void  OnMouseExit (){
		if (!turnedoff) guiTexture.texture = texture;
	}

	void  OnMouseDown (){	
		if (guiTexture.texture != textureoff) {guiTexture.texture = textureoff; 
			  ((AudioSource)musicplayer.GetComponent(typeof(AudioSource))).Stop();
			  turnedoff = true; }
		else { ((AudioSource)musicplayer.GetComponent(typeof(AudioSource))).Play();
		       turnedoff = false;
			   guiTexture.texture = texture; }
		
	}
}
