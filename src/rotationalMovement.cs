/*
 * Turns its object around the y Euler angle at speed degrees per second, scaled by frame time, so
 * a zero timeScale stops it.
 */
using System;

using UnityEngine;

[System.Serializable]
public class rotationalMovement : MonoBehaviour
{
    public float speed;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        Vector3 angles = transform.eulerAngles;
        angles.y += Time.deltaTime * speed;
        transform.eulerAngles = angles;
    }
}
