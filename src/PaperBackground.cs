/*
 * Moves the main texture offset to a random point within 0.05 to 0.95 on each axis, fPS times a
 * second, giving a flicker.
 */
using UnityEngine;

public class PaperBackground : MonoBehaviour {

	private float animateLength;
	private float animateCount;
	public float fPS = 12;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		animateLength = 1.0f / fPS;
		animateCount += Time.deltaTime;
		if(animateCount > animateLength) {
			// Subtracting the frame length keeps the leftover time, so the rate holds over uneven
			// frames.
			animateCount -= animateLength;
			NewFrame();
		}
	}
	
	private void NewFrame() {
		renderer.material.SetTextureOffset("_MainTex",new Vector2(Random.Range(0.05f,0.95f),Random.Range(.05f,.95f)));
	}
}
