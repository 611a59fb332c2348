using System;
using UnityEngine;

[Serializable]
public class platform_Rotation : MonoBehaviour
{
	// Update is called once per frame

    public float factor;
	public virtual void Update ()  
	{
		// Turns by factor degrees every frame with no deltaTime, so the spin speed depends on
		// frame rate.
		transform.Rotate(Vector3.down * factor);
	}
}
