/*
 * Each frame, applies the inspector colour to the GUIText material with alpha forced to 255.
 */
using UnityEngine;

public class guitextcolor : MonoBehaviour {

	public Color color;
	 void Update () {
     guiText.material.color = color;
     Color colr = guiText.material.color;
     colr.a = 255;
     guiText.material.color = colr;
	 }
}
