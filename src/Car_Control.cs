/*
 * Drives a player vehicle: each frame Update reads touch zones, arrow keys or device tilt, adjusts
 * a scalar speed and writes it into the Rigidbody velocity along the forward axis, then tilts the
 * body and wheels, clamps lateral position, adds to the score and counts side passes by
 * raycasting. Timed boost and shield power-ups come from pickups in OnTriggerEnter or from flags
 * on the shared gameplayGUI component. While one is active, crash handling is suspended until
 * EndBoost or EndShield clears them. Fast collisions call GameOver, which freezes the car and,
 * after a short timer, pauses the game and hands control to the GUI. Start must run before Update,
 * because gui_script and rb are looked up there.
 */
using System;

[Serializable]
public class Car_Control : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// When true, Update also reads the arrow keys through PC_Controls, and Accelerometer reads the
	/// Horizontal axis instead of device acceleration.
	/// </summary>
	public bool isPC;

	/// <summary>
	/// Body transform whose world rotation Accelerometer sets each frame from pitch, yaw and roll.
	/// </summary>
	public UnityEngine.Transform Vehicle;

	public UnityEngine.Transform Wheels;

	public UnityEngine.GameObject cameraObj;

	public UnityEngine.GameObject FX_pickup_coin;

	public UnityEngine.GameObject FX_pickup_bolt;

	public UnityEngine.GameObject Fx_TurboBoost;

	public UnityEngine.GameObject FxSpeed_color;

	public UnityEngine.GameObject FxSpeedFrontTurbo;

	public UnityEngine.GameObject FX_pickup_shield;

	public UnityEngine.GameObject FxShield_front;

	public UnityEngine.GameObject FxShield;

	public UnityEngine.GameObject Fx_TurboBoost_green;

	public UnityEngine.GameObject FxSpeedFrontTurbo_green;

	public UnityEngine.GameObject Fx_TurboBoost_red;

	public UnityEngine.GameObject FxSpeedFrontTurbo_red;

	public UnityEngine.GameObject FxShield_front_red;

	public UnityEngine.GameObject FxShield_red;

	/// <summary>
	/// Each element is spun about its x axis by currentSpeed degrees per frame in
	/// WheelTransformRotation.
	/// </summary>
	public UnityEngine.Transform[]  Wheel_transform;

	/// <summary>
	/// Set from the saved Select_Car value in TopSpeed; the race button only adds speed while the
	/// integer currentSpeed is below it.
	/// </summary>
	public float topSpeed;

	/// <summary>
	/// Lower bound for braking and coasting; VehicleMinimumSpeed pushes speed back up once
	/// currentSpeed falls below minSpeed - 1, which is 11.5 with the default.
	/// </summary>
	public float minSpeed = 12.5f;

	/// <summary>
	/// Truncated magnitude of rb.velocity, read back every frame; all speed thresholds in this
	/// class compare against it.
	/// </summary>
	public int currentSpeed;

	/// <summary>
	/// These four factors are added to or subtracted from speed once per frame, not scaled by
	/// Time.deltaTime.
	/// </summary>
	public float BrakeFactor = 1f;

	public float RaceFactor = 0.1f;

	public float DecelerationFactor = 0.1f;

	public float AccelerationFactor = 0.15f;

	/// <summary>
	/// -1 means no finger owns the brake zone; otherwise it holds the fingerId that keeps the brake
	/// pressed.
	/// </summary>
	public int Brake_FingerId = -1;

	public int Race_FingerId = -1;

	public bool isBrake_Btn_down;

	public bool isRace_Btn_down;

	/// <summary>
	/// Lateral steering multiplier; FoothPathLimits sets it to 0 at the road edges and back to 50
	/// otherwise.
	/// </summary>
	public float axoSpeed = 50f;

	public float Vehicle_direction;

	public float vehicle_position;

	public UnityEngine.GUIStyle label_1;

	/// <summary>
	/// GUI-space rectangle with its origin at the top-left, which is why touch y is flipped before
	/// testing.
	/// </summary>
	public UnityEngine.Rect BrakeZone;

	public UnityEngine.Rect RaceZone;

	/// <summary>
	/// Screen size relative to the 1280x800 reference layout used for the button zones.
	/// </summary>
	public UnityEngine.Vector2 ratio;

	public float tilt_UD;

	public float tilt_LR;

	public float Rotate_LR;

	/// <summary>
	/// Scalar speed written into rb.velocity along transform.forward; currentSpeed is the physics
	/// result read back from it.
	/// </summary>
	public float speed;

	/// <summary>
	/// Makes OnJerkReduceSpeed act only once until FoothPathLimits clears it with the car back
	/// inside the ±8 band.
	/// </summary>
	public bool isreduce_speed;

	public UnityEngine.Rigidbody rb;

	public bool isNotTopSpeed;

	/// <summary>
	/// Seconds since GameOver enabled the timer; past 0.8 s Update pauses the game.
	/// </summary>
	public float time_interval;

	public float Shield_interval;

	public bool isEnable_Time;

	public object Player_car;

	public float displayspeed;

	public bool gameover;

	public bool isAccident;

	public gameplayGUI gui_script;

	public traffic_fwd traffic_script;

	public coin_pack_instantiation Coin_Script;

	public bool isNotHitting;

	public UnityEngine.GUIStyle raceBtn;

	public UnityEngine.GUIStyle brakeBtn;

	public float coin_count;

	/// <summary>
	/// Bolts collected toward the next boost; reaching 2 starts a standard boost and resets it to
	/// 0.
	/// </summary>
	public float Boost_count;

	public bool isPowerBoost_car;

	public bool isPowerShield_car;

	public UnityEngine.RaycastHit hit;

	public UnityEngine.Vector3 dir;

	public int scoreTemp;

	public bool isfront;

	public bool isback;

	public int overtake;

	public int undertake;

	/// <summary>
	/// z offsets from the car position for the front (zf) and back (zb) ray origins in
	/// CalculateDist.
	/// </summary>
	public float zf;

	public float zb;

	public float length;

	private UnityEngine.Vector3 euler = new UnityEngine.Vector3(0f, 0f, 0f);

	private UnityEngine.Vector3 euler_wheels = new UnityEngine.Vector3(0f, 0f, 0f);

	public UnityEngine.Vector3 accelerator;

	public bool isBoost;

	public bool isShield;

	/// <summary>
	/// Seconds the current boost has run; one counter shared by all three boost tiers.
	/// </summary>
	public float Boost_interval;

	/// <summary>
	/// Lets only one coin pickup at a time wait to hide the coin effect.
	/// </summary>
	public bool is_true;

	public bool isPickup_coin;

	public float car_HitCount;

	/// <summary>
	/// True while a blink coroutine chain runs, so Update starts at most one at a time.
	/// </summary>
	public bool isTwinkle_Boost;

	public bool isTwinkle_Shield;

	public bool isScore;

	public float _Score;

	public int Player_Score;

	/// <summary>
	/// Hits absorbed during a super or mega shield; reaching 1 or 15 respectively ends it.
	/// </summary>
	public float ShieldHit;

	public bool isCount;

	/// <summary>
	/// True from a protected trigger hit on a "back" object until any trigger exit; it stops
	/// OnCollisionEnter from counting the same car a second time.
	/// </summary>
	public bool isTriggerCount;

	public virtual void Awake()
	{
		ratio = new UnityEngine.Vector2(UnityEngine.Screen.width / 1280f, UnityEngine.Screen.height / 800f);
		// Both zones are squares of 134 reference pixels scaled by ratio.x. At 1920x1200, ratio is
		// (1.5, 1.5), the side is 201, RaceZone starts at (1719, 999), and BrakeZone's x is 1920 -
		// 1920 = 0, so it sits bottom-left.
		BrakeZone = new UnityEngine.Rect(UnityEngine.Screen.width - 1280f * ratio.x, UnityEngine.Screen.height - 134 * ratio.x, 134f * ratio.x, 134f * ratio.x);
		RaceZone = new UnityEngine.Rect(UnityEngine.Screen.width - 134f * ratio.x, UnityEngine.Screen.height - 134 * ratio.x, 134f * ratio.x, 134f * ratio.x);
		// Hover textures show while the GUI button is hovered or pressed; normal ones otherwise.
		raceBtn.hover.background = UnityEngine.Resources.Load("Race_2") as UnityEngine.Texture2D;
		raceBtn.normal.background = UnityEngine.Resources.Load("Race_1") as UnityEngine.Texture2D;
		brakeBtn.hover.background = UnityEngine.Resources.Load("Brake_2") as UnityEngine.Texture2D;
		brakeBtn.normal.background = UnityEngine.Resources.Load("Brake_1") as UnityEngine.Texture2D;
	}

	public virtual void Start()
	{
		// Both components must sit on the object tagged gameplaygui; Update reads and writes
		// gui_script every frame.
		gui_script = UnityEngine.GameObject.FindWithTag("gameplaygui").GetComponent<gameplayGUI>();
		Coin_Script = UnityEngine.GameObject.FindWithTag("gameplaygui").GetComponent<coin_pack_instantiation>();
		rb = GetComponent<UnityEngine.Rigidbody>();
		// topSpeed depends on the car chosen in saved preferences, so it is fixed for the scene.
		TopSpeed();
	}

	public virtual void Update()
	{
		if (UnityEngine.Time.timeScale == 0f)
		{
			return;
		}
		// After GameOver, the car waits 0.8 s. Then it offers a video continue if watchCount is at
		// most 1; otherwise it flags game over.
		if (isEnable_Time)
		{
			time_interval += UnityEngine.Time.deltaTime;
			if (time_interval > 0.8f)
			{
				if (gui_script.watchCount <= 1)
				{
					gui_script.isWatchVideo = true;
				}
				else
				{
					gui_script.isWatchVideo = false;
					gui_script.isgameover = true;
				}
				UnityEngine.Time.timeScale = 0f;
				time_interval = 0f;
			}
		}
		// Continue after a crash: the camera re-targets, the accident and timer are cleared, and a
		// standard boost starts, so the car resumes at boost speed.
		if (gui_script.isRestart_Boost)
		{
			gui_script.isRestart_Boost = false;
			UnityEngine.GameObject.Find("Main Camera").SendMessage("setTarget");
			isAccident = false;
			isEnable_Time = false;
			time_interval = 0f;
			isback = false;
			isPowerBoost_car = true;
			isBoost = true;
		}
		if (gui_script.isPowerBoost_gui || isPowerBoost_car)
		{
			FxSpeed_color.SetActive(true);
			// BoostSpeed resets speed every frame, so race or brake changes made later in the
			// frame last only until the next frame.
			BoostSpeed();
			rb.velocity = transform.forward * speed;
			// Each tier blinks its effects in the 2 s before its end. Standard blinks from 7 to 9
			// s and ends at 10; super ends at 15; mega ends at 25.
			Boost_interval += UnityEngine.Time.deltaTime;
			if (isBoost)
			{
				Fx_TurboBoost.SetActive(true);
				FxSpeedFrontTurbo.SetActive(true);
				if (Boost_interval > 7f && Boost_interval < 9f)
				{
					// isTwinkle_Boost is cleared about 0.3 s after the blink starts, so during the
					// window the effects flicker off roughly every 0.3 s.
					if (!isTwinkle_Boost)
					{
						isTwinkle_Boost = true;
						StartCoroutine(Twinkle_Boost());
					}
				}
				else if (Boost_interval >= 10f)
				{
					EndBoost();
				}
			}
			if (gui_script.isSuperBoost)
			{
				Fx_TurboBoost_green.SetActive(true);
				FxSpeedFrontTurbo_green.SetActive(true);
				if (Boost_interval > 12f && Boost_interval < 14f)
				{
					if (!isTwinkle_Boost)
					{
						isTwinkle_Boost = true;
						StartCoroutine(Twinkle_Boost());
					}
				}
				else if (Boost_interval >= 15f)
				{
					EndBoost();
				}
			}
			if (gui_script.isMegaBoost)
			{
				Fx_TurboBoost_red.SetActive(true);
				FxSpeedFrontTurbo_red.SetActive(true);
				if (Boost_interval > 22f && Boost_interval < 24f)
				{
					if (!isTwinkle_Boost)
					{
						isTwinkle_Boost = true;
						StartCoroutine(Twinkle_Boost());
					}
				}
				else if (Boost_interval >= 25f)
				{
					EndBoost();
				}
			}
		}
		// The standard shield is timed like the standard boost. Super ends after one absorbed hit
		// and mega after 15, with no time limit.
		if (gui_script.isPowerShield_gui || isPowerShield_car)
		{
			if (isShield)
			{
				FxShield.SetActive(true);
				FxShield_front.SetActive(true);
				gui_script.play_Shield_ON = true;
				Shield_interval += UnityEngine.Time.deltaTime;
				if (Shield_interval > 7f && Shield_interval < 9f)
				{
					if (!isTwinkle_Shield)
					{
						isTwinkle_Shield = true;
						StartCoroutine(Twinkle_Shield());
					}
				}
				else if (Shield_interval >= 10f)
				{
					EndShield();
				}
			}
			if (gui_script.isSuperShield)
			{
				FxShield.SetActive(true);
				FxShield_front.SetActive(true);
				if (ShieldHit >= 1f)
				{
					EndShield();
				}
			}
			if (gui_script.isMegaShield)
			{
				FxShield_red.SetActive(true);
				FxShield_front_red.SetActive(true);
				if (ShieldHit >= 15f)
				{
					EndShield();
				}
			}
		}
		if (isAccident)
		{
			// After an accident the velocity is pinned to zero every frame, and all driving logic
			// below is skipped.
			rb.velocity = UnityEngine.Vector3.zero;
		}
		else
		{
			// Truncation: a velocity of 12.9 gives 12; the displayed speed is doubled to 24.
			currentSpeed = (int)rb.velocity.magnitude;
			displayspeed = currentSpeed * 2;
			gui_script.display_speed = displayspeed;
			// Distance is z/300 rounded toward zero to a multiple of 0.1. With z = 1000, 3.333 -
			// 0.0333 gives 3.3.
			gui_script.display_distance = transform.position.z / 300f - transform.position.z / 300f % 0.1f;
			VehicleMinimumSpeed();
			// Accelerometer runs before the touch loop and PC_Controls, so its pitch uses the
			// button state from the previous frame.
			Accelerometer();
			if (isPC)
			{
				PC_Controls();
			}
			// Accelerometer has already translated the car sideways; this clamp is the hard wall
			// at ±8.5, outside the ±8 band where steering stops.
			UnityEngine.Vector3 clampedPosition = transform.position;
			clampedPosition.x = UnityEngine.Mathf.Clamp(transform.position.x, -8.5f, 8.5f);
			transform.position = clampedPosition;
			// A finger that lands in a zone claims it. The owning finger keeps the button down
			// until the touch ends or is cancelled, even if it slides out of the zone.
			for (int i = 0; i < UnityEngine.Input.touchCount; i++)
			{
				UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
				bool isInsideRaceZone = false;
				UnityEngine.Vector2 position = touch.position;
				// Touch positions have their origin at the bottom-left, and GUI rects at the
				// top-left.
				position.y = UnityEngine.Screen.height - position.y;
				if (RaceZone.Contains(position))
				{
					isInsideRaceZone = true;
				}
				// A different finger entering the zone takes over ownership from the current one.
				if (isInsideRaceZone && (Race_FingerId == -1 || Race_FingerId != touch.fingerId))
				{
					Race_FingerId = touch.fingerId;
				}
				if (Race_FingerId == touch.fingerId)
				{
					if (touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled)
					{
						isRace_Btn_down = false;
						Race_FingerId = -1;
					}
					else
					{
						isRace_Btn_down = true;
					}
				}
				bool isInsideBrakeZone = false;
				if (BrakeZone.Contains(position))
				{
					isInsideBrakeZone = true;
				}
				if (isInsideBrakeZone && (Brake_FingerId == -1 || Brake_FingerId != touch.fingerId))
				{
					Brake_FingerId = touch.fingerId;
				}
				if (Brake_FingerId == touch.fingerId)
				{
					if (touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled)
					{
						isBrake_Btn_down = false;
						Brake_FingerId = -1;
					}
					else
					{
						isBrake_Btn_down = true;
					}
				}
			}
			// Pressing both buttons brakes.
			if (isBrake_Btn_down && isRace_Btn_down)
			{
				isRace_Btn_down = false;
			}
			if (isRace_Btn_down)
			{
				// Speed rises RaceFactor per frame, about 6 units per second at 60 fps with the
				// default 0.1, and never during a standard boost.
				if (!isBoost && currentSpeed < topSpeed)
				{
					speed += RaceFactor;
					rb.velocity = transform.forward * speed;
				}
			}
			else if (isBrake_Btn_down && !isBoost && currentSpeed > minSpeed)
			{
				// Braking removes BrakeFactor per frame, and only while currentSpeed is above
				// minSpeed.
				speed -= BrakeFactor;
				rb.velocity = transform.forward * speed;
			}
			// These steps use currentSpeed measured at the start of this frame.
			WheelTransformRotation();
			Deceleration();
			Score();
			CalculateDist();
		}
	}

	/// <summary>
	/// Casts side rays left and right from two points offset along z by zf and zb, 1 unit above the
	/// car. An object tagged "front" and one tagged "back", each within 3 units, make a pass: left
	/// side counts overtake, right side undertake. The isfront and isback flags persist across
	/// frames and are shared by both sides until a pair completes.
	/// </summary>
	public virtual void CalculateDist()
	{
		UnityEngine.Vector3 left = transform.TransformDirection(UnityEngine.Vector3.left);
		UnityEngine.Vector3 right = transform.TransformDirection(UnityEngine.Vector3.right);
		float x = transform.position.x;
		float y = transform.position.y + 1f;
		UnityEngine.Vector3 frontRayStart = new UnityEngine.Vector3(x, y, transform.position.z + zf);
		UnityEngine.Vector3 backRayStart = new UnityEngine.Vector3(x, y, transform.position.z + zb);
		UnityEngine.Debug.DrawRay(frontRayStart, left * 4f, UnityEngine.Color.black);
		UnityEngine.Debug.DrawRay(backRayStart, left * 4f, UnityEngine.Color.black);
		// Short-circuit: when the front ray hits, the back ray is not cast, and hit holds
		// whichever ray succeeded.
		if (UnityEngine.Physics.Raycast(frontRayStart, left, out hit, 4f) || UnityEngine.Physics.Raycast(backRayStart, left, out hit, 4f))
		{
			if (hit.collider.tag == "front" && hit.distance <= 3f)
			{
				isfront = true;
			}
			if (hit.collider.tag == "back" && hit.distance <= 3f)
			{
				isback = true;
			}
			if (isfront && isback)
			{
				overtake++;
				isfront = false;
				isback = false;
			}
		}
		UnityEngine.Debug.DrawRay(frontRayStart, right * 4f, UnityEngine.Color.black);
		UnityEngine.Debug.DrawRay(backRayStart, right * 4f, UnityEngine.Color.black);
		// The right front ray reaches only 1.2 units, so the 3-unit distance test matters only for
		// the back ray on this side.
		if (UnityEngine.Physics.Raycast(frontRayStart, right, out hit, 1.2f) || UnityEngine.Physics.Raycast(backRayStart, right, out hit, 4f))
		{
			if (hit.collider.tag == "front" && hit.distance <= 3f)
			{
				isfront = true;
			}
			if (hit.collider.tag == "back" && hit.distance <= 3f)
			{
				isback = true;
			}
			if (isfront && isback)
			{
				undertake++;
				isfront = false;
				isback = false;
			}
		}
	}

	public virtual void WheelTransformRotation()
	{
		for (int i = 0; i < Wheel_transform.Length; i++)
		{
			// Rotation is per frame: at currentSpeed 30 each wheel turns 30 degrees every frame.
			Wheel_transform[i].Rotate(UnityEngine.Vector3.right * currentSpeed);
		}
	}

	public virtual void VehicleMinimumSpeed()
	{
		// With minSpeed 12.5, this adds 0.15 per frame whenever the integer speed is 11 or less.
		if (!isAccident && currentSpeed < minSpeed - 1f)
		{
			speed += AccelerationFactor;
			rb.velocity = transform.forward * speed;
		}
	}

	public virtual void Deceleration()
	{
		// Coasting: with no button held and no standard boost, speed drops DecelerationFactor per
		// frame down toward minSpeed.
		if (!isBrake_Btn_down && !isRace_Btn_down && currentSpeed > minSpeed && !isBoost)
		{
			speed -= DecelerationFactor;
			rb.velocity = transform.forward * speed;
		}
	}

	public virtual void Accelerometer()
	{
		// Input is sampled only while isHeadStart is set; otherwise accelerator keeps its last
		// value.
		if (gui_script.isHeadStart)
		{
			if (isPC)
			{
				accelerator.x = UnityEngine.Input.GetAxis("Horizontal");
			}
			else
			{
				accelerator = UnityEngine.Input.acceleration;
			}
		}
		// On PC only x is written, so the vector is (x,0,0) and normalizing turns any axis value
		// into -1, 0 or 1. An axis of 0.3 steers fully right. On devices, x becomes the tilt's
		// share of the unit gravity direction.
		accelerator.Normalize();
		Vehicle_direction = accelerator.x;
		vehicle_position = transform.position.x;
		FoothPathLimits();
		// Inside ±8, roll and yaw follow tilt: tilt_LR 5 and x 0.5 give a 5 degree roll. Outside,
		// they ease back to zero. The roll rate of 150*deltaTime reaches 1 at 150 fps or slower,
		// which snaps roll to zero.
		if (vehicle_position < 8f && vehicle_position > -8f)
		{
			euler.z = tilt_LR * accelerator.x * 2f;
			euler.y = Rotate_LR * accelerator.x * 2f;
			euler_wheels.y = Rotate_LR * accelerator.x * 2f;
		}
		else
		{
			euler.y = UnityEngine.Mathf.Lerp(euler.y, 0f, UnityEngine.Time.deltaTime * 10f);
			euler_wheels.y = UnityEngine.Mathf.Lerp(euler_wheels.y, 0f, UnityEngine.Time.deltaTime * 10f);
			euler.z = UnityEngine.Mathf.Lerp(euler.z, 0f * tilt_LR, UnityEngine.Time.deltaTime * 150f);
		}
		// Accelerating pitches the nose up toward -tilt_UD. In the narrow bands 15-17, 25-27,
		// 40-42 and 60-62 the target is 4 degrees smaller, giving a brief dip. Braking above
		// minSpeed pitches forward to tilt_UD.
		if (isRace_Btn_down)
		{
			if (currentSpeed < topSpeed)
			{
				if (currentSpeed >= 15 && currentSpeed <= 17)
				{
					euler.x = UnityEngine.Mathf.Lerp(euler.x, -tilt_UD + 4f, UnityEngine.Time.deltaTime * 2f);
				}
				else if (currentSpeed >= 25 && currentSpeed <= 27)
				{
					euler.x = UnityEngine.Mathf.Lerp(euler.x, -tilt_UD + 4f, UnityEngine.Time.deltaTime * 2f);
				}
				else if (currentSpeed >= 40 && currentSpeed <= 42)
				{
					euler.x = UnityEngine.Mathf.Lerp(euler.x, -tilt_UD + 4f, UnityEngine.Time.deltaTime * 2f);
				}
				else if (currentSpeed >= 60 && currentSpeed <= 62)
				{
					euler.x = UnityEngine.Mathf.Lerp(euler.x, -tilt_UD + 4f, UnityEngine.Time.deltaTime * 2f);
				}
				else
				{
					euler.x = UnityEngine.Mathf.Lerp(euler.x, -tilt_UD, UnityEngine.Time.deltaTime * 2f);
				}
			}
			else
			{
				euler.x = UnityEngine.Mathf.Lerp(euler.x, 0f, UnityEngine.Time.deltaTime * 2f);
			}
		}
		else if (isBrake_Btn_down)
		{
			if (currentSpeed > minSpeed)
			{
				euler.x = UnityEngine.Mathf.Lerp(euler.x, tilt_UD, UnityEngine.Time.deltaTime * 2f);
			}
			else
			{
				euler.x = UnityEngine.Mathf.Lerp(euler.x, 0f, UnityEngine.Time.deltaTime * 2f);
			}
		}
		else
		{
			euler.x = UnityEngine.Mathf.Lerp(euler.x, 0f, UnityEngine.Time.deltaTime * 2f);
		}
		UnityEngine.Quaternion bodyRotation = UnityEngine.Quaternion.Euler(euler);
		// The 0.9 factor moves the world rotation 90% of the way to the target each frame.
		Vehicle.transform.rotation = UnityEngine.Quaternion.Lerp(Vehicle.transform.rotation, bodyRotation, 0.9f);
		UnityEngine.Quaternion wheelsRotation = UnityEngine.Quaternion.Euler(euler_wheels);
		// Wheels interpolate from the root transform's rotation, not their own, so they settle 90%
		// of the way between the root and the yaw target.
		Wheels.transform.rotation = UnityEngine.Quaternion.Lerp(transform.rotation, wheelsRotation, 0.9f);
		// Lateral step in local x: x = 1, deltaTime 0.02 and axoSpeed 50 move 1 unit per frame;
		// axoSpeed is 0 when pushing outward past ±8.
		transform.Translate(accelerator.x * UnityEngine.Time.deltaTime * axoSpeed, 0f, 0f);
	}

	public virtual void FoothPathLimits()
	{
		// Steering only stops when the car is past the edge and pushing outward; steering back
		// inward restores the full multiplier.
		if (vehicle_position > 8f && Vehicle_direction > 0f)
		{
			axoSpeed = 0f;
			// Snapping to 8 keeps the value inside the crash-sound band below. For example, at x =
			// 8.3 steering right, axoSpeed becomes 0 and the crash sound plays.
			vehicle_position = 8f;
		}
		else if (vehicle_position < -8f && Vehicle_direction < 0f)
		{
			axoSpeed = 0f;
			vehicle_position = -8f;
		}
		else
		{
			axoSpeed = 50f;
		}
		if (vehicle_position >= 8f && vehicle_position <= 8.5f)
		{
			gui_script.play_LoCrash = true;
			UnityEngine.MonoBehaviour.print("left hit");
		}
		else if (vehicle_position <= -8f && vehicle_position >= -8.5f)
		{
			gui_script.play_LoCrash = true;
			UnityEngine.MonoBehaviour.print("right hit");
		}
		// The two flags are cleared only while the car is inside ±8, which re-arms
		// OnJerkReduceSpeed after the car leaves an edge.
		if (vehicle_position >= 8f)
		{
			return;
		}
		if (vehicle_position <= -8f)
		{
			return;
		}
		isNotTopSpeed = false;
		isreduce_speed = false;
	}

	public virtual void OnJerkReduceSpeed()
	{
		isNotTopSpeed = true;
		// Example: currentSpeed 40 with minSpeed 12.5 exceeds 22.5, so speed becomes 30. Further
		// calls are ignored until isreduce_speed is cleared.
		if (currentSpeed > minSpeed + 10f && currentSpeed <= topSpeed && !isreduce_speed)
		{
			speed = currentSpeed - 10;
			isreduce_speed = true;
		}
	}

	public virtual void PC_Controls()
	{
		// Keys set both flags every frame; the touch loop that follows can still set them to true.
		if (UnityEngine.Input.GetKey("up"))
		{
			isRace_Btn_down = true;
		}
		else
		{
			isRace_Btn_down = false;
		}
		if (UnityEngine.Input.GetKey("down"))
		{
			isBrake_Btn_down = true;
		}
		else
		{
			isBrake_Btn_down = false;
		}
	}

	/// <summary>
	/// Unity runs this IEnumerator as a coroutine, so the waits below delay only this pickup's
	/// follow-up. Without any power-up, a "back" hit above speed 40 ends the game, and one below 40
	/// only plays a sound. Exactly 40 does neither.
	/// </summary>
	public virtual System.Collections.IEnumerator OnTriggerEnter(UnityEngine.Collider other)
	{
		if (!gui_script.isPowerShield_gui && !isPowerShield_car && !gui_script.isPowerBoost_gui && !isPowerBoost_car)
		{
			if (other.gameObject.tag == "back")
			{
				if (currentSpeed < 40)
				{
					gui_script.play_LoCrash = true;
				}
				if (currentSpeed > 40)
				{
					GameOver();
				}
			}
			// In mode 2, touching any "front" trigger ends the game.
			if (UnityEngine.PlayerPrefs.GetInt("Select_mode") == 2 && other.gameObject.tag == "front")
			{
				GameOver();
			}
		}
		// With a power-up active, the hit is counted here once through HitCount, and
		// isTriggerCount blocks a second count in OnCollisionEnter.
		if ((gui_script.isPowerShield_gui || isPowerShield_car || gui_script.isPowerBoost_gui || isPowerBoost_car) && other.gameObject.tag == "back")
		{
			UnityEngine.MonoBehaviour.print("OnTriggerEnter");
			isTriggerCount = true;
			isCount = true;
			HitCount();
		}
		if (other.gameObject.tag == "coin_Normal")
		{
			// Coins are saved to PlayerPrefs at once: a normal coin adds 1, a special one 5.
			coin_count = UnityEngine.PlayerPrefs.GetInt("coin_count");
			coin_count += 1f;
			UnityEngine.PlayerPrefs.SetInt("coin_count", (int)coin_count);
			gui_script.play_Coin = true;
			isPickup_coin = true;
		}
		else if (other.gameObject.tag == "coin_Special")
		{
			coin_count = UnityEngine.PlayerPrefs.GetInt("coin_count");
			coin_count += 5f;
			UnityEngine.PlayerPrefs.SetInt("coin_count", (int)coin_count);
			gui_script.play_Coin = true;
			isPickup_coin = true;
		}
		if (isPickup_coin && other.gameObject.tag.StartsWith("coin_"))
		{
			FX_pickup_coin.SetActive(true);
			other.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(other.gameObject, 2f);
			// Only the first coin in a 0.3 s window schedules hiding the effect; later coins in
			// that window just keep it visible.
			if (!is_true)
			{
				is_true = true;
				yield return new UnityEngine.WaitForSeconds(0.3f);
				FX_pickup_coin.SetActive(false);
				is_true = false;
				isPickup_coin = false;
			}
		}
		if (other.gameObject.tag == "Boost")
		{
			gui_script.play_BoostPickup = true;
			FX_pickup_bolt.SetActive(true);
			UnityEngine.Object.Destroy(other.gameObject);
			// The bolt counts only after the 0.5 s effect; every second bolt starts a standard
			// boost.
			yield return new UnityEngine.WaitForSeconds(0.5f);
			FX_pickup_bolt.SetActive(false);
			Boost_count += 1f;
			gui_script.BoostCount = Boost_count;
			UnityEngine.MonoBehaviour.print("Boost : " + Boost_count);
			if (Boost_count >= 2f)
			{
				isPowerBoost_car = true;
				isBoost = true;
				Boost_count = 0f;
				gui_script.play_Boost_ON = true;
				gui_script.play_Rock = true;
			}
		}
		else if (other.gameObject.tag == "Shield")
		{
			gui_script.play_ShieldPickup = true;
			FX_pickup_shield.SetActive(true);
			UnityEngine.Object.Destroy(other.gameObject);
			yield return new UnityEngine.WaitForSeconds(0.5f);
			FX_pickup_shield.SetActive(false);
			// A shield pickup starts the standard 10 s timed shield after the effect ends.
			isShield = true;
			isPowerShield_car = true;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		// Any trigger exit clears the flag, re-enabling collision counting.
		isTriggerCount = false;
	}

	/// <summary>
	/// Plays the off sound, hides the effects 0.2 s later and chains OFF_BoostParticles, which
	/// shows them again 0.1 s after that. The tier is chosen with isBoost checked first.
	/// </summary>
	public virtual System.Collections.IEnumerator Twinkle_Boost()
	{
		gui_script.play_Boost_OFF = true;
		yield return new UnityEngine.WaitForSeconds(0.2f);
		FxSpeed_color.SetActive(false);
		if (isBoost)
		{
			Fx_TurboBoost.SetActive(false);
			FxSpeedFrontTurbo.SetActive(false);
		}
		else if (gui_script.isSuperBoost)
		{
			Fx_TurboBoost_green.SetActive(false);
			FxSpeedFrontTurbo_green.SetActive(false);
		}
		else if (gui_script.isMegaBoost)
		{
			Fx_TurboBoost_red.SetActive(false);
			FxSpeedFrontTurbo_red.SetActive(false);
		}
		StartCoroutine(OFF_BoostParticles());
	}

	public virtual System.Collections.IEnumerator OFF_BoostParticles()
	{
		yield return new UnityEngine.WaitForSeconds(0.1f);
		FxSpeed_color.SetActive(true);
		if (isBoost)
		{
			Fx_TurboBoost.SetActive(true);
			FxSpeedFrontTurbo.SetActive(true);
		}
		else if (gui_script.isSuperBoost)
		{
			Fx_TurboBoost_green.SetActive(true);
			FxSpeedFrontTurbo_green.SetActive(true);
		}
		else if (gui_script.isMegaBoost)
		{
			Fx_TurboBoost_red.SetActive(true);
			FxSpeedFrontTurbo_red.SetActive(true);
		}
		// Clearing this lets Update start the next blink while still inside the warning window.
		isTwinkle_Boost = false;
	}

	public virtual System.Collections.IEnumerator Twinkle_Shield()
	{
		yield return new UnityEngine.WaitForSeconds(0.2f);
		// Standard and super shields share the blue effects; mega uses the red ones.
		if (isShield || gui_script.isSuperShield)
		{
			FxShield.SetActive(false);
			FxShield_front.SetActive(false);
		}
		else if (gui_script.isMegaShield)
		{
			FxShield_red.SetActive(false);
			FxShield_front_red.SetActive(false);
		}
		StartCoroutine(OFF_ShieldParticles());
	}

	public virtual System.Collections.IEnumerator OFF_ShieldParticles()
	{
		yield return new UnityEngine.WaitForSeconds(0.1f);
		if (isShield || gui_script.isSuperShield)
		{
			FxShield.SetActive(true);
			FxShield_front.SetActive(true);
		}
		else if (gui_script.isMegaShield)
		{
			FxShield_red.SetActive(true);
			FxShield_front_red.SetActive(true);
		}
		isTwinkle_Shield = false;
	}

	public virtual void OnCollisionEnter(UnityEngine.Collision col)
	{
		// Without a power-up, hitting a "Car" sets that car's traffic_fwd minSpeed to 0. It then
		// applies the same 40 threshold as trigger hits.
		if (!gui_script.isPowerShield_gui && !isPowerShield_car && !gui_script.isPowerBoost_gui && !isPowerBoost_car && col.gameObject.tag == "Car")
		{
			UnityEngine.MonoBehaviour.print("car");
			traffic_script = col.gameObject.GetComponent<traffic_fwd>();
			traffic_script.minSpeed = 0f;
			if (currentSpeed < 40)
			{
				gui_script.play_LoCrash = true;
			}
			if (currentSpeed > 40)
			{
				GameOver();
			}
		}
		// With a power-up active, each car hit outside a trigger contact counts as destroyed, and
		// also as a shield hit for super or mega. This is what ends a super shield on the first
		// hit.
		if ((gui_script.isPowerShield_gui || isPowerShield_car || gui_script.isPowerBoost_gui || isPowerBoost_car) && col.gameObject.tag == "Car" && !isTriggerCount)
		{
			UnityEngine.MonoBehaviour.print("OnCollisionEnter : " + isTriggerCount);
			car_HitCount += 1f;
			UnityEngine.MonoBehaviour.print("car_HitCount : " + car_HitCount);
			gui_script.cars_destroyed = car_HitCount;
			if (gui_script.isSuperShield || gui_script.isMegaShield)
			{
				ShieldHit += 1f;
				UnityEngine.MonoBehaviour.print("ShieldHit : " + ShieldHit);
			}
		}
	}

	public virtual void GameOver()
	{
		gui_script.stop_Engine = true;
		gui_script.play_HiCrash = true;
		isEnable_Time = true;
		// The camera receives currentSpeed before it is zeroed below, so this call must stay ahead
		// of the reset.
		UnityEngine.GameObject.Find("Main Camera").SendMessage("removeTarget", currentSpeed);
		isAccident = true;
		speed = 0f;
		currentSpeed = 0;
	}

	public virtual void OnGUI()
	{
		// The button results are ignored; presses are read from the touch loop in Update using the
		// same rects.
		UnityEngine.GUI.Button(RaceZone, string.Empty, raceBtn);
		UnityEngine.GUI.Button(BrakeZone, string.Empty, brakeBtn);
		UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(new UnityEngine.Vector3(0f, 0f, 0f), UnityEngine.Quaternion.identity, new UnityEngine.Vector3(UnityEngine.Screen.width / 1280f, UnityEngine.Screen.height / 800f, 1f));
	}

	public virtual void Score()
	{
		// Hysteresis: scoring starts above 15 and stops below 15, while exactly 15 keeps the
		// current state. A stopping frame still scores. For example, 100 frames at speed 50 add 40
		// points.
		if (!isScore && currentSpeed > 15)
		{
			isScore = true;
		}
		if (isScore)
		{
			if (currentSpeed < 15)
			{
				isScore = false;
			}
			if (currentSpeed > 40)
			{
				_Score += 0.4f;
			}
			else
			{
				_Score += 0.2f;
			}
		}
		Player_Score = (int)UnityEngine.Mathf.Abs(_Score);
		gui_script.PlayerScore = Player_Score;
		gui_script.Collected_Coins = UnityEngine.PlayerPrefs.GetInt("coin_count");
	}

	public virtual void HitCount()
	{
		// isCount is consumed, so one trigger entry counts at most one hit.
		if (isTriggerCount && isCount)
		{
			isCount = false;
			car_HitCount += 1f;
			UnityEngine.MonoBehaviour.print("car_HitCount : " + car_HitCount);
			gui_script.cars_destroyed = car_HitCount;
			if (gui_script.isSuperShield || gui_script.isMegaShield)
			{
				ShieldHit += 1f;
				UnityEngine.MonoBehaviour.print("ShieldHit : " + ShieldHit);
			}
		}
	}

	/// <summary>
	/// Clears every boost tier on both this object and the GUI. speed still holds the boost value,
	/// so the car leaves the boost at boost speed and then coasts down through Deceleration.
	/// </summary>
	public virtual void EndBoost()
	{
		FxSpeed_color.SetActive(false);
		Fx_TurboBoost.SetActive(false);
		FxSpeedFrontTurbo.SetActive(false);
		Fx_TurboBoost_green.SetActive(false);
		FxSpeedFrontTurbo_green.SetActive(false);
		Fx_TurboBoost_red.SetActive(false);
		FxSpeedFrontTurbo_red.SetActive(false);
		Boost_interval = 0f;
		Coin_Script.isStop_bonus = false;
		gui_script.isPowerBoost_gui = false;
		isPowerBoost_car = false;
		isBoost = false;
		gui_script.isSuperBoost = false;
		gui_script.isMegaBoost = false;
		rb.velocity = transform.forward * speed;
		gui_script.play_Boost_ON = false;
		gui_script.play_Shield_ON = false;
	}

	/// <summary>
	/// Ends any shield tier at once and resets its timer; the shield sounds are signalled through
	/// the GUI flags.
	/// </summary>
	public virtual void EndShield()
	{
		gui_script.stop_Shield_ON = true;
		gui_script.play_Shield_OFF = true;
		FxShield.SetActive(false);
		FxShield_front.SetActive(false);
		FxShield_red.SetActive(false);
		FxShield_front_red.SetActive(false);
		Shield_interval = 0f;
		Coin_Script.isStop_bonus = false;
		gui_script.isPowerShield_gui = false;
		isPowerShield_car = false;
		isShield = false;
		gui_script.isSuperShield = false;
		gui_script.isMegaShield = false;
		rb.velocity = transform.forward * speed;
	}

	public virtual void BoostSpeed()
	{
		// Select_Car 0 to 10 maps to 55 to 65, and 11 to 67, which is always 5 above TopSpeed for
		// the same car. Other values leave speed unchanged. A missing key reads as 0.
		int carVal = UnityEngine.PlayerPrefs.GetInt("Select_Car");
		if (carVal == 0)
		{
			speed = 55f;
		}
		else if (carVal == 1)
		{
			speed = 56f;
		}
		else if (carVal == 2)
		{
			speed = 57f;
		}
		else if (carVal == 3)
		{
			speed = 58f;
		}
		else if (carVal == 4)
		{
			speed = 59f;
		}
		else if (carVal == 5)
		{
			speed = 60f;
		}
		else if (carVal == 6)
		{
			speed = 61f;
		}
		else if (carVal == 7)
		{
			speed = 62f;
		}
		else if (carVal == 8)
		{
			speed = 63f;
		}
		else if (carVal == 9)
		{
			speed = 64f;
		}
		else if (carVal == 10)
		{
			speed = 65f;
		}
		else if (carVal == 11)
		{
			speed = 67f;
		}
		else
		{
			UnityEngine.MonoBehaviour.print(string.Empty);
		}
	}

	public virtual void TopSpeed()
	{
		// Select_Car 0 to 10 maps to 50 to 60, and 11 to 62; other values leave topSpeed at its
		// serialized value.
		int carVal = UnityEngine.PlayerPrefs.GetInt("Select_Car");
		if (carVal == 0)
		{
			topSpeed = 50f;
		}
		else if (carVal == 1)
		{
			topSpeed = 51f;
		}
		else if (carVal == 2)
		{
			topSpeed = 52f;
		}
		else if (carVal == 3)
		{
			topSpeed = 53f;
		}
		else if (carVal == 4)
		{
			topSpeed = 54f;
		}
		else if (carVal == 5)
		{
			topSpeed = 55f;
		}
		else if (carVal == 6)
		{
			topSpeed = 56f;
		}
		else if (carVal == 7)
		{
			topSpeed = 57f;
		}
		else if (carVal == 8)
		{
			topSpeed = 58f;
		}
		else if (carVal == 9)
		{
			topSpeed = 59f;
		}
		else if (carVal == 10)
		{
			topSpeed = 60f;
		}
		else if (carVal == 11)
		{
			topSpeed = 62f;
		}
		else
		{
			UnityEngine.MonoBehaviour.print(string.Empty);
		}
	}
}
