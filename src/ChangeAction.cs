using UnityEngine;

public class ChangeAction : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	 /// <summary>
	 /// Entering this trigger puts the player back on action 1 and restarts the use count that
	 /// toggles the default action.
	 /// </summary>
	 void OnTriggerEnter(Collider c){
		if (c.tag == "Player") {
			c.GetComponent<Player>().defaultAction = 1;
			c.GetComponent<Player>().uses = 0;
		}
	}

	 void OnTriggerExit(Collider c){
		if (c.tag == "Player") {
			
		}
	}
}
