/*
 * Activates the player car chosen earlier: in Awake, the stored Select_Car index picks one of
 * twelve car objects.
 */
using UnityEngine;

public class instantiation : MonoBehaviour {

	public GameObject car_0;
	public GameObject car_1;
	public GameObject car_2;
	public GameObject car_3;
	public GameObject car_4;
	public GameObject car_5;
	public GameObject car_6;
	public GameObject car_7;
	public GameObject car_8;
	public GameObject car_9;
	public GameObject car_10;
	public GameObject car_11;

	public GameObject Selected_car;

	public void Awake () 
	{
        int value = PlayerPrefs.GetInt("Select_Car");
        // The index does not always match the car number: 1 gives car_2, 4 gives car_1 and 7 gives
        // car_4, while 0, 6 and 8 to 11 match directly.
        if (value == 0)     Selected_car = car_0; 
        else if (value == 1) Selected_car = car_2;  
        else if (value == 2) Selected_car = car_3;  
        else if (value == 3) Selected_car = car_5;  
        else if (value == 4) Selected_car = car_1;  
        else if (value == 5) Selected_car = car_7;  
        else if (value == 6) Selected_car = car_6;  
        else if (value == 7) Selected_car = car_4;  
        else if (value == 8) Selected_car = car_8;  
        else if (value == 9) Selected_car = car_9;  
        else if (value == 10) Selected_car = car_10;  
        else if (value == 11) Selected_car = car_11;  
        else print("");
        // For an index outside 0 to 11, Selected_car keeps its Inspector value, and that object is
        // the one activated.
        Selected_car.SetActive(true);
	}
}
