/*
 * Forces this object's world rotation back to zero every frame, so it stays upright.
 */
using System;
using UnityEngine;

[Serializable]
public class BallCenter : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
	}
}
