/*
 * Runs the garage screen with Unity's immediate-mode GUI. `choice` is an index from 0 to 11 that
 * the arrow buttons step through, wrapping at both ends. After each step, `SetChosenCar` saves the
 * index as "Select_Car" if that car is owned, and `myCar` shows the matching car model. Each
 * frame, `OnGUI` checks the "P1"–"P11" ownership flags in PlayerPrefs. A locked car gets a price
 * tag and a Buy button, and `UnLocked` takes the coins and saves the purchase. Play appears only
 * while `isUnLocked` is true, so a car must be owned before the game moves on to mode selection.
 */
using UnityEngine;

public class carSelection : MonoBehaviour
{
	
	//put all cars H e R e !!!
		
	public	GameObject car_0;
	public	GameObject car_1;
	public  GameObject car_2;
	public  GameObject car_3;
	public  GameObject car_4;
	public  GameObject car_5;
	public  GameObject car_6;
	public  GameObject car_7;
	public  GameObject car_8;
	public  GameObject car_9;
	public  GameObject car_10;
	public  GameObject car_11;


	/// <summary>
	/// Index of the car on display, from 0 to 11; it selects the price block, the name banner and
	/// the model in `myCar`.
	/// </summary>
	public int choice;
	public int selected_car;

	
	public GUIStyle Play;
	public GUIStyle Back;
	public GUIStyle left;
 	public GUIStyle right;

	public GUIStyle Buy;
    public GUIStyle label_CarPrice;	
    public GUIStyle label_coins;	
	public Texture coins_gui;
	
	public Texture red_monster;
	public Texture bionic_king;
	public Texture silver_stallion;
	public Texture dragon_warrior;
	public Texture lava_storm;
	public Texture ice_storm;
	public Texture green_panther;
	public Texture speedster_flare;
	public Texture black_fury;
	public Texture road_king;
	public Texture ice_hurricane;
	public Texture bull_kang;
	
	public Texture SelectCar;
	public Texture Locked;
	public Texture coin;
	
	/// <summary>
	/// The car model that is active now. The arrow handlers deactivate it before `myCar` picks and
	/// activates the next one, so only one model shows at a time.
	/// </summary>
	public GameObject carSelect;
			   
	public   float 	car_price;
	public   float	deduction;  
	public   float  x;
	public   float  y;
	public	 bool 	isprint;
	/// <summary>
	/// True while the car on display is owned. `SetChosenCar` and `UnLocked` set it to true, and
	/// the locked-car blocks in `OnGUI` set it to false. It decides whether Play is drawn.
	/// </summary>
	public   bool	isUnLocked;
	
		
	// Use this for initialization
	
	void  Start ()
	{
		// A stored "Sound_state" of 0 plays the screen's audio; any other value stops it.
		if(PlayerPrefs.GetInt("Sound_state")==0)
			audio.Play();
		else
			audio.Stop();
		
		// Restores the last saved car. "Select_Car" is only ever written for an owned car, so the
		// screen opens on a car that can be played.
		choice 		= PlayerPrefs.GetInt("Select_Car");
		SetChosenCar();
		myCar ();
	}
	void Update ()
	{
		QuitGame();	
	}
	
	void OnGUI (){
		// Scales every rectangle below from a 1280×800 layout to the real screen. On a 1920×1200
		// screen the factor is 1.5, so the right arrow at x=1072 lands at x=1608.
		GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (Screen.width / 1280.0f, Screen.height / 800.0f, 1));	
		
		GUI.DrawTexture (new Rect (20,85,601,130), SelectCar);						
		GUI.DrawTexture (new Rect(995,22,250,97), coins_gui);
		GUI.Label (new Rect (1030, 65, 2, 2), PlayerPrefs.GetInt("coin_count").ToString(), label_coins);
			
		 // Right arrow: moves to the next car and wraps from 11 back to 0. Car 0 has no ownership
		 // flag and is always free, which is why `isUnLocked` is set directly on the wrap.
		 if (GUI.Button (new Rect (1072, 339,116,123), string.Empty, right)) 
		 {
			carSelect.SetActive(false);
			if(choice  >= 11)
			{
			choice = 0;
			isUnLocked = true;
			SetChosenCar();
			myCar ();
			}
			else
			{
			choice ++;
			isprint =true;
			SetChosenCar();
				myCar ();
			}
			print ("choice>> " + choice);
		 }
		 
		// Left arrow: moves to the previous car and wraps from 0 to 11.
		if (GUI.Button (new Rect (92, 339,116,123), string.Empty, left)) 
		{
			  carSelect.SetActive(false);
				if(choice  <= 0)
				{
					choice = 11;
					SetChosenCar();
					myCar ();
				}
				else
				{
				choice --;
				isprint =true;
				SetChosenCar();
					myCar ();
				}
			 print ("choice<< " + choice);
        }
		
	
		
		// Shown only when car 1 has not been bought. Each locked block follows the same pattern.
		// Prices rise by 2000 per car up to car 9, then jump to 22000 and 26000. `GUI.Button` is
		// evaluated first, so the Buy button is always drawn, but a click only counts when
		// "coin_count" is at least `car_price`. Example: with 2500 coins, buying car 1 leaves 500.
		// Because these blocks run before the Play check, a locked car hides Play in the same
		// pass.
		if(choice ==1 && PlayerPrefs.GetInt("P1")!=1){
			car_price 	= 2000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	// The ownership flag is stored before `UnLocked` runs, so the purchase is kept
	           	// even though `UnLocked` only saves the index and coins.
	           	PlayerPrefs.SetInt("P1", 1);
				UnLocked();
			}
		}
		
		if(choice ==2 && PlayerPrefs.GetInt("P2")!=1){
			car_price 	= 4000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P2", 1);
				UnLocked();
			}
		}
		
		if(choice ==3 && PlayerPrefs.GetInt("P3")!=1){
			car_price 	= 6000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P3", 1);
				UnLocked();
			}
		}
		
		if(choice ==4 && PlayerPrefs.GetInt("P4")!=1){
			car_price 	= 8000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P4", 1);
				UnLocked();
			}
		}
		
		if(choice ==5 && PlayerPrefs.GetInt("P5")!=1){
			car_price 	= 10000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P5", 1);
				UnLocked();
			}
		}
		
		if(choice ==6 && PlayerPrefs.GetInt("P6")!=1){
			car_price 	= 12000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P6", 1);
				UnLocked();
			}
		}
		
		if(choice ==7 && PlayerPrefs.GetInt("P7")!=1){
			car_price 	= 14000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P7", 1);
				UnLocked();
			}
		}
		if(choice ==8 && PlayerPrefs.GetInt("P8")!=1){
			car_price 	= 16000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P8", 1);
				UnLocked();
			}
		}
		if(choice ==9 && PlayerPrefs.GetInt("P9")!=1){
			car_price 	= 18000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P9", 1);
				UnLocked();
			}
		}
		if(choice ==10 && PlayerPrefs.GetInt("P10")!=1){
			car_price 	= 22000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P10", 1);
				UnLocked();
			}
		}
		if(choice ==11 && PlayerPrefs.GetInt("P11")!=1){
			car_price 	= 26000;
			isUnLocked	= false;
			GUI.DrawTexture (new Rect (538,269,204,243), Locked);	
			GUI.DrawTexture (new Rect (556,511,40, 40), coin);
			GUI.Label(new Rect (600, 510, 2, 2), car_price.ToString (), label_CarPrice);
			if (GUI.Button (new Rect (509,550,262,100), string.Empty, Buy) && PlayerPrefs.GetInt("coin_count")>=car_price) 
	        {						
	           	PlayerPrefs.SetInt("P11", 1);
				UnLocked();
			}
		}
		
		
		// Name banner for the current car. Every rectangle is centred near x=640 on the 1280-wide
		// layout; for example, 414 + 452/2 = 640.
		if(choice == 0)
		 GUI.DrawTexture(new Rect(414, 631, 452, 169), red_monster);
		if(choice == 1)
		 GUI.DrawTexture (new Rect(291,631,699,169),ice_hurricane);
		if(choice == 2)
		 GUI.DrawTexture (new Rect(330,631,621,169),dragon_warrior);
		if(choice == 3)
		 GUI.DrawTexture (new Rect(405,631,470,169),bull_kang);
		if(choice == 4)
		 GUI.DrawTexture (new Rect(423,631,435,169),green_panther);
		if(choice == 5)
		 GUI.DrawTexture (new Rect(338,631,604,169),ice_storm);
		if(choice == 6)
		 GUI.DrawTexture (new Rect(291,631,699,169),lava_storm);
		if(choice == 7)
		 GUI.DrawTexture (new Rect(291,631,699,169), bionic_king);
		if(choice == 8)
		 GUI.DrawTexture (new Rect(291,631,699,169), speedster_flare);
		if(choice == 9)
		 GUI.DrawTexture (new Rect(291,631,699,169), black_fury);
		if(choice == 10)
		 GUI.DrawTexture (new Rect(291,631,699,169), silver_stallion);
		if(choice == 11)
		 GUI.DrawTexture (new Rect(291,631,699,169), road_king);
		
		if (GUI.Button (new Rect (24,679,253,102), string.Empty, Back)) 
	    {		    
		    Application.LoadLevel("game_menu_scene");
		}
				
		// `isUnLocked` is reset to false above for a locked car, so Play is reachable only for
		// owned cars.
		if(isUnLocked){
			if (GUI.Button (new Rect (1004,679,253,102), string.Empty, Play)) 
		    {						
		      	Application.LoadLevel("game_ModeSelection");					
		   }
		}								
	}




	
		
		
		/// <summary>
		/// Called every frame from `Update`: Escape returns to the menu scene.
		/// </summary>
		void QuitGame ()
        {          
        	if (Input.GetKeyDown(KeyCode.Escape))
            	Application.LoadLevel("game_menu_scene");
      
        }
		
		
		
		
		
		
		
		
		
		
	/// <summary>
	/// Maps `choice` to a car object. The mapping is not one-to-one by number: choice 1 shows
	/// `car_2`, 3 shows `car_5`, 4 shows `car_1`, 5 shows `car_7` and 7 shows `car_4`. If `choice`
	/// is outside 0–11, `carSelect` keeps its earlier value, and that object is the one activated.
	/// </summary>
	void myCar ()
	{
		
			if ( choice == 0)
			{
				carSelect  	=  car_0 ;			
			}
			else	
			if ( choice == 1)
			{
				carSelect  	=  car_2 ;		
			}
			else
			if ( choice == 2)
			{
				carSelect  	=  car_3 ;
			}
			else
			if ( choice == 3)
			{
				carSelect  	=  car_5 ;			
			}
			else
			if ( choice == 4)
			{
				carSelect  	=  car_1 ;
			}
			else
			if ( choice == 5)
			{
				carSelect  	=  car_7 ;
			}
			else
			if ( choice == 6)
			{
				carSelect  	=  car_6 ;
			}
			else
			if ( choice == 7)
			{
				carSelect  	=  car_4 ;	
			}
			else
			if ( choice == 8)
			{
				carSelect  	=  car_8 ;
			}
			else
			if ( choice == 9)
			{
				carSelect  	=  car_9 ;
			}
			else
			if ( choice == 10)
			{
				carSelect  	=  car_10 ;
			}
			else
			if ( choice == 11)
			{
				carSelect  	=  car_11 ;
			}
				
		
		
		
		else
			print("");	
		
		
		carSelect.SetActive(true);
	
	}
	
		
	/// <summary>
	/// Saves `choice` as "Select_Car" and sets `isUnLocked` only when the car is owned (car 0
	/// always counts as owned). It never sets `isUnLocked` to false; `OnGUI` does that. For a
	/// locked car, "Select_Car" keeps the last owned index.
	/// </summary>
	public void SetChosenCar()
	{
		if(choice ==0 ){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
		if(choice ==1 && PlayerPrefs.GetInt("P1")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
		if(choice ==2 && PlayerPrefs.GetInt("P2")==1){
				PlayerPrefs.SetInt("Select_Car", choice);
				isUnLocked 	= true;
			}
		if(choice ==3 && PlayerPrefs.GetInt("P3")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
			
		if(choice ==4 && PlayerPrefs.GetInt("P4")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
			
		if(choice ==5 && PlayerPrefs.GetInt("P5")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
			
		if(choice ==6 && PlayerPrefs.GetInt("P6")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
			
		if(choice ==7 && PlayerPrefs.GetInt("P7")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
		if(choice ==8 && PlayerPrefs.GetInt("P8")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
		if(choice ==9 && PlayerPrefs.GetInt("P9")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
		if(choice ==10 && PlayerPrefs.GetInt("P10")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
		if(choice ==11 && PlayerPrefs.GetInt("P11")==1){
				isUnLocked 	= true;
				PlayerPrefs.SetInt("Select_Car", choice);
			}
			else
				print("active car :" +PlayerPrefs.GetInt("Select_Car"));
			
	}
	
	
	
	/// <summary>
	/// Completes a purchase. It saves the car as selected, marks it playable and subtracts its
	/// price from the stored coins. Example: 5000 coins minus 4000 gives 1000.
	/// </summary>
	public void UnLocked()
	{
		PlayerPrefs.SetInt("Select_Car", choice);
		isUnLocked = true;
		
		deduction = PlayerPrefs.GetInt("coin_count") - car_price;
	
		// The difference is held as a float and cast back to int for storage.
		PlayerPrefs.SetInt("coin_count", (int)deduction);
		print(deduction);
		car_price =0;
		// Reads back the value saved at the start of this method, so `choice` stays the same.
		choice = PlayerPrefs.GetInt("Select_Car");
	}
}
