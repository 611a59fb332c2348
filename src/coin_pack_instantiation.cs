/*
 * Spawns coin packs, boosts and shields ahead of the player's car while it moves fast enough.
 * `Update` waits until 7 seconds have passed, then looks every frame for the "player_car" tag and
 * keeps its Transform and `Car_Control` once found. After that, bonuses are generated only while
 * `currentSpeed` is above 20. `Coin_pack_Positioning` advances three timers and picks one of five
 * lane layouts at random. It spawns a boost after more than 20 seconds, a shield after more than
 * 50, and a coin pack after more than 10, each ahead of the car on z.
 */
using UnityEngine;

public class coin_pack_instantiation : MonoBehaviour {
	
	public Transform position1;
	public Transform position2;
	public Transform position3;
	public Transform position4;
	public Transform position5;
		
	public GameObject Coin_pack;
	public GameObject Coin_pack1;
	public GameObject Coin_pack2;
	public GameObject Coin_pack3;
	public GameObject Coin_pack4;
	public GameObject Coin_pack5;
	
	public GameObject Boost;
	public GameObject Shield;
	
	public Transform Player_car;
	public Car_Control Player_car_script;
	
	public bool isGenerate_Bonus;
	public bool isStop_bonus;
	public bool find_PlayerCar ;
	
	public float findPlayer_interval;
	public float Boost_gen_interval;
	public float Shield_gen_interval;
	public float Coin_pack_gen_interval;
	
	public float Ramdom_num_Coin;
	public float Ramdom_num_Boost;
	public float distance;
	public float coin_position;
	public float Boost_position;
	public float Shield_position;
	
	public float y;
	
	public  Object	Boost_clone;
	public	Object  Shield_clone;
	public	Object	Coin_pack_clone;

	
	void  Update (){
		if(!find_PlayerCar)		{	
			findPlayer_interval += Time.deltaTime;
			// The tag search starts only after more than 7 seconds have built up. It then repeats
			// every frame until an object is found.
			if (findPlayer_interval > 7){
				if(GameObject.FindWithTag("player_car")!=null){
					Player_car 		= GameObject.FindWithTag("player_car").transform;
					Player_car_script = GameObject.FindWithTag("player_car").GetComponent<Car_Control>();							
					find_PlayerCar  = true;
				}				
			}			
		}
		if(find_PlayerCar){
			if(Player_car_script.currentSpeed>20){
				isGenerate_Bonus = true;
			}
			else{
				isGenerate_Bonus = false;
			}
		}
	
		Coin_pack_Positioning();
	}
	
	
	void  Coin_pack_Positioning (){
		if(isGenerate_Bonus){
			Boost_gen_interval += Time.deltaTime;
			Shield_gen_interval += Time.deltaTime;
			Coin_pack_gen_interval +=Time.deltaTime;
			
			// When the car reports a boost, `isStop_bonus` is set. Nothing in this class clears
			// it, so boosts and shields stop from then on, while coin packs keep spawning.
			if(Player_car_script.isBoost){
				isStop_bonus = true;
				Boost_gen_interval =0;
			}
			
			// `Random.Range` with ints excludes the upper bound, so the result is 1 to 5. Each
			// layout puts the boost, shield and coin pack in three different lanes; for example,
			// layout 1 uses positions 1, 3 and 5.
			Ramdom_num_Boost 	= Mathf.Abs (Random.Range (1, 6));
			
			if (Ramdom_num_Boost == 1){
			Boost_position 		= position1.transform.position.x;
			Shield_position 	= position3.transform.position.x;
			coin_position 		= position5.transform.position.x;
			Coin_pack			= Coin_pack1;
			}
			if (Ramdom_num_Boost == 2){
			Boost_position 		= position2.transform.position.x;
			Shield_position 	= position4.transform.position.x;
			coin_position 		= position1.transform.position.x;
			Coin_pack			= Coin_pack2;
			}
			if (Ramdom_num_Boost == 3){
			Boost_position 		= position3.transform.position.x;
			Shield_position 	= position5.transform.position.x;
			coin_position 		= position2.transform.position.x;
			Coin_pack			= Coin_pack3;
			}
			if (Ramdom_num_Boost == 4){
			Boost_position 		= position4.transform.position.x;
			Shield_position 	= position1.transform.position.x;
			coin_position 		= position3.transform.position.x;
			Coin_pack			= Coin_pack4;
			}
			if (Ramdom_num_Boost == 5){
			Boost_position 		= position5.transform.position.x;
			Shield_position 	= position2.transform.position.x;
			coin_position 		= position4.transform.position.x;
			Coin_pack			= Coin_pack5;
			}	
			
			//Boost
			if(Boost_gen_interval >20 && !isStop_bonus){
				// Boosts and shields appear 150 units ahead of the car; coin packs use the
				// `distance` field.
				Boost_clone = Instantiate(Boost, new Vector3(Boost_position,y,Player_car.transform.position.z+150),Quaternion.identity);				
				Boost_gen_interval =0;
			}	
			//Shield
			if(Shield_gen_interval >50 && !isStop_bonus){
				Shield_clone = Instantiate(Shield, new Vector3(Shield_position,y,Player_car.transform.position.z+150),Quaternion.identity);				
				Shield_gen_interval =0;
			}
			
			//COIN PACK
			if(Coin_pack_gen_interval >10){		
				Coin_pack_clone = Instantiate(Coin_pack, new Vector3(coin_position,y,Player_car.transform.position.z+distance),Quaternion.identity);
				Coin_pack_gen_interval =0;
			}			
			
			// Runs every frame and schedules the most recent clones to be removed after 50
			// seconds.
			Destroy(Boost_clone,50);
			Destroy(Shield_clone,50);
			Destroy(Coin_pack_clone,50);							
		}
	}
	
}
