/*
 * At start, copies the inspector bounciness onto this object's collider physics material, going
 * through the rigidbody when there is one.
 */
using System;
using UnityEngine;

[Serializable]
public class HowBouncy : MonoBehaviour
{
	public float bounciness;

	public virtual void Start()
	{
		if (rigidbody != null)
		{
			rigidbody.collider.material.bounciness = bounciness;
		}
		else
		{
			collider.material.bounciness = bounciness;
		}
	}
}
