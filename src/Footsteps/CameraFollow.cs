/*
 * Eases this object toward a target's position every physics step, and switches itself off at
 * start when no target is set.
 */
using UnityEngine;

namespace Footsteps
{
	public class CameraFollow: MonoBehaviour
	{
		[SerializeField] private Transform target;
		[SerializeField] private float followLerpFactor = 5;

		private Transform thisTransform;

		private void Start ()
		{
            if (!target)
                enabled = false;

			thisTransform = transform;
		}

		private void FixedUpdate ()
		{
			// With 0.02 s steps and a factor of 5, each step closes 10% of the remaining gap.
			thisTransform.position = Vector3.Lerp (thisTransform.position, target.position, Time.deltaTime * followLerpFactor);
		}
	}
}
