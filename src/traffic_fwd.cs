/*
 * Moves one traffic car along the road and recycles it around the player car. Each Update drives
 * the rigidbody forward at minSpeed and probes with raycasts ahead, behind, below and to the left.
 * It reacts by swapping speed with a slower car ahead, by speeding up through Race when followed
 * closely or flanked, and by landing on the road or ahead of another car after a respawn. Once the
 * player is more than 30 units past it, car_Positioning picks a new lane and the car is placed 270
 * units ahead. Contact with the player starts a two-second fly-off if any shield or boost flag is
 * on, and otherwise may push the car far ahead.
 */
using UnityEngine;
using System.Collections;
using System; 

[System.Serializable]
public class traffic_fwd : MonoBehaviour {
	public Transform position1;
	public Transform position2;	
	public Transform position3;
	public Transform position4;
	public Transform position5;
	public Transform[] Wheel_transform;
	/// <summary>
	/// Checked only before the rear-probe Race call.
	/// </summary>
	public float maxSpeed=22;
	public float minSpeed;
	/// <summary>
	/// Shared by every raycast in Update, so each probe overwrites the previous hit.
	/// </summary>
	public RaycastHit hit;
	public Transform Player_car;
	public Car_Control Player_car_Script;
	public gameplayGUI gui_script;
	public Rigidbody rb;
	public float X_axis_position;
	public bool isExchangeSpeed;
	public bool isChangeY;
	/// <summary>
	/// Set when the car is respawned high above the road; cleared once a downward probe lands it.
	/// </summary>
	public bool isRayCast_down;
	/// <summary>
	/// True while F_car_script holds the car whose rear collider the front probe last hit; a hit on
	/// anything without the back tag clears it.
	/// </summary>
	public bool isGet;
	/// <summary>
	/// World-z distances from the car to the front and back probe origins; which one is used for
	/// which side depends on isRotation.
	/// </summary>
	public float xF;
	public float xB;
	/// <summary>
	/// World-z offsets of the two extra downward probes, one ahead of the centre and one behind it.
	/// </summary>
	public float xD_1;
	public float xD_2;
	/// <summary>
	/// True when car_Positioning turned the car to yaw 180 in mode 2.
	/// </summary>
	public bool  isRotation;
	/// <summary>
	/// Update declares a local of the same name, so this field is not written there.
	/// </summary>
	public float player_axoValue;
	/// <summary>
	/// Set by player contact while a shield or boost is active; Update animates the fly-off until
	/// timeg clears it.
	/// </summary>
	public bool isFly;
	public bool isok;
	
	public GameObject FX_side_collision;
	public traffic_fwd F_car_script;
	public GameObject G_car_script;
	/// <summary>
	/// Pitch built up during the fly-off; reset to zero on respawn and when timeg ends.
	/// </summary>
	private Vector3 euler=new Vector3(0,0,0);

	public virtual void Start () {
		
		car_Positioning();
		
		if (GameObject.FindWithTag("player_car")!=null)
		Player_car=GameObject.FindWithTag("player_car").transform;
		Player_car_Script=GameObject.FindWithTag("player_car").GetComponent<Car_Control>();
		gui_script=GameObject.FindWithTag("gameplaygui").GetComponent<gameplayGUI>();
		rb=this.GetComponent<Rigidbody>();
		// Integer Random.Range with equal bounds returns 10, so every car starts at speed 10, and
		// Abs leaves it unchanged.
		minSpeed=Mathf.Abs(UnityEngine.Random.Range(10,10));
		
		
	}


	public virtual void Update ()
	{
		// While time is stopped nothing moves or is probed, including the fly-off and the respawn
		// check.
		if (Time.timeScale==0)return;
		
		// Velocity is overwritten every frame, so any speed change from a collision lasts only
		// until the next frame.
		rb.velocity=this.transform.forward*minSpeed;
		WheelTransformRotation();

		Vector3 forward = this.transform.TransformDirection(Vector3.forward);
		Vector3 down = this.transform.TransformDirection(Vector3.down);
		Vector3 back = this.transform.TransformDirection(Vector3.back);	
        Vector3 left = this.transform.TransformDirection(Vector3.left);
        Vector3 right = this.transform.TransformDirection(Vector3.right);
		
		// Every probe origin except the centre down probe shares the car's x and sits one unit
		// above it; only z differs.
		float x = this.transform.position.x;
		float y = this.transform.position.y+1;
		Vector3 left_side = new Vector3(x,y,this.transform.position.z);
		Vector3 forward_detector;
		Vector3 back_detector;
		Vector3 down_detector_1;
		Vector3 down_detector_2;
		
		// A car at yaw 180 has its front at lower z, so the front probe is shifted by -xB and the
		// back probe by +xF.
		if (isRotation){
			forward_detector=new Vector3(x,y,this.transform.position.z-xB);
			back_detector=new Vector3(x,y,this.transform.position.z+xF);
		}
		else{
			forward_detector=new Vector3(x,y,this.transform.position.z+xF);
			back_detector=new Vector3(x,y,this.transform.position.z-xB);
			
		}
	
		
		
		// The centre down probe starts at the car's own height.
		Vector3 raycast_down=this.transform.position;
		
		down_detector_1=new Vector3(x,y,this.transform.position.z+xD_1);
				
		down_detector_2=new Vector3(x,y,this.transform.position.z-xD_2);
		
		if (isRotation){
			if (Physics.Raycast (forward_detector, forward,out hit,20)){
				
					
				if (hit.collider.tag =="back"){
						if (!isGet || F_car_script.transform != hit.collider.gameObject.transform.parent){
							// Assumes the "back" collider is a child of a traffic car; the script
							// is cached while the ray keeps hitting that car's "back" collider.
							F_car_script=hit.collider.gameObject.transform.parent.gameObject.GetComponent<traffic_fwd>();
							isGet=true;
						}
						if (minSpeed > F_car_script.minSpeed){
							isExchangeSpeed=true;
							if (isExchangeSpeed){
								isExchangeSpeed=false;
							}
						}
				}
				else{
					isGet=false;
				}
		
			}
		}
        else{
				if (Physics.Raycast (forward_detector, forward,out hit,20)){
					
					
				if (hit.collider.tag =="back"){
						if (!isGet || F_car_script.transform != hit.collider.gameObject.transform.parent){
							F_car_script=hit.collider.gameObject.transform.parent.gameObject.GetComponent<traffic_fwd>();
							isGet=true;
						}
						// When this car is faster than the one ahead, the speeds are swapped; e.g.
						// this car at 12 behind one at 10 ends at 10 and the leader goes to 12.
						if (minSpeed > F_car_script.minSpeed){
							isExchangeSpeed=true;
							if (isExchangeSpeed){
								var tempSpeed=minSpeed;
								minSpeed=F_car_script.minSpeed;
								F_car_script.minSpeed=tempSpeed;
								isExchangeSpeed=false;
							}
						}
				}
				else{
					isGet=false;
				}
		
			}
		}
		
		
		if (isRotation){
			if (Physics.Raycast (back_detector, back,out hit,10)){
				if (hit.collider.tag =="front"){
					
					// Only a following car's front within 3 units triggers Race, adding 0.1 per
					// frame; from 10 it takes about 120 such frames to reach maxSpeed 22.
					if(hit.distance<=3){
						
							if (minSpeed < maxSpeed)
						Race();
					}
					
					
			}
			
			
		}
		}
		else{
			if (Physics.Raycast (back_detector, back,out hit,10)){
		if (hit.collider.tag =="front"){
					
					if(hit.distance<=3){
						
							if (minSpeed < maxSpeed)
						Race();
					
					
					}
					
					
			}
		}
			
		}
		
		
		// All three downward probes run inside this block even after the first clears
		// isRayCast_down, and their origins were computed before any move, so a later probe can
		// move the car again in the same frame.
		if (isRayCast_down){
		
			if (Physics.Raycast (raycast_down, down,out hit,50)){
				// Landing over another car places this car 20 units beyond that car in z and sets
				// it on the road at y 0.1.
				if (hit.collider.tag =="Car"||hit.collider.tag =="front"||hit.collider.tag =="back"){
					this.isChangeY=true;
					if (isChangeY)
					{
						isRayCast_down=false;
						Vector3 tempVect3 = this.transform.position;
						tempVect3.z = hit.collider.gameObject.transform.position.z+20;
						this.transform.position = tempVect3;
						
						Vector3 tempVect3_ = this.transform.position;
						tempVect3_.y = 0.1f;
						this.transform.position = tempVect3_;
					}
				}
				else if (hit.collider.tag =="road"){
						this.isChangeY=true;
					
					if (isChangeY)
					{
						isRayCast_down=false;
						Vector3 tempVect3 = this.transform.position;
						tempVect3.y = 0.1f;
						this.transform.position = tempVect3;
						isChangeY=false;
					}
				}
			}
			
				if (Physics.Raycast (down_detector_1, down,out hit,50)){
					if (hit.collider.tag =="Car"||hit.collider.tag =="front"||hit.collider.tag =="back"){
						this.isChangeY=true;
						if (isChangeY)
						{
							isRayCast_down=false;
							Vector3 tempVect3 = this.transform.position;
							tempVect3.z = hit.collider.gameObject.transform.position.z+20;
							this.transform.position = tempVect3;
							
							Vector3 tempVect3_ = this.transform.position;
							tempVect3_.y = 0.1f;
							this.transform.position = tempVect3_;
						}
					}
					else if (hit.collider.tag =="road"){
						this.isChangeY=true;
					
						if (isChangeY)
						{
							isRayCast_down=false;
							Vector3 tempVect3 = this.transform.position;
							tempVect3.y = 0.1f;
							this.transform.position = tempVect3;
							isChangeY=false;
						}
						}
						
				}
							if (Physics.Raycast (down_detector_2, down,out hit,50)){
								if (hit.collider.tag =="Car"||hit.collider.tag =="front"||hit.collider.tag =="back"){
									this.isChangeY=true;
									if (isChangeY)
									{
										isRayCast_down=false;
										Vector3 tempVect3 = this.transform.position;
										tempVect3.z = hit.collider.gameObject.transform.position.z+20;
										this.transform.position = tempVect3;
										
										Vector3 tempVect3_ = this.transform.position;
										tempVect3_.y = 0.1f;
										this.transform.position = tempVect3_;
									}
								}
								else if (hit.collider.tag =="road" ){
									this.isChangeY=true;
					
									if (isChangeY)
									{
										isRayCast_down=false;
										Vector3 tempVect3 = this.transform.position;
										tempVect3.y = 0.1f;
										this.transform.position = tempVect3;
										isChangeY=false;
						}
					}
			}
			
					}
		
		
		
		
		// A car within 3 units on the left also calls Race, with no maxSpeed check, so a car kept
		// alongside another keeps speeding up.
		if (Physics.Raycast (left_side, left,out hit,3)){
				if (hit.collider.tag =="Car"){
					Race();
					
				}
		}
		
		// Scene-view rays that match each probe's origin, direction and length.
		Debug.DrawRay(forward_detector, forward * 20, Color.blue);
		Debug.DrawRay(back_detector, back*10, Color.red);
		
		if (isRotation){
			Debug.DrawRay(forward_detector, forward * 20, Color.blue);
		Debug.DrawRay(back_detector, back*10, Color.red);
		}
		
		Debug.DrawRay(raycast_down, down*50, Color.black);
		Debug.DrawRay(down_detector_1, down*50, Color.black);
		Debug.DrawRay(down_detector_2, down*50, Color.black);
		Debug.DrawRay(left_side, left*3, Color.yellow);
		
		
		// Positive when the player is ahead in z; e.g. the player at 1000 and this car at 965 give
		// 35, which exceeds 30 and triggers a respawn.
		float player_axoValue=Player_car.position.z-this.transform.position.z;
		if (player_axoValue > 30){
			
			
		
			
			car_Positioning();
			minSpeed=Mathf.Abs(UnityEngine.Random.Range(10,10));
			euler=new Vector3(0,0,0);
			
						Quaternion tempRotation = this.transform.rotation;
						tempRotation.x = 0;
						this.transform.rotation = tempRotation;
						
						Vector3 tempVect3_ = this.transform.position;
						// The car reappears 270 units ahead of the player and 30 units up, and
						// from the next frame the downward probes set its final height and
						// spacing.
						tempVect3_.z = Player_car.position.z+270;
						this.transform.position = tempVect3_;
						
						Vector3 tempVect3__ = this.transform.position;
						tempVect3__.y = 30;
						this.transform.position = tempVect3__;
						
			isRayCast_down=true;
			
		}
		
		// Keeps x within -8 to 8, whatever the lane transforms or the fly-off push it to.
		if (this.transform.position.x > 8f){
			
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = 8;
						this.transform.position = tempVect3;
		}
		if (this.transform.position.x < -8f){
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = -8;
						this.transform.position = tempVect3;
		}
		
		if (isFly){
			FX_side_collision.SetActive(true);
			// Each Lerp uses Time.deltaTime as its fraction, so per frame x moves about 20·dt
			// outward on its own side, z about 50·dt forward, and y closes dt of the gap to 45, or
			// to 25 for a car at exactly x 0; at 60 fps that is roughly 0.33 units sideways and
			// 0.83 forward.
			if (transform.position.x>0)
				transform.position=new Vector3(Mathf.Lerp(transform.position.x,transform.position.x+20,Time.deltaTime),Mathf.Lerp(transform.position.y,45,Time.deltaTime),Mathf.Lerp(transform.position.z,transform.position.z+50,Time.deltaTime));
			else if (transform.position.x<0)
				transform.position=new Vector3(Mathf.Lerp(transform.position.x,transform.position.x-20,Time.deltaTime),Mathf.Lerp(transform.position.y,45,Time.deltaTime),Mathf.Lerp(transform.position.z,transform.position.z+50,Time.deltaTime));
				else
				transform.position=new Vector3(transform.position.x,Mathf.Lerp(transform.position.y,25,Time.deltaTime),Mathf.Lerp(transform.position.z,transform.position.z+50,Time.deltaTime));
				
		
				
				
		// Pitch eases toward 360 degrees, and the rotation moves 90% of the way to it each frame.
		euler.x=Mathf.Lerp(euler.x,360,Time.deltaTime*2);
				Quaternion rot = Quaternion.Euler(euler);
				transform.rotation = Quaternion.Lerp(transform.rotation,rot, 0.9f);
				

		
		// isok lets one coroutine run at a time; it clears isFly 2 seconds after the fly-off starts.
		if (!isok){
			isok=true;
			StartCoroutine(timeg ());
		}
		}
		
		
		
		
	}
	
	
	/// <summary>
	/// Waits two seconds of scaled time, then ends the fly-off by hiding the effect, clearing the
	/// pitch and releasing isok so another fly-off can start.
	/// </summary>
	public virtual IEnumerator timeg (){
		
			
		
			yield return new WaitForSeconds (2);
			
			isFly=false;
			isok=false;
			FX_side_collision.SetActive(false);
			
			        euler=new Vector3(0,0,0);
						Quaternion tempRotation = this.transform.rotation;
						tempRotation.x = 0;
						this.transform.rotation = tempRotation;
			      
			rb.velocity=this.transform.forward*12.5f;
			

	}
	
	/// <summary>
	/// The shield/boost test and its negation are complementary, so each contact either starts the
	/// fly-off or, when time_interval on the player script exceeds 0.7, moves this car 200 units
	/// ahead of the player.
	/// </summary>
	public virtual void OnCollisionEnter(Collision target_){
		if (target_.gameObject.tag=="player_car"){
			
			if (gui_script.isPowerShield_gui||Player_car_Script.isPowerShield_car||gui_script.isPowerBoost_gui||Player_car_Script.isPowerBoost_car){
						
						isFly=true;
						gui_script.play_HiCrash=true;
						
					}
			
			
			if (!gui_script.isPowerShield_gui&&!Player_car_Script.isPowerShield_car&&!gui_script.isPowerBoost_gui&&!Player_car_Script.isPowerBoost_car){
		
		
		if (Player_car_Script.time_interval>0.7f){
			
						Vector3 tempVect3 = this.transform.position;
						tempVect3.z = Player_car.transform.position.z+200;
						this.transform.position = tempVect3;
			
			print ("position changed,traffic car");
			}
		}
		}
	}
	
	/// <summary>
	/// Handled like a collision, but the car is moved 170 units ahead.
	/// </summary>
	public virtual void OnTriggerEnter(Collider target_){
		if (target_.gameObject.tag=="player_car"){
			if (gui_script.isPowerShield_gui||Player_car_Script.isPowerShield_car||gui_script.isPowerBoost_gui||Player_car_Script.isPowerBoost_car){
						
						isFly=true;
						gui_script.play_HiCrash=true;
						
					}
			
			if (!gui_script.isPowerShield_gui&&!Player_car_Script.isPowerShield_car&&!gui_script.isPowerBoost_gui&&!Player_car_Script.isPowerBoost_car){
			
		
		if (Player_car_Script.time_interval>0.7f){
			
						Vector3 tempVect3 = this.transform.position;
						tempVect3.z = Player_car.transform.position.z+170;
						this.transform.position = tempVect3;
			
			print ("position changed,traffic car");
			}
		}
		}
	}
	
	/// <summary>
	/// Runs every frame of overlap, so the fly-off flags are set again and again, and an
	/// unprotected overlap is resolved as soon as time_interval passes 0.7.
	/// </summary>
	public virtual void OnTriggerStay(Collider target_){
		if (target_.gameObject.tag=="player_car"){
			
			if (gui_script.isPowerShield_gui||Player_car_Script.isPowerShield_car||gui_script.isPowerBoost_gui||Player_car_Script.isPowerBoost_car){
						
						isFly=true;
						gui_script.play_HiCrash=true;
						
					}
			
			
			if (!gui_script.isPowerShield_gui&&!Player_car_Script.isPowerShield_car&&!gui_script.isPowerBoost_gui&&!Player_car_Script.isPowerBoost_car){
		
		
		
		if (Player_car_Script.time_interval>0.7f){
			
						Vector3 tempVect3 = this.transform.position;
						tempVect3.z = Player_car.transform.position.z+170;
						this.transform.position = tempVect3;
			
			print ("position changed,traffic car");
			}
			
		}
		}
	}
	
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so X_axis_position is 1 to 5 and selects one
	/// of the five lane transforms, from which only x is copied.
	/// </summary>
	public virtual void car_Positioning (){
		X_axis_position=Mathf.Abs(UnityEngine.Random.Range(1,6));
		 print ("X_axis_position" + X_axis_position);
		
		// Mode 1 only moves the car into a lane; any mode other than 1 or 2 leaves position and
		// heading untouched.
		if (PlayerPrefs.GetInt("Select_mode")==1){
			if (X_axis_position==1){
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = this.position1.transform.position.x;
						this.transform.position = tempVect3;
				}
			 if (X_axis_position==2){
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = this.position2.transform.position.x;
						this.transform.position = tempVect3;
				}
			if (X_axis_position==3){
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = this.position3.transform.position.x;
						this.transform.position = tempVect3;
				}
				
				if (X_axis_position==4){
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = this.position4.transform.position.x;
						this.transform.position = tempVect3;
				}
				
				if (X_axis_position==5){
						Vector3 tempVect3 = this.transform.position;
						tempVect3.x = this.position5.transform.position.x;
						this.transform.position = tempVect3;
				}
				
				if (X_axis_position==6){
					car_Positioning();
				}
		}
		else if (PlayerPrefs.GetInt("Select_mode")==2){
			// Mode 2 is two-way: lanes 1 to 3 keep isRotation false, while lanes 4 and 5 are
			// turned to yaw 180 with isRotation true, which flips the probe offsets in Update.
			if (X_axis_position==1){
		
				isRotation=false;
						Quaternion tempRotation = this.transform.rotation;
						tempRotation.y = 0;
						this.transform.rotation = tempRotation;
						
						Vector3 tempVect3_ = this.transform.position;
						tempVect3_.x = this.position1.transform.position.x;
						this.transform.position = tempVect3_;
			}
			 if (X_axis_position==2){
			 	isRotation=false;
						Quaternion tempRotation = this.transform.rotation;
						tempRotation.y = 0;
						this.transform.rotation = tempRotation;
						
						Vector3 tempVect3_ = this.transform.position;
						tempVect3_.x = this.position2.transform.position.x;
						this.transform.position = tempVect3_;
			}
			if (X_axis_position==3){
			 	isRotation=false;
						Quaternion tempRotation = this.transform.rotation;
						tempRotation.y = 0;
						this.transform.rotation = tempRotation;
						
						Vector3 tempVect3_ = this.transform.position;
						tempVect3_.x = this.position3.transform.position.x;
						this.transform.position = tempVect3_;
			}
				
				if (X_axis_position==4){
				isRotation=true;
						Vector3 tempVect3 = this.transform.eulerAngles;
						tempVect3.y = 180;
						this.transform.eulerAngles = tempVect3;
							
						Vector3 tempVect3_ = this.transform.position;
						tempVect3_.x = this.position4.transform.position.x;
						this.transform.position = tempVect3_;
			}
				
				if (X_axis_position==5){
				isRotation=true;
						Vector3 tempVect3 = this.transform.eulerAngles;
						tempVect3.y = 180;
						this.transform.eulerAngles = tempVect3;
							
						Vector3 tempVect3_ = this.transform.position;
						tempVect3_.x = this.position5.transform.position.x;
						this.transform.position = tempVect3_;
				}
				if (X_axis_position==6){
					car_Positioning();
				}
		}
		
	}
	
	
	/// <summary>
	/// Spins each wheel minSpeed degrees per frame about its local x axis, e.g. 10 degrees a frame
	/// at the starting speed.
	/// </summary>
	public virtual void WheelTransformRotation (){
		
		
		for (int i = 0;i<Wheel_transform.Length;i++){
			Wheel_transform[i].Rotate(Vector3.right*minSpeed) ;
		}
		
	}
	
	/// <summary>
	/// Velocity is set here as well as in Update, so the new speed takes effect in the same frame.
	/// </summary>
	public virtual void Race (){
		minSpeed+=0.1f;
		rb.velocity=this.transform.forward*minSpeed;
	}
}
