/*
 * Holds the full dialog and mosh-dialog lists, plus working copies from which Beast removes lines
 * as it speaks and refills through CopyDialog or CopyMoshDialog when empty. Awake fills both
 * copies before other scripts' Start runs. It also keeps the bubble prefab, its offset and the
 * shared height counter.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Dialog {
	public string lineA;
	public string lineB;
	public string lineC;
}

public class TextManager : MonoBehaviour {

	public Transform speechBubble;
	public List<Dialog> allDialogs;
	[HideInInspector]
	public List<Dialog> curDialogs;

	public List<Dialog> moshDialogs;
	[HideInInspector]
	public List<Dialog> curMoshDialogs;

	public float currentRange = 0;


	[HideInInspector]
	public Vector3 speechBubbleOffset = new Vector3(-0.004889882f,214.2883f,-1.1088f);

	void Awake () {
		CopyDialog();
		CopyMoshDialog();
	}

	public void CopyDialog () {
		curDialogs = new List<Dialog>();
		for (int i = 0; i < allDialogs.Count; i++) {
			curDialogs.Add(allDialogs[i]);
		} 
	}

	public void CopyMoshDialog () {
		curMoshDialogs = new List<Dialog>();
		for (int i = 0; i < moshDialogs.Count; i++) {
			curMoshDialogs.Add(moshDialogs[i]);
		} 
	}

	void Update () {
		// Wraps the stacking height back to 0, so bubble offsets stay bounded.
		if (currentRange > 4000) {
			currentRange = 0;
		}
	}

}
