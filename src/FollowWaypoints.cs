using UnityEngine;

public class FollowWaypoints : MonoBehaviour
{

		[HideInInspector]
		public bool
				enabled;
		public GameObject[] WayPoints;
		public Vector3[] wayPointPos;
		public float
				Speed = 10f;
		private int
				currentPoint = 0;

		void Start ()
		{
				// Positions are stored once at start, so moving a waypoint object later has no
				// effect.
				wayPointPos = new Vector3[WayPoints.Length];
				for (int i = 0; i < WayPoints.Length; ++i) {
						wayPointPos [i] = WayPoints [i].transform.position;
				}
		}

		void Update ()
		{
				if (WayPoints.Length > 0) {
						MoveToPoint (Speed * Time.deltaTime, wayPointPos [currentPoint]);
						
				}
		}

		void MoveToPoint (float speed, Vector3 target)
		{
				Vector3 current = transform.position;
				// Movement is kept in the x-y plane; z stays as it is, at the waypoints too.
				target.z = current.z;
				Vector3 step = target - current;
				step.z = 0.0F;
				float dist;

				dist = step.magnitude;

				// When the target is within this frame's step, the remaining distance carries on
				// toward the next point, so speed stays even across corners.
				if (dist < speed) {
						transform.position = target; // our target is closer than we want to 
						// go so go to our target
						NextPoint ();
						// go to the next way point with the left over distance, unless no distance was
						// covered and it stands where this one does, as that would repeat forever
						if (dist > 0 || wayPointPos [currentPoint].x != target.x || wayPointPos [currentPoint].y != target.y) {
								MoveToPoint (speed - dist, wayPointPos [currentPoint]);
						}
				} else {
						step.Normalize ();
						transform.position += step * speed;
				}
		}

		void NextPoint ()
		{
				if (++currentPoint >= WayPoints.Length) {
						currentPoint = 0;
				}
		}
}
