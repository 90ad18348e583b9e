/*
 * Shows a list of textures as slides on this object's renderer, advancing on mouse or X key
 * release; past the last one it loads the Sea scene when opening is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Opening : MonoBehaviour {

	public List<Texture2D> textures;
	private int currentImage;

	public bool opening = true;

	void Start(){
		renderer.material.mainTexture = textures[currentImage];
	}

	void Update () {

		if (Input.GetMouseButtonUp(0) || (Input.GetKeyUp("x"))) {
			currentImage++;
			if (currentImage >= textures.Count) {
				if(opening){
					Application.LoadLevel("Sea");
				}
			} else {
				renderer.material.mainTexture = textures[currentImage];
			}
		}
	}
}
