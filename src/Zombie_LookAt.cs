using UnityEngine;
using System;

[System.Serializable]
public class Zombie_LookAt : MonoBehaviour
{
	public Transform look;
	public virtual void Start (){
	
		// Depends on an object named "LeftHandZombie" existing when Start runs.
		look=(Transform)GameObject.Find("LeftHandZombie").GetComponent(typeof(Transform));
	}
	

	public virtual void Update ()
	{
		// Only yaw is kept after LookAt, so the object turns toward the target without tilting.
		transform.LookAt(look);
		int tempFloat = 0;
						Vector3 tempVect3 = this.transform.eulerAngles;
						float _var = tempFloat;
						tempVect3.x = _var;
						this.transform.eulerAngles = tempVect3;
						
		var tempFloat_ = 0;
						Vector3 tempVect3_ = this.transform.eulerAngles;
						float _var_ = tempFloat_;
						tempVect3_.z = _var_;
						this.transform.eulerAngles = tempVect3_;
		
	}
}
