/*
 * Component whose Start is empty; it adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class FireSound : MonoBehaviour
{
	public virtual void Start()
	{
	}
}
