/*
 * Each frame casts a ray forward within sensorLength, starting startPoint ahead of the object and
 * 0.5 higher. It logs the hit distance and draws the ray in red.
 */
using System;
using UnityEngine;

[Serializable]
public class testRayCase : MonoBehaviour
{
    public float sensorLength = 15f;

    public float startPoint = 1f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 rayStart = this.transform.position + (this.transform.forward * this.startPoint);
        RaycastHit raycastHit = new RaycastHit();
        if (Physics.Raycast(new Vector3(rayStart.x, rayStart.y + 0.5f, rayStart.z), this.transform.forward, out raycastHit, this.sensorLength))
        {
            Debug.Log(raycastHit.distance);
        }
        // On a miss, raycastHit keeps its default point, the world origin, so the line is drawn
        // there.
        Debug.DrawLine(new Vector3(rayStart.x, rayStart.y + 0.5f, rayStart.z), raycastHit.point, Color.red);
    }
}
