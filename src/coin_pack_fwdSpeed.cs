/*
 * Each frame, sets the Rigidbody's velocity to `minSpeed` along the object's own forward
 * direction.
 */
using UnityEngine;

public class coin_pack_fwdSpeed : MonoBehaviour {
	
	public float minSpeed;
	
	public Rigidbody rb;

	// Use this for initialization
	void Start () {
		rb=GetComponent<Rigidbody>();		
	}
	
	// Update is called once per frame
	void Update () {
		 
		rb.velocity = transform.forward * minSpeed;	 
	}
}
