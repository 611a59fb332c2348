using System;
using UnityEngine;

[Serializable]
public class leftZombieRoadInstant : MonoBehaviour
{
    public float sensorLength = 10f;

    public float startPoint = 0.2f;

    public float tame_move;

    public bool en_move;

    public bool en_spawn;

    public float speed;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        this.Sensor();
        this.tame_move = this.tame_move + Time.deltaTime;
        if (this.en_move)
        {
            this.transform.position = this.transform.position + (Vector3.right * Time.deltaTime * this.speed);
        }
        // Cycle of 10 seconds: moves right while tame_move is at most 5, then left from 5 to 10,
        // then restarts. Both legs use the same speed, so it returns to roughly where it started.
        if (this.tame_move > 5)
        {
            this.en_move = false;
            this.transform.position = this.transform.position - (Vector3.right * Time.deltaTime * this.speed);
            // en_move stays false during the return leg, so the right move above is not applied
            // there.
            if (this.tame_move > 10)
            {
                this.en_move = true;
                this.tame_move = 0;
            }
        }
        if (this.en_spawn)
        {
            // While en_spawn is set, the object moves 1 unit along z every frame, regardless of
            // frame time.
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 1);
        }
    }

    public virtual void Sensor()
    {
        Vector3 rayStart = this.transform.position + (this.transform.forward * this.startPoint);
        RaycastHit raycastHit = new RaycastHit();
        // The ray starts startPoint (0.2) ahead of the object so it does not hit its own collider;
        // a "RightBox" within sensorLength (10) moves the object 100 units along z.
        if (Physics.Raycast(rayStart, this.transform.forward, out raycastHit, this.sensorLength) && raycastHit.transform.tag == "RightBox")
        {
            Vector3 position = this.transform.position;
            position.z = position.z + 100;
            this.transform.position = position;
        }
        // If nothing is hit, raycastHit.point stays at the origin, so the debug line runs there.
        Debug.DrawLine(rayStart, raycastHit.point, Color.red);
    }

    /// <summary>
    /// Sent by BikeControl to the zombie it hits: the zombie is removed shortly after, so that
    /// BikeControl picks up the next clone by name.
    /// </summary>
    public virtual void Death()
    {
        UnityEngine.Object.Destroy(this.gameObject, 1f);
    }

    /// <summary>
    /// Sent with Death: the struck body is carried off along the road.
    /// </summary>
    public virtual void Chay()
    {
        this.en_spawn = true;
    }

    /// <summary>
    /// Sent by BikeControl to an enemy in reach while the rider hits: both of the above.
    /// </summary>
    public virtual void GetHit()
    {
        this.Death();
        this.Chay();
    }
}
