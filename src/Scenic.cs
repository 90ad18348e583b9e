using UnityEngine;

public class Scenic : MonoBehaviour {

	public Texture[] textures;
	private Color materialColour;
	private int currentFrame;
	private float frameCount;
	private float frameLength; 
	public float fPS = 1.5f; 

	private void Start() {
		materialColour = renderer.material.GetColor("_Color");
		// Start picks a random frame and phase so objects sharing these textures do not change in
		// step, then shows the frame after it.
		currentFrame = Random.Range(0, textures.Length);
		frameCount = Random.Range(0, 1.0f/fPS);
		NewFrame();
	}
	
	private void Update() {
		UpdateAnimation();
	}
	
	private void UpdateAnimation() {
		// Frame length in seconds; at the default fPS of 1.5 each texture stays about 0.67
		// seconds.
		frameLength = 1.0f / fPS;
		frameCount += Time.deltaTime;
		if(frameCount > frameLength) {
			// Subtracting keeps the leftover time so the frame rate does not drift with uneven
			// frame times.
			frameCount -= frameLength;
			NewFrame();
		}
	}
	
	private void NewFrame() {
		int i = currentFrame + 1;
		if(i == textures.Length) {
			i = 0;
		}
		
		// With more than one texture, a different frame is always chosen; a single texture just
		// repeats.
		while(i == currentFrame && textures.Length > 1) {
			i = Random.Range(0, textures.Length);
		}
		
		currentFrame = i;
		renderer.material.SetTexture("_MainTex", textures[currentFrame]);
	}
}
