/*
 * Increments i once per set of such and logs its digit count every frame.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Test : MonoBehaviour
{
	public int i;
	public bool such;

	public virtual void Start ()
	{

	}


	public virtual void Update ()
	{
		if(such == true){
			i++;
			such = false;
		}
		
		Debug.Log(i.ToString().Length);
	}
}
