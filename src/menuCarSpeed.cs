/*
 * Each frame, drives the rigidbody forward at a constant speed and spins the wheels in proportion
 * to it.
 */
using UnityEngine;

[System.Serializable]
public class menuCarSpeed : MonoBehaviour {

	public Rigidbody rb;
	public float speed = 5;
	public Transform[] Wheel_transform;


	public virtual void Start () {
    rb = GetComponent<Rigidbody>();
       
		
	}
	
	public virtual void Update () {

	// Returning early while paused leaves both the velocity and the wheel angles unchanged.
	if(Time.timeScale == 0)
			return;


	rb.velocity = transform.forward * speed;


	//Rotate wheels

	for (int i = 0; i < Wheel_transform.Length; i++) {

		Wheel_transform[i].Rotate(Vector3.right  * speed);

	}

		

	}

}
