/*
 * Moves the player from buttons or analog axes, shows an icon for the current action, and plays
 * its sound on X. Update ends the level after a timer, or once every Wally is near the scare
 * point. Action is recomputed every frame: it starts from defaultAction and becomes 2 near any
 * Wally, where X calls SecondStage and scares that Wally. Every eighth X press swaps defaultAction
 * between 0 and 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	public enum PlayerState : int{
		walking = 0,
		running = 1
	};
	
	//Public Barbecue Bubbies
	[HideInInspector] 
	public PlayerState state = PlayerState.walking;
	public float walkSpeed = 3.0f;
	public float runSpeed =  7.5f;
	[HideInInspector] 
	public float conduitHeight;
	public float conduitRaiseSpeed = 0.12f;
	public float conduitFallSpeed = 0.85f;
	public float minMask = 70;
	public float maxMask = 360;
	public List<Texture2D> actionImages;
	public float maxDistanceToRumble=12;
	public float minDistanceToRumble=3;
	public float rumbleForce = 0.7f;
	[HideInInspector]
	public bool debugPlayer = false;
	private bool gameStarted = false;
	private Vector2 direction = new Vector2(-1, 0);
	private Vector3 maskStart;
	private float distanceToWall;
	private SoundManager sound;
	private Vector3 playerStart = new Vector3(-27.3f,2.06f,30.73f);
	public int defaultAction = 0;

	/// <summary>
	/// 240 seconds of play before the Closing scene loads.
	/// </summary>
	private float gameTimer = 240;
	private float gameCount =0;

	private bool reachedSecondStage = false;

	public int action; // 0 1 2

	public List<Transform> wally;

	private int lastAction;
	public int uses = 0;

	/// <summary>
	/// Runs once; it sets the default action to 1 and raises runSpeed by half, 7.5 to 11.25 with
	/// the default.
	/// </summary>
	public void SecondStage () {
		if (reachedSecondStage) {
			return;
		}
		reachedSecondStage = true;
		defaultAction = 1;
		runSpeed *= 1.5f;
	}

	// Use this for initialization
	void Start () {
		sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		direction = new Vector2(-1,0);
		Reset();
		
	}

	public void Reset () {
		gameStarted = true;
	}
	public void Die () {
		gameStarted = false;
		transform.position = playerStart;
	}
	
	void UpdateFromNet () {
	}
	
	
	// Update is called once per frame
	void Update () {

		gameCount += Time.deltaTime;
		if (gameCount > gameTimer) {
			Application.LoadLevel("Closing");
		}

		// Any Wally farther than 10 units from the point clears this; with an empty wally list it
		// stays true and Closing loads at once.
		bool canLeave = true;

		action = defaultAction;

		// Being within 5 units of a Wally sets action 2 for this frame only.
		for(int i=0;i<wally.Count;i++){
			Vector3 distance = transform.position-wally[i].position;
			if(distance.magnitude<5){
				action =2;
				if(Input.GetKeyDown(KeyCode.X)){
					SecondStage();
					wally[i].GetComponent<Beast>().Scare();
				}
			}
			if((wally[i].position - new Vector3(-62,wally[i].position.y,74)).magnitude>10){
				canLeave = false;
			}
		}


		if (canLeave) {
			Application.LoadLevel("Closing");
		}

		UpdateHorizontalSpeed();
		UpdateAction ();

	}

	 void UpdateAction () {
		// The texture changes only when the action differs from last frame's; actionImages is
		// indexed by action 0, 1 or 2.
		if (action != lastAction) {
			if (action == 0) {
				transform.Find ("Action").renderer.material.mainTexture = actionImages [0];
			} else if (action == 1) {
				transform.Find ("Action").renderer.material.mainTexture = actionImages [1];
			} else {
				transform.Find ("Action").renderer.material.mainTexture = actionImages [2];
			}
		}
		lastAction = action;


		// The same X press that scares a Wally in Update also counts here and plays that frame's
		// action sound.
		if (Input.GetKeyDown(KeyCode.X)) {
			uses++;
			if (action == 0) {
				sound.PlaySoundEffect(0);
			} else if (action == 1) {
				sound.PlaySoundEffect(1);
			} else {
				sound.PlaySoundEffect(2);
			}
			// On the 8th press uses resets to 0 and defaultAction swaps between 0 and 1.
			if (uses >= 8) {
				uses = 0;
				if (defaultAction == 1) {
					defaultAction = 0;
				} else {
					defaultAction = 1;
				}
			}
		}
	}
	
	void UpdateHorizontalSpeed () {
		Vector3 _direction = Vector3.zero;
		float speed = .0f;
		// Buttons map Left to +x, Right to -x, Up to -z and Down to +z; any button press overrides
		// the analog stick.
		if (Input.GetButton("Left")){
			_direction += new Vector3(1, 0, 0);
		}
		if (Input.GetButton("Right")){
			_direction -= new Vector3(1, 0, 0);  
		}
		if (Input.GetButton("Up")){
			_direction -= new Vector3(0, 0, 1);  
		}
		if (Input.GetButton("Down")){
			_direction += new Vector3(0, 0, 1);  
		}

		if (_direction == Vector3.zero) {
			// The stick maps y1 to x and -x1 to z; readings under 0.3 in magnitude count as no
			// input.
			_direction = new Vector3(Input.GetAxis("y1"), 0, -Input.GetAxis("x1"));
			if (_direction.magnitude < 0.3) {
				_direction = Vector3.zero;
			}
		}

		// The state is set to running every frame, so the running branch is the one taken.
		state = PlayerState.running;
		if (state == PlayerState.running) {
			speed = runSpeed * Time.smoothDeltaTime;
		} else if (state == PlayerState.walking) {
			speed = walkSpeed * Time.smoothDeltaTime;
		}

		// Normalizing keeps diagonal moves at the same speed as straight ones.
		transform.position += _direction.normalized * speed;
		if (_direction != Vector3.zero) {
			// Keeps the last facing as a 2D vector, left unchanged while there is no input.
			direction = new Vector2(-_direction.z, _direction.x);
		}
	}
}
