/*
 * Turns this object every frame to face the object named LeftHandZombie, which is looked up once
 * in Start.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Zombie_LookAt : MonoBehaviour
{
	public Transform look;
	public virtual void Start (){
	
		look=GameObject.Find("LeftHandZombie").transform;
	}
	

	public virtual void Update ()
	{
		transform.LookAt(look);
						Vector3 tempVect3 = this.transform.eulerAngles;
						// Zeroing pitch and roll after LookAt keeps only rotation about the
						// vertical axis, so the object never tilts.
						tempVect3.x = 0;
						this.transform.eulerAngles = tempVect3;
						
						Vector3 tempVect3_ = this.transform.eulerAngles;
						tempVect3_.z = 0;
						this.transform.eulerAngles = tempVect3_;
		
	}
}
