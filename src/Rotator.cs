using UnityEngine;
//Rotator seems pretty hand. If you ever have anything that you need to rotate in a game, please consider using this script onto it. Just assign the rotation values, and all will work fine.

public class Rotator : MonoBehaviour 
{
	
	public Vector3 RotationSpeed = new Vector3(0, 0, 0);
	public float rotDelay;
	private float rotCount;
	public bool useMaxRotation;
	public float maxRotation = 33;
	public bool movingForward = true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{

		// rotCount keeps growing, so the delay applies only once after start.
		rotCount += Time.deltaTime;
		if (rotCount < rotDelay) {
			return;
		}

		if (!useMaxRotation) {
				transform.Rotate (RotationSpeed.x * Time.deltaTime, RotationSpeed.y * Time.deltaTime, RotationSpeed.z * Time.deltaTime);
		} else {
			if (movingForward) {
				transform.Rotate (RotationSpeed.x * Time.deltaTime, RotationSpeed.y * Time.deltaTime, RotationSpeed.z * Time.deltaTime);
				// This reads the z part of the quaternion, not an angle in degrees; it is near the
				// angle in radians only for small rotations, so the limit is approximate.
				// The swing turns back at half of maxRotation each side; the default of 33 gives
				// about 16.5 each way.
				if (transform.rotation.z * Mathf.Rad2Deg > maxRotation / 2) {
					movingForward = false;
				}
			} else {
				transform.Rotate (RotationSpeed.x * Time.deltaTime * -1, RotationSpeed.y * Time.deltaTime * -1, RotationSpeed.z * Time.deltaTime * -1);
				if (transform.rotation.z * Mathf.Rad2Deg < -maxRotation / 2) {
					movingForward = true;
				}
			}
				

		}
	}
}
