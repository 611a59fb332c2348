/*
 * Drives a player bike in Unity: each frame it reads two touch zones and the device tilt, sets
 * wheel torque toward a target speed, plays boost or stunt animations, and slides the bike
 * sideways within a fixed lane. FireButoon and StuntButoon turn touches into Fire_Btn and
 * Stunt_Btn, which Update reads in the same frame; OnGUI draws the buttons and spends the limited
 * counts nS and sS. Triggers refill boost, forward events to other objects by SendMessage, or land
 * hits on enemies. Crash handlers set game_over once; most also swap in a ragdoll that the camera
 * follows and slow time, which a coroutine later restores.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BikeControl:MonoBehaviour{

public  GUIStyle nosLab;
public	GUIStyle  nosStyle;
public	GUIStyle  stuntStyle;
/// <summary>
/// nS and sS are the remaining boost and stunt presses; Start sets both to 2, and OnGUI clears
/// en_nS or en_sS when a count reaches 0, which the touch handlers then copy into Fire_Btn or
/// Stunt_Btn.
/// </summary>
public	int  nS;
public	int  sS;
public	bool  en_nS ;
public	bool  en_sS;
/// <summary>
/// When false, OnGUI draws nothing; PauEnable and PauDisable switch it.
/// </summary>
public	bool en_Pause;
public	int  pos_x  =  200;
public	int  pos_y  =  200;
public	AudioClip  punchSound;
public	AudioClip  kickSound;
public	GameObject  health_left;
public	GameObject  health_right;
public	GameObject  score;
public	GameObject  gameOver;
public	float  LeftSensorLength  =  5f;
public	float  RightSensorLength  =  5f;
public	WheelCollider  wheel_front;
public	WheelCollider  wheel_back;
public	Texture[]  Rider_Tex;
public	Texture[]  bike1_Tex;
public	Texture[]  bike2_Tex;
public	GameObject[]  nos_;
public	float  tilt_speed;
public	Animator  anim;
public	Animator  anim_biker;
/// <summary>
/// speed_ becomes max_speed while boosting and norm_speed otherwise; Update compares the km/h speed
/// against it to choose drive torque or light braking.
/// </summary>
public	float  max_speed  =  220;
public	float  norm_speed  =  140;
public	float  brake_torq  =  500;
public	float  speed_;
public	float  tilt_max  =  30;
public	GameObject  rg_doll; 
public	GameObject  rg_doll_rigid;
public	GameObject  cur_body_hide;
public	SmoothFollow  maincam;
public	Blur  blu;
public	GameControl  game_control;
public	bool  game_over;
public	float  m_torq  =  1050;
public	bool  start_;
public	bool  en_right;
public	bool  en_left;
public	bool  en_punchSound;
public	bool  en_kickSound;
public	bool  en_left_trig;
public	bool  en_right_trig;
public	AudioClip eng_start;
public	AudioClip eng_drive;
public	AudioClip crash_clip;
public	AudioSource cheer;
public	bool cheer_;
/// <summary>
/// Cycles 1, 2, 3, 4, then back to 1, once per stunt that reaches the Action state; it is written
/// to the animator's "special" integer.
/// </summary>
private	int  special_action =  1;
public	Texture  help_;
public	Texture  help_1;
/// <summary>
/// Target rotation for tilt: only z carries over between FixedUpdate calls, while x and y are
/// copied from the transform each step.
/// </summary>
private	Vector3  euler  =  new  Vector3(0,180,0);
public	bool  help_bool;
/// <summary>
/// a.x is the sideways speed in units per second, set in Update from tilt and applied through
/// MovePosition.
/// </summary>
public	Vector3  a;
private	float  speed_cur;
private	float  cash_time =  0;

public	GUIStyle  text_ ;
public	GUIStyle  boost_btn ;
public	GUIStyle  stunt_btn ;
public	GUIStyle  punch_btn ;
public	GUIStyle  kick_btn ;
public	GUIStyle  shoot_btn ;

public GUIStyle  meeter_ ;
public GUIStyle meeter_km ;
public GUIStyle ammo_style;
/// <summary>
/// Boost percentage from 0 to 100: pickups add 35, capped at 100, and holding boost drains 10 per
/// second, so one pickup lasts 3.5 seconds.
/// </summary>
public	float  boost_amoutn;

public	GameObject  showcash_anim ;
public	GameObject  showcash_anim10 ;
public	GameObject  showcash_anim15 ;
public	bool  hit_left ;
public	bool  hit_right ;

public AudioSource ohNo;
public AudioSource ammo_collect;
public AudioSource nitros_;

private	float  fingerDownTime  ;
public	int  tapCount  ;
public	float  tapTimeWindow  ;
public	Rect  touchZone  ;
public	bool  touchPad  ;
/// <summary>
/// -1 means no finger currently owns the boost zone.
/// </summary>
public	int  lastFingerId  =  -1;
public	float  tapTimeDelta  =  0.3f;
	
public	bool  Fire_Btn;
public	bool  Fire_Btn_down;

/// <summary>
/// 1280 by 800 reference resolution used for the GUI scale matrix and the punch and kick rects.
/// </summary>
public float Swidth;
public Vector2 ratio ;
public	float  Sheight ;		


public	int  StunttapCount ;
public	float  StunttapTimeWindow;
public	Rect  StunttouchZone ;
public	bool  StunttouchPad ;
public	int  StuntlastFingerId  =  -1;
public	float  StunttapTimeDelta  =  0.3f ;

public	bool  Stunt_Btn;
public	bool  Stunt_Btn_down;



/// <summary>
/// hit_ 2 handles the right zombie and 1 the left; each side acts only while its en_ flag is set
/// and clears it, so one enable scores once and plays its sound at most once.
/// </summary>
public virtual void HitZombie(int hit_){
if(hit_ == 2){
	if(en_right){	
		health_right.SendMessage("Death");
		health_right.SendMessage("Chay");
		if(en_kickSound){
			audio.PlayOneShot(kickSound,1);
			en_kickSound = false;
			}
		score.SendMessage("Score");
		en_right = false;
	}
}else if(hit_ == 1){
	if(en_left){
		health_left.SendMessage("Death");
		health_left.SendMessage("Chay");
		if(en_punchSound){
			audio.PlayOneShot(punchSound,1);
			en_punchSound = false;
			}
		score.SendMessage("Score");
		en_left = false;
	}
}
}
public virtual void Start(){
	nS = 2;
	sS = 2;
en_Pause = true;
en_nS = true;
en_sS = true;
	// Brings time back to normal, since a crash leaves it at 0.4 and helpPause sets it to 0.
	Time.timeScale = 1 ;
	gameOver = GameObject.Find("GameOver");
	// Clears the keys that the crash paths set to 1.
	PlayerPrefs.SetInt("gameOver",0);
	PlayerPrefs.SetInt("death",0);
		speed_ = norm_speed;
		// Gives the bike a small forward z velocity before the torque logic takes over.
		Vector3 velocity = rigidbody.velocity;
		velocity.z = 1.2f;
		rigidbody.velocity = velocity;

		anim = GetComponent<Animator>();
		// Every sound check in this class treats Sound_state 0 as sound on.
		if(PlayerPrefs.GetInt("Sound_state",0)==0)
		StartCoroutine(BikeEngine());
		start_ = true;

}
public virtual void FixedUpdate(){
	

		Vector3 acc = Input.acceleration;
		// euler.z moves 20% toward the lean target each step; with acc.x 0.5 and tilt_max 30 the
		// target is 15 degrees, so from 0 it reaches 3 degrees first.
		euler.z = Mathf.Lerp(euler.z,acc.x * tilt_max,0.2f);
		euler.x = gameObject.transform.eulerAngles.x;
		euler.y = gameObject.transform.eulerAngles.y;

		var rotation = Quaternion.Euler(euler);
	transform.rotation = Quaternion.Lerp(transform.rotation,rotation,0.9f);
		
}
/// <summary>
/// WaitForSeconds runs on scaled time, so the 8 seconds stretch if timeScale is below 1; afterwards
/// time is frozen until something resets it.
/// </summary>
public virtual IEnumerator helpPause(){
	yield return new WaitForSeconds(8);
	help_bool =  true;
	audio.Pause();
	Time.timeScale = 0;

}
public virtual void showhelp(){
	if(help_bool == false)
	help_bool =  true;
	else
	help_bool =  false;
}
public virtual IEnumerator BikeEngine(){
	yield return new WaitForSeconds(1.3f);
	yield return new WaitForSeconds(3);
	}
public virtual void Update(){

	// Zombies are looked up by clone name every frame until found, because they are spawned later.
	if(health_left == null)
	health_left = GameObject.Find("LeftZombie2(Clone)");
	if(health_right == null)
	health_right = GameObject.Find("RightZombie1(Clone)");


	// After a crash the bike stays braked and the camera and blur return to their normal settings.
	if(game_over == true){
		wheel_back.brakeTorque = 4000;
		wheel_front.motorTorque = 0;
		rigidbody.angularVelocity = Vector3.zero;
		maincam.distance_set = 3;
		maincam.cam_depth = 60;
		blu.blurSize = 0;
		blu.enabled = false;
	
}else{
	if(cash_time > 0)
	cash_time -= Time.deltaTime;
 	 // Touches are processed first so the button flags read below belong to this frame.
 	 StuntButoon();
	FireButoon();
	if(!audio.isPlaying && game_over == false && help_bool == false)
	audio.Play();

	// Converts m/s to km/h; 30 m/s gives 108.
	float speed = rigidbody.velocity.magnitude*3.6f;
	speed_cur = speed; 
	Vector3 tilt = Input.acceleration;
	// Tilt is scaled by 4 and normalized once longer than 1, so a quarter tilt already gives full
	// lean.
	tilt = tilt * 4;
	if(tilt.sqrMagnitude>1){
	tilt.Normalize();
	}
	if(speed<120){
	// Below 120 km/h the lean is scaled by speed over norm_speed; at 70 km/h with norm_speed 140 a
	// lean of 0.8 becomes 0.4, and a.x then rounds 0.4 × 15 to 6.
	tilt.x = tilt.x*speed/norm_speed;
	}
	a.x = Mathf.Round(tilt.x*15);


///################################################## Fire Button

	if(anim.GetBool("crash") == false){
		// Boost needs the button held, the ride started and charge left; the front wheel then gets
		// 1.5 times the normal torque.
		if(Fire_Btn == true && start_ == true && boost_amoutn > 0){

				boost_amoutn -= Time.deltaTime*10;
			anim.SetInteger("special",25);
				speed_ = max_speed;
			
			wheel_back.brakeTorque = 0;
			
			wheel_front.motorTorque = 1.5f*m_torq;
			maincam.distance_set = 4;
			maincam.cam_depth = 90;
			blu.enabled = true;
			blu.blurSize = 0.2f;
		}else{
				// Outside boost, resets the engine pitch and stops the nitro sound only if the
				// pitch differs from 1.
				if(audio.pitch != 1){
				audio.pitch = 1;
					if(PlayerPrefs.GetInt("Sound_state",0)==0)
					nitros_.Stop();
				}
	}
	   
			// Simple speed hold: torque while below speed_, otherwise a light brake of 10 on both
			// wheels and no torque.
			if(speed <speed_ && start_ == true ){
				wheel_back.brakeTorque = 0;
				wheel_front.brakeTorque = 0;
				wheel_front.motorTorque = 1*m_torq;
		   
			}else{
		   
						wheel_back.brakeTorque = 10;
						wheel_front.brakeTorque = 10;
						wheel_front.motorTorque = 0;
			}

			
			
	
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.DriveStart"))
			start_ = true;

		// cheer_ makes special_action advance only once per stunt, on the first frame the Action
		// state is seen.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action") && cheer_ == true){
			cheer_ =  false;
			if(special_action < 4)
			special_action ++;
			else
			special_action = 1;
			}
				if(Fire_Btn == false && Stunt_Btn == true){
				if(special_action <= 4)
				anim.SetInteger("special",special_action);
					maincam.distance_set = 3;
					maincam.cam_depth = 60;
					blu.blurSize = 0;
					blu.enabled = false;

				// cheer_ is armed only before the Action state begins, which pairs each stunt
				// press with one advance.
				if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action"))
				cheer_ = true;
				}else if(Fire_Btn == false || boost_amoutn <=0){
					maincam.distance_set = 3;
					maincam.cam_depth = 60;
					blu.blurSize = 0;
					blu.enabled = false;

					// "special" and "Hit" are reset only while the animator is outside driveloop.
					if(anim.GetInteger("special") !=0 || anim.GetInteger("Hit") !=0)
					if(!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.driveloop")){
					anim.SetInteger("special",0);
					anim.SetInteger("Hit",0);
					}
					wheel_back.motorTorque = 0;
					speed_ = norm_speed;
					anim.SetFloat("speed",0);
				}
///#########################################Fire Button END

				Vector3 angles = transform.eulerAngles;
				// Yaw is forced to 180 every frame so the bike never turns off its lane.
				angles.y = 180;
				transform.eulerAngles = angles;

				Vector3 movedt = new 
					Vector3(gameObject.transform.position.x+Time.deltaTime*a.x,
					        gameObject.transform.position.y ,
					        gameObject.transform.position.z );
				// Keeps the bike within x of ±9.5.
				movedt.x = Mathf.Clamp(movedt.x,-9.5f,9.5f);
				
				rigidbody.MovePosition (movedt);
				

	}
	}
}

public virtual void OnGUI(){
if(en_Pause == true){
if(game_over  ==  true ){
	return;
	}
// GUI.Button reports a click on release, so each press of the boost zone spends one of nS.
if(GUI.Button(touchZone,boost_amoutn.ToString("F0")+"%",boost_btn)){
if(en_nS){
nS--;
if(nS <= 0){
en_nS = false;
Fire_Btn = false;
}
}
}

if(GUI.Button(StunttouchZone,string.Empty,stunt_btn)){
if(en_sS){
sS--;
if(sS <= 0){
	en_sS = false;
	Stunt_Btn = false;
	}
}
}

// Controls drawn from here on are scaled from 1280 by 800; the two zones above use raw pixels,
// matching the touch positions they are tested against.
AutoResize((int)Swidth,(int)Sheight);

// RepeatButton returns true every frame it is held, so "Hit" is set to 1 for punch or 2 for kick
// continuously.
if(GUI.RepeatButton(new Rect(Swidth-138-138-20,Sheight-138-50,138,136),string.Empty,punch_btn)){
	anim.SetInteger("Hit",1);
}


if(GUI.RepeatButton(new Rect(Swidth-138-20,Sheight-138-138-20,138,136),string.Empty,kick_btn)){
		anim.SetInteger("Hit",2);
		}

GUI.Label(new Rect(10+50+98,Screen.height-8,100,100),sS.ToString(),stuntStyle);
}
}
public static  void  AutoResize(int screenWidth , int screenHeight){
// A 1920 by 1200 screen gives a scale of 1.5 on both axes.
Vector2  ratio_ = new Vector2(Screen.width/(float)screenWidth,Screen.height/(float)screenHeight);
GUI.matrix  = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3(ratio_.x,ratio_.y,1));

}

public virtual void OnTriggerEnter(Collider obj){
	if(obj.gameObject.tag.Equals("Ammo") && PlayerPrefs.GetInt("Sound_state",0) == 0)
		ammo_collect.Play();
	// With 80 boost a pickup makes 115, which is capped to 100; at 100 the pickup adds nothing.
	if(obj.gameObject.tag.Equals("Boost") && boost_amoutn < 100){
	boost_amoutn += 35;
		if(boost_amoutn >100)
		boost_amoutn = 100;
	}

// Spawner objects are looked up by name on each trigger and told to enable their effect.
if(obj.gameObject.tag.Equals("Bus"))
GameObject.Find("Instantiation").SendMessage("Dest_Enable");
if(obj.gameObject.tag.Equals("CarTrig"))
GameObject.Find("Instantiation_reverse").SendMessage("Dest_Inver_Enable");


if(obj.gameObject.tag.Equals("Health")){

	gameObject.SendMessage("health_up");
}

}

/// <summary>
/// hit_left and hit_right each arm one strike that OnTriggerStay consumes.
/// </summary>
public virtual void HitEnemyLeft(){
	hit_left = true;
}public virtual void HitEnemyLeftFalse(){
	hit_left = false;
}
public virtual void HitEnemyRight(){
	hit_right = true;
}public virtual void HitEnemyRightFalse(){
	hit_right = false;
}

public  virtual void  OnTriggerStay(Collider ob){
	if(ob.gameObject.tag.Equals("Enemy")){
	// Enemies whose name contains "Car" are skipped; an enemy at or right of the bike's x is
	// struck by a left hit and one at or left of it by a right hit.
	if(!ob.gameObject.name.Contains("Car")){
	if(ob.gameObject.transform.position.x >= gameObject.transform.position.x && hit_left == true){
		hit_left = false;
		ob.gameObject.SendMessage("GetHit");
	}else if(ob.gameObject.transform.position.x <= gameObject.transform.position.x && hit_right == true){
		hit_right = false;
		ob.gameObject.SendMessage("GetHit");
	}
	}
	}
	// Touching a hurdle trigger crashes the bike and sets the death key.
	if(ob.gameObject.tag.Equals("hurdle"))
	{
	GetHit();
	PlayerPrefs.SetInt("death",1);
	}
}
public  virtual void GetHit(){

// The game_over check makes the crash run only once, however many hits follow.
if(game_over == false){
		if(PlayerPrefs.GetInt("Sound_state",0)==0 && game_over == false){
		audio.loop = false;
		audio.volume = 1;
		audio.clip = crash_clip;
		audio.Play();
		}
		PlayerPrefs.SetInt("gameOver",1);
		gameOver.SendMessage("GameOver");
		game_over = true;
		cur_body_hide.active = false;
		rg_doll.active = true;
		maincam.target = rg_doll_rigid.transform;
		rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		// The impulse scales with the last measured speed; at 100 km/h it is 8000 along z for both
		// ragdoll and bike.
		rg_doll_rigid.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur,ForceMode.Impulse);
		gameObject.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur,ForceMode.Impulse);
		// SetGameOver restores time after 4 scaled seconds, about 10 real seconds at 0.4.
		Time.timeScale = 0.4f;
		StartCoroutine(SetGameOver());
		anim.SetBool("crash",true);
		}
	}

public  virtual void GetHitLeft(){
	if(game_over == false){
		if(PlayerPrefs.GetInt("Sound_state",0)==0 && game_over == false){
			audio.loop = false;
			audio.volume = 1;
			audio.clip = crash_clip;
			audio.Play();
			}
		PlayerPrefs.SetInt("gameOver",1);
		gameOver.SendMessage("GameOver");
		game_over = true;
		cur_body_hide.active = false;
		rg_doll.active = true;
		maincam.target = rg_doll_rigid.transform;
		rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		// Same crash sequence as GetHit, but the push is toward negative x.
		rg_doll_rigid.rigidbody.AddForce(new Vector3(-80,0,0)*speed_cur,ForceMode.Impulse);
		gameObject.rigidbody.AddForce(new Vector3(-80,0,0)*speed_cur,ForceMode.Impulse);
		Time.timeScale = 0.4f;
		StartCoroutine(SetGameOver());
		anim.SetBool("crash",true);
	}
}
	

	
	public  virtual void GetHitRight(){
	if(game_over == false){
		if(PlayerPrefs.GetInt("Sound_state",0)==0 && game_over == false){
			audio.loop = false;
			audio.volume = 1;
			audio.clip = crash_clip;
			audio.Play();
			}
		PlayerPrefs.SetInt("gameOver",1);
		gameOver.SendMessage("GameOver");
		game_over = true;
		cur_body_hide.active = false;
		rg_doll.active = true;
		maincam.target = rg_doll_rigid.transform;
		rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		// Same crash sequence, pushing toward positive x.
		rg_doll_rigid.rigidbody.AddForce(new Vector3(80,0,0)*speed_cur,ForceMode.Impulse);
		gameObject.rigidbody.AddForce(new Vector3(80,0,0)*speed_cur,ForceMode.Impulse);
		Time.timeScale = 0.4f;
		StartCoroutine(SetGameOver());
		anim.SetBool("crash",true);
	}
}
/// <summary>
/// Unlike GetHit, this path uses continuous force instead of an impulse.
/// </summary>
public   virtual 	void  OnCollisionEnter(Collision ob){

	// Triggered only by SideHurdle or Enemy tags.
	if(ob.gameObject.tag.Equals("SideHurdle") || ob.gameObject.tag.Equals("Enemy")){
	if(game_over == false){
		if(PlayerPrefs.GetInt("Sound_state",0)==0 && game_over == false){
		audio.loop = false;
		audio.volume = 1;
		audio.clip = crash_clip;
		audio.Play();
		}
		PlayerPrefs.SetInt("gameOver",1);
		gameOver.SendMessage("GameOver");
		game_over = true;
		cur_body_hide.active = false;
		rg_doll.active = true;
		maincam.target = rg_doll_rigid.transform;
		rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
		gameObject.rigidbody.velocity = Vector3.zero;
		gameObject.rigidbody.angularVelocity = Vector3.zero;
		rg_doll_rigid.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur,ForceMode.Force);
		gameObject.rigidbody.AddForce(new Vector3(0,0,80)*speed_cur,ForceMode.Force);
		Time.timeScale = 0.4f;
		StartCoroutine(SetGameOver());
		anim.SetBool("crash",true);
		}
	}
}
public  virtual 	IEnumerator  SetGameOver(){
	yield return new WaitForSeconds(1);
	yield return new WaitForSeconds(3);
	// Both waits use scaled time, so at 0.4 the reset comes about 10 real seconds after the crash.
	Time.timeScale = 1;
}
public   virtual 	void  OnCollisionStay(Collision ob){
// This path sets the crash flags without audio or ragdoll, and because game_over becomes true, the
// fuller crash handlers no longer run.
if(ob.gameObject.tag.Equals("Hurdle") && game_over == false){
		game_over =  true;
		game_control.gameOver = true;
		anim.SetBool("crash",true);
		}
	}
/// <summary>
/// Tracks a single finger over the boost zone; Fire_Btn stays true while that finger is held and
/// boost uses remain (en_nS), and clears when it ends or is cancelled.
/// </summary>
public virtual  void  FireButoon(){
foreach(Touch  touch  in  Input.touches){
bool  isInsideZone  =  false;

Vector2  touchPos = touch.position;
        // Touch positions start at the bottom left, while Rect coordinates start at the top left,
        // so y is flipped before testing.
        touchPos.y = Screen.height - touchPos.y;
	if (touchZone.Contains (touchPos))
	isInsideZone = true;



		// A finger inside the zone that is not the current owner takes ownership and is counted as
		// a tap.
		if (isInsideZone && (lastFingerId == -1 || lastFingerId != touch.fingerId)) {
			lastFingerId = touch.fingerId;
			if(tapTimeWindow > 0) {
				tapCount ++; 
			}else{
				tapCount  =  1;
				tapTimeWindow = tapTimeDelta;
			}
			
			if(touch.phase == TouchPhase.Began)
			Fire_Btn_down = true;
		
		}else{
		// This flag is rewritten for every touch, so the last touch in the list decides its value.
		Fire_Btn_down = false;
		}

		if(lastFingerId == touch.fingerId){
			if(	touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
			Fire_Btn =false;
			Fire_Btn_down = false;
			lastFingerId = -1;
			
			}else{
			// While the owner finger is held, Fire_Btn follows en_nS, so it stays false once the
			// presses run out.
			Fire_Btn = en_nS;
			}

		}
	
	}

}

public virtual void  Awake(){
	Swidth = 1280;
	Sheight = 800;
	ratio.x = Screen.width  / Swidth;
	ratio.y = Screen.height / Sheight;
	// Both sizes use ratio.x to keep the buttons' aspect; at 1920 wide the boost zone is 318 by
	// 264 pixels in the bottom left, with the stunt zone stacked above it.
	touchZone = new Rect(10, Screen.height-(176 * ratio.x) - 10 , 212 * ratio.x, 176 * ratio.x);	
	StunttouchZone = new Rect(10, Screen.height - (195 * ratio.x) -(195 * ratio.x) - 20, 212 * ratio.x, 195 * ratio.x);
}
/// <summary>
/// Same finger ownership logic as FireButoon, applied to the stunt zone and its own fields.
/// </summary>
public virtual void  StuntButoon(){
foreach (Touch touch in Input.touches) {
		bool isInsideZone = false;
		
		Vector2 touchPos = touch.position;
	        touchPos.y = Screen.height - touchPos.y;
		if (StunttouchZone.Contains (touchPos))
	    isInsideZone = true;
		
		if (isInsideZone && (StuntlastFingerId == -1 || StuntlastFingerId != touch.fingerId)) {
		StuntlastFingerId = touch.fingerId;
			if(StunttapTimeWindow > 0) {
					StunttapCount ++; 
					}else{
					StunttapCount  =  1;
					StunttapTimeWindow = StunttapTimeDelta;
					}
				
			if(touch.phase == TouchPhase.Began)
			Stunt_Btn_down = true;
		
			}else{
			Stunt_Btn_down = false;
			}

		if(StuntlastFingerId == touch.fingerId){
			if(	touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				Stunt_Btn =false;
				Stunt_Btn_down = false;
				StuntlastFingerId = -1;
			
			}else{
				Stunt_Btn = en_sS;
			}

		}	

}

}

/// <summary>
/// Enables a left zombie hit in HitZombie and allows its punch sound once.
/// </summary>
public virtual void  En_Left_True(){
	en_left = true;
	en_punchSound = true;


}
/// <summary>
/// Enables a right zombie hit and allows its kick sound once.
/// </summary>
public virtual void  En_Right_True(){
	en_right = true;
	en_kickSound = true;
}
public  virtual 	void  En_Left_False(){
	en_left = false;
	en_kickSound = true;
}
public 	virtual void  En_Right_False(){
	en_right = false;
}public 	virtual void  RagDeath(){
	GetHit();

}
public virtual void PauEnable(){
	en_Pause = true;
}
public virtual void PauDisable(){
	en_Pause = false;
}

}
