/*
 * Makes this object chase a target each frame. It eases toward a point offset by height and
 * distance in the target's local space, then turns to face the target, either smoothly or at once.
 * setTarget swaps which transform is followed.
 */
using System;
using UnityEngine;

[Serializable]
public class FollowBall : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float damping;

	public bool smoothRotation;

	/// <summary>
	/// The constructor leaves this at 0 unless it is set in the inspector. With a Slerp factor of
	/// 0, the current rotation is kept.
	/// </summary>
	public float rotationDamping;

	public FollowBall()
	{
		distance = 5f;
		height = 3f;
		damping = 10f;
		smoothRotation = true;
	}

	public virtual void Awake()
	{
	}

	public virtual void Update()
	{
		Vector3 wantedPosition = target.TransformPoint(0.0f, height, distance);
		// The factor is Time.deltaTime * damping. At 60 fps with damping 10, each frame closes
		// about 17% of the remaining gap.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
		if (smoothRotation)
		{
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else
		{
			transform.LookAt(target, target.up);
		}
	}

	public virtual void setTarget(Transform target)
	{
		this.target = target;
	}
}
