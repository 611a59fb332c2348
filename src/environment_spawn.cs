/*
 * Keeps fourteen road segments leapfrogging along the z axis so the road never runs out. When this
 * object's trigger touches a collider tagged trackNN, segment NN+1 is moved to z_factor beyond
 * segment NN. A track14 hit wraps segment 01 in front of segment 14, closing the loop. Start only
 * looks up Player_car; the trigger logic does not use it.
 */
using UnityEngine;

[System.Serializable]
public class environment_spawn : MonoBehaviour {

	public GameObject RoadPatch01,RoadPatch02,RoadPatch03,RoadPatch04,RoadPatch05,RoadPatch06,RoadPatch07,RoadPatch08,RoadPatch09,RoadPatch10,RoadPatch11,RoadPatch12,RoadPatch13,RoadPatch14;



	public Transform Player_car;
	/// <summary>
	/// Distance between consecutive segments. For example, if RoadPatch01 sits at z = 0, a track01
	/// hit puts RoadPatch02 at z = 4070. Moved segments are always placed at x = 0, y = 0.
	/// </summary>
	public float z_factor = 4070;





	public virtual void Start () {

	// If nothing carries the tag, Player_car keeps whatever the inspector assigned.
	if(GameObject.FindWithTag("player_car") != null)
		{
		Player_car = GameObject.FindWithTag("player_car").transform;
		}
		
       
		
	}

	public virtual void OnTriggerEnter ( Collider col   ) {

		if(col.gameObject.tag == "track01")
		{
		RoadPatch02.transform.position = new Vector3 (0, 0, RoadPatch01.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track02")
		{
		RoadPatch03.transform.position = new Vector3 (0, 0, RoadPatch02.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track03")
		{
		RoadPatch04.transform.position = new Vector3 (0, 0, RoadPatch03.transform.position.z +z_factor);
		}

		else if(col.gameObject.tag == "track04")
		{
		RoadPatch05.transform.position = new Vector3 (0, 0, RoadPatch04.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track05")
		{
		RoadPatch06.transform.position = new Vector3 (0, 0, RoadPatch05.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track06")
		{
		RoadPatch07.transform.position = new Vector3 (0, 0, RoadPatch06.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track07")
		{
		RoadPatch08.transform.position = new Vector3 (0, 0, RoadPatch07.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track08")
		{
		RoadPatch09.transform.position = new Vector3 (0, 0, RoadPatch08.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track09")
		{
		RoadPatch10.transform.position = new Vector3 (0, 0, RoadPatch09.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track10")
		{
		RoadPatch11.transform.position = new Vector3 (0, 0, RoadPatch10.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track11")
		{
		RoadPatch12.transform.position = new Vector3 (0, 0, RoadPatch11.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track12")
		{
		RoadPatch13.transform.position = new Vector3 (0, 0, RoadPatch12.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track13")
		{
		RoadPatch14.transform.position = new Vector3 (0, 0, RoadPatch13.transform.position.z + z_factor);
		}

		else if(col.gameObject.tag == "track14")
		{
		// Wrap-around: the first segment goes ahead of the last, so the cycle of fourteen repeats
		// indefinitely.
		RoadPatch01.transform.position = new Vector3 (0, 0, RoadPatch14.transform.position.z + z_factor);
		}

		

   }

}
