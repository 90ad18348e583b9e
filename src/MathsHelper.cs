using UnityEngine;

public class MathsHelper : MonoBehaviour
{
		//movement functions


		// Move current position towards the target. Retain Z as 0
		public static Vector2 MoveToXY (Vector3 current, Vector3 target)
		{
				// Z is set equal so only x and y differ; the result is the x-y offset to the
				// target with z 0.
				current.z = target.z; 
				return new Vector3 (target.x - current.x, target.y - current.y, 0);			
		}

		/// <summary>
		/// Exponential ease curves for a ratio from 0 to 1; the endpoints are returned exactly
		/// because the formulas only come close to them.
		/// </summary>
		public static float ExponentialIn (float ratio)
		{
				return ratio == 0f ? 0f : Mathf.Pow (2, 10 * (ratio - 1));
		}
	
		public static float ExponentialOut (float ratio)
		{
				return ratio == 1f ? 1f : 1 - Mathf.Pow (2, -10 * ratio);
		}
	
		public static float ExponentialInOut (float ratio)
		{
				if (ratio == 0f || ratio == 1f)
						return ratio;
		
				// Maps 0 to 1 onto -1 to 1, so the first half eases in and the second eases out,
				// meeting at 0.5.
				ratio = ratio * 2 - 1;
		
				if (ratio < 0)
						return 0.5f * Mathf.Pow (2, 10 * ratio);
		
				return 1 - 0.5f * Mathf.Pow (2, -10 * ratio);
		}
	
		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
}
