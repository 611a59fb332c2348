using System;
using UnityEngine;

[Serializable]
public class testRayCase : MonoBehaviour
{
    public float sensorLength;

    public float startPoint;

    public testRayCase()
    {
        this.sensorLength = 15f;
        this.startPoint = 1f;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Vector3 vector3 = new Vector3();
        vector3 = this.transform.position;
        vector3 = vector3 + (this.transform.forward * this.startPoint);
        RaycastHit raycastHit = new RaycastHit();
        // The ray is raised 0.5 above the pivot and starts 1 unit ahead; only hits within 15 units
        // log their distance.
        if (Physics.Raycast(new Vector3(vector3.x, vector3.y + 0.5f, vector3.z), this.transform.forward, out raycastHit, this.sensorLength))
        {
            float single = raycastHit.distance;
            Debug.Log(single);
        }
        // With no hit, raycastHit.point is the origin, so the line runs there.
        Debug.DrawLine(new Vector3(vector3.x, vector3.y + 0.5f, vector3.z), raycastHit.point, Color.red);
    }

    public virtual void Main()
    {
    }
}
