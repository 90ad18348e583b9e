/*
 * Steers a NavMeshAgent creature that wanders to random points on a timer and shows three-line
 * speech bubbles drawn from the shared TextManager pools. Start mirrors the object at random,
 * caches the player and TextManager, and speeds up mosh or Wally beasts. Each frame Update runs
 * speech only within 40 units of the player (or always in mosh), then picks a new destination when
 * the timer runs out. Scare sends a Wally beast to a fixed point, after which it stops picking
 * points and hides once its agent stops. Reset and GameOver both return it to its start, differing
 * only in active.
 */
using UnityEngine;

public class Beast : MonoBehaviour {

	public bool canTalk = true;
	public bool inMosh;
	public bool isWally;
	public float patrolSpeed;
 	public float huntSpeed;
	private Vector3 startPosition;
	/// <summary>
	/// Seconds between new destinations; Start lowers it to 4 for mosh or Wally beasts.
	/// </summary>
	private float huntingTimer = 14;
	private float huntingCount;
	private bool hunting;
	public bool active;

	//TextBubbles
	public float currentSpeechWait;
	/// <summary>
	/// The gap before speaking is drawn between 10 and 250 seconds, and a bubble stays for 13
	/// seconds of speechCount.
	/// </summary>
	private float minSpeechWait = 10;
	private float maxSpeechWait = 250;
	private float speechLength = 13;
	private float speechCount;
	private bool speaking;
	private TextManager texty;
	private Transform player;
	/// <summary>
	/// Records the random mirroring so CreateSpeech can flip bubbles back to readable.
	/// </summary>
	private bool reversed;
	private float distanceFromPlayer;
	private bool wallyScared;



	// Use this for initialization
	void Start () {
		Vector3 scale = transform.localScale;
		// The int overload excludes its maximum, so this is 0 or 1 and about half of the beasts
		// are mirrored on x.
		if(Random.Range(0,2)==0){
			scale.x *=-1;
			reversed = true;
		}
		transform.localScale = scale;
		player = GameObject.Find("Player").transform;
		texty = GameObject.Find("TextManager").GetComponent<TextManager>();
		startPosition = transform.position;
		// Mosh and Wally beasts repick every 4 seconds and move at five times the agent's set
		// speed.
		if (inMosh || isWally) {
			huntingTimer = 4;
			transform.GetComponent<NavMeshAgent>().speed *= 5;
		}


		if (active) {
			NewPoint ();
		}
		currentSpeechWait = Random.Range(minSpeechWait,maxSpeechWait);
		// A random starting count staggers the first speech, so beasts loaded together do not all
		// talk at once.
		speechCount = Random.Range(0,currentSpeechWait);
		if (speechCount > currentSpeechWait) {
			float left = speechCount - currentSpeechWait;
			CreateSpeech();
			speechCount = left;
		}



	}

	/// <summary>
	/// Clears hunting state and reactivates at the start position; wallyScared and speech state are
	/// left as they are.
	/// </summary>
	public void Reset () {
		hunting = false;
		huntingCount = 0;
		active = true;
		transform.position = startPosition;
	}

	void UpdateSpeech() {
		if (!canTalk) {
			return;
		}
		speechCount += Time.deltaTime;
		// In mosh the count runs at three times real time, so a 13-unit bubble lasts about 4.3
		// seconds.
		if (inMosh) {
			speechCount += Time.deltaTime * 2;
		}
		if (speaking) {
			if (speechCount > speechLength || inMosh && speechCount > speechLength) {
				speaking = false;
				speechCount = 0;
				currentSpeechWait = Random.Range(minSpeechWait,maxSpeechWait);
				// Finds the bubble by the name CreateSpeech gave it.
				Destroy(transform.Find("bubble").gameObject);
			}
		} else if (speechCount > currentSpeechWait) {
			CreateSpeech();
		}
	}

	/// <summary>
	/// The bubble is parented to this beast and raised by the shared currentRange, which grows 0.1
	/// per bubble, so successive bubbles sit at different heights.
	/// </summary>
	void CreateSpeech () {
		speaking = true;
		speechCount = 0;

		//New text bubble
		Transform bubble = (Transform)Instantiate(texty.speechBubble,Vector3.zero,Quaternion.identity);
		bubble.parent = transform;
		bubble.localScale = texty.speechBubble.localScale;
		bubble.localPosition = texty.speechBubbleOffset;
		bubble.localPosition += new Vector3(0,texty.currentRange,0);
		texty.currentRange += 0.1f;
		bubble.name = "bubble";
		//Dialog:
		if (!inMosh) {
			// Picks a random entry and removes it, so no line repeats until the pool empties and
			// is refilled; allDialogs must not be empty, or the modulo by a zero count throws.
			int r = Random.Range (0, 100000) % texty.curDialogs.Count;
			bubble.Find ("1").GetComponent<TextMesh> ().text = texty.curDialogs [r].lineA;
			bubble.Find ("2").GetComponent<TextMesh> ().text = texty.curDialogs [r].lineB;
			bubble.Find ("3").GetComponent<TextMesh> ().text = texty.curDialogs [r].lineC;
			texty.curDialogs.RemoveAt (r);
			if (texty.curDialogs.Count == 0) {
				texty.CopyDialog ();
			}
		} else {
			int r = Random.Range(0,100000)%texty.curMoshDialogs.Count;
			bubble.Find ("1").GetComponent<TextMesh> ().text = texty.curMoshDialogs [r].lineA;
			bubble.Find ("2").GetComponent<TextMesh> ().text = texty.curMoshDialogs [r].lineB;
			bubble.Find ("3").GetComponent<TextMesh> ().text = texty.curMoshDialogs [r].lineC;
			texty.curMoshDialogs.RemoveAt (r);
			if (texty.curMoshDialogs.Count == 0) {
				texty.CopyMoshDialog ();
			}
		}
		//Flip Around
		if (reversed) {
			Vector3 newScale = bubble.localScale;
			newScale.x *= -1;
			bubble.localScale = newScale;
		}
	}

	public void GameOver () {
		active = false;
		transform.position = startPosition;
	}

	// Update is called once per frame
	void Update () {
		distanceFromPlayer = (player.position - transform.position).magnitude;
		if (distanceFromPlayer < 40 || inMosh) {
			UpdateSpeech ();
		}

		if (!active) {
			return;
		}
		//Hunting
		huntingCount += Time.deltaTime;
		// In mosh a stopped agent, such as one that has arrived, also triggers a new point at
		// once.
		if (huntingCount > huntingTimer  ||
			(inMosh && transform.GetComponent<NavMeshAgent>().velocity.magnitude ==0)) {
			// Once scared, no new point is set, so the destination from Scare stays in force.
			if (!wallyScared) {
				huntingCount = 0;
				NewPoint();
			}
		}

		// A scared Wally hides once its agent stops, taken as arrival; with active false only
		// speech keeps updating.
		if (wallyScared && isWally) {
			if (transform.GetComponent<NavMeshAgent>().velocity.magnitude ==0) {
				active = false;
				transform.GetComponent<MeshRenderer>().enabled = false;

			}
		}

	}

	/// <summary>
	/// The point (-62, y, 74) is the one Player checks: the level can end once every Wally is
	/// within 10 units of it.
	/// </summary>
	public void Scare () {
		Debug.Log ("sc");
		wallyScared = true;
		transform.GetComponent<NavMeshAgent>().destination = new Vector3(-62,transform.position.y,74);
	}

	/// <summary>
	/// The int overload yields whole coordinates; y is kept from the current position, and mosh
	/// beasts use the smaller area.
	/// </summary>
	void NewPoint () {
		if (inMosh && !wallyScared) {
			float x = Random.Range(-28,25);
			float z = Random.Range(-44,-6);
			transform.GetComponent<NavMeshAgent>().destination = 
				new Vector3(x,transform.position.y,z);
		} else if (!wallyScared) {
			float x = Random.Range(54,-60);
			float z = Random.Range(-10,75);
			transform.GetComponent<NavMeshAgent>().destination = 
				new Vector3(x,transform.position.y,z);
		}
	}

	void OnCollisionEnter (Collision _c) {
	}
}
