using System;
using UnityEngine;

[Serializable]
public class rightZombieRoadInstant : MonoBehaviour
{
    public float tame_move;

    public bool en_move;

    public bool en_spawn;

    public float speed;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        this.tame_move = this.tame_move + Time.deltaTime;
        if (this.en_move)
        {
            this.transform.position = this.transform.position - (Vector3.right * Time.deltaTime * this.speed);
        }
        // Mirror of leftZombieRoadInstant: moves left for 5 seconds, then right until 10 seconds,
        // then the cycle restarts.
        if (this.tame_move > 5)
        {
            this.en_move = false;
            this.transform.position = this.transform.position + (Vector3.right * Time.deltaTime * this.speed);
            if (this.tame_move > 10)
            {
                this.en_move = true;
                this.tame_move = 0;
            }
        }
        // While en_spawn is set, the object moves 1 unit along z every frame, regardless of frame
        // time.
        if (this.en_spawn)
        {
            this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 1);
        }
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
