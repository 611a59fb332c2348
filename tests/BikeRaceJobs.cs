/*
 * Plays the bike race scene (build index 2) and the debug scene (index 6) through the shared Play
 * helpers, checking the race screen, riding, combat, crashes, zombie movement and the debug log.
 * Each test loads its scene with Start, drives it with simulated touches, taps, tilt and "send"
 * messages, and reads back objects, PlayerPrefs, drawn GUI and log lines. Bike and Race look their
 * components up again on every read, so they still work after a scene reload. Hold is the finger
 * helper that the ride test uses for its screen zones.
 */
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the bike race and the debug helpers, played from their scenes.</summary>
public class BikeRaceJobs : Play
{
	/// <summary>
	/// Looks the bike up by name on every access, so a reload of scene 2 inside a test yields the
	/// new bike and not a destroyed one.
	/// </summary>
	static BikeControl Bike => GameObject.Find("bike_0").GetComponent<BikeControl>();
	static GameControl Race => Part<GameControl>("GameOver");

	/// <summary>Holds a finger on a point, checking the game while it is held.</summary>
	static void Hold(float x, float y, float seconds, System.Action whileHeld = null)
	{
		// Counts 60 steps per second, as Until does: Hold for 0.5 s is one Began step, 30
		// Stationary steps and one Ended step, with whileHeld run after the Stationary steps while
		// the finger is still down.
		Host.Finger(x, y, TouchPhase.Began);
		Host.Step();
		for (int i = 0; i < seconds * 60; i++)
		{
			Host.Finger(x, y, TouchPhase.Stationary);
			Host.Step();
		}
		whileHeld?.Invoke();
		Host.Finger(x, y, TouchPhase.Ended);
		Host.Step();
	}

	[Fact]
	public void RaceScreen_RidesTheSavedBike_ShowsCash_PausesAndEnds_OffersSignIn()
	{
		// Bike_Num 1 makes the race show bike_1 and hide bike_0.
		PlayerPrefs.SetInt("Bike_Num", 1);
		Start(2);
		Assert.True(Obj("bike_1").activeInHierarchy);
		Assert.False(Obj("bike_0").activeInHierarchy);
		Wait(1);
		Assert.Equal(Obj("bike_1").transform, Part<SmoothFollow>("Main Camera").target);
		// The follow camera must settle about 3 units behind the bike, within 0.5, after one
		// second.
		Assert.Equal(Obj("bike_1").transform.position.z - 3, Obj("Main Camera").transform.position.z, 0.5f);
		Assert.Equal("0", Label("cash_"));

		// The sign-in offer is shown at the start of the race; accepting logs one request and
		// hides it.
		Assert.True(Shows("lb_tex"));
		Tap("yes_btn");
		Assert.Equal(1, Count("[signin] sign-in requested"));
		Assert.False(Shows("lb_tex"));

		Do("key escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("pause_bg") && Shows("menu_btn") && Shows("retry_btn") && Shows("resume_btn"));
		Assert.Equal(1, Count("[ads] banner shown at top"));
		Tap("resume_btn");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Count("[ads] banner hidden"));
		Tap("pause_btn");
		Assert.True(Race.pause_);
		// Retry reloads scene 2, so the level log line appears twice: once from Start and once
		// from the retry.
		Tap("retry_btn");
		Wait(0.6f);
		Assert.Equal(2, Count("[level] 2 game_bikeRace"));

		Wait(2);
		Do("send bike_1 GetHitLeft");
		Assert.True(Race.gameOver);
		// The distance is derived as z / 200 and shown with no decimals: a bike at z = 400 gives
		// "2 km", and the same value is kept as HighScore.
		float distance = Obj("bike_1").transform.position.z / 200;
		Assert.True(Shows("gameover_bg"));
		Assert.Equal(distance.ToString("F0") + " km", Label("textStyle"));
		Assert.Equal(distance, PlayerPrefs.GetFloat("HighScore"), 0.1f);
		Tap("menu_btn");
		Wait(1.5f);
		Assert.Equal("game_menu_scene", Host.LevelName);
		// Going back to the menu does not log a second sign-in request.
		Assert.Equal(1, Count("[signin] sign-in requested"));
	}

	[Fact]
	public void Ride_TiltSteersInsideTheRoad_BoostAndStuntZonesWork_ButtonsCountDown()
	{
		Start(2);
		// Declining the sign-in offer clears it before riding.
		Tap("no_btn");
		Wait(1);
		Do("tilt 0.5", "wait 2");
		// Tilt moves the bike sideways only until x reaches 9.5 or -9.5, so a longer tilt ends at
		// the road edge.
		Assert.Equal(9.5f, Bike.transform.position.x, 0.01f);
		Do("tilt -0.5", "wait 4");
		Assert.Equal(-9.5f, Bike.transform.position.x, 0.01f);
		Do("tilt 0");

		float boost = Bike.boost_amoutn;
		// Holding the lower-left point (100, 700) for one second boosts: top speed, blur, camera
		// distance 4 and depth 90 while held, about 10 boost spent and nS set to 1.
		Hold(100, 700, 1, () =>
		{
			Assert.Equal(Bike.max_speed, Bike.speed_);
			Assert.True(Part<Blur>("Main Camera").enabled);
			Assert.Equal(4, Bike.maincam.distance_set);
			Assert.Equal(90, Bike.maincam.cam_depth);
		});
		Assert.Equal(boost - 10, Bike.boost_amoutn, 0.5f);
		Assert.Equal(1, Bike.nS);
		Wait(0.1f);
		Assert.False(Part<Blur>("Main Camera").enabled);
		Assert.Equal(60, Bike.maincam.cam_depth);

		Animator anim = Obj("bike_0").GetComponent<Animator>();
		// Holding (100, 480) starts a stunt; each entry into the Action state steps the "special"
		// integer from 1 to 2 to 3.
		Hold(100, 480, 0.5f, () =>
		{
			Assert.Equal(1, anim.GetInteger("special"));
			Do("anim bike_0 \"Base Layer.Action\"");
			Assert.Equal(2, anim.GetInteger("special"));
			Do("anim bike_0 Base Layer.driveloop", "anim bike_0 \"Base Layer.Action\"");
			Assert.Equal(3, anim.GetInteger("special"));
		});
		Assert.Equal(1, Bike.sS);
		// A tap on the stunt point clears sS.
		Do("click 100 480");
		Assert.Equal(0, Bike.sS);
		// After a second boost nS is back to 0 and neither en_sS nor en_nS is set, so the third
		// hold gives only norm_speed and a last stunt hold leaves special at 0.
		Hold(100, 700, 1, () => Assert.Equal(Bike.max_speed, Bike.speed_));
		Assert.Equal(0, Bike.nS);
		Assert.False(Bike.en_sS || Bike.en_nS);
		Hold(100, 700, 1, () => Assert.Equal(Bike.norm_speed, Bike.speed_));
		Hold(100, 480, 0.5f, () => Assert.Equal(0, anim.GetInteger("special")));
	}

	[Fact]
	public void Combat_AHitKillsTheZombieInReach_PlaysItsSound_AddsCash_AndHitsAnEnemyInReach()
	{
		Start(2);
		GameObject left = GameObject.Find("LeftZombie2(Clone)");
		// The first HitZombie on the enabled left side adds one Cash, plays the punch sound and
		// sets the zombie's en_spawn; a second hit adds nothing.
		Do("send bike_0 En_Left_True", "send bike_0 HitZombie 1");
		Assert.Equal(1, Pref("Cash"));
		Assert.Equal(Bike.punchSound, Obj("bike_0").GetComponent<AudioSource>().lastOneShot);
		Assert.True(left.GetComponent<leftZombieRoadInstant>().en_spawn);
		Do("send bike_0 HitZombie 1");
		Assert.Equal(1, Pref("Cash"));
		Wait(1.1f);
		// Unity's overloaded == reports the zombie as null once it is destroyed about a second
		// after the hit.
		Assert.True(left == null);
		Assert.Equal(320, Bike.health_left.transform.position.z);

		GameObject right = GameObject.Find("RightZombie1(Clone)");
		Do("send bike_0 HitEnemyLeft");
		// HitEnemyLeft sets the right zombie's en_spawn within 5 s, clears hit_left, and adds no
		// Cash.
		Until(() => right.GetComponent<rightZombieRoadInstant>().en_spawn, 5);
		Assert.False(Bike.hit_left);
		Wait(1.1f);
		Assert.True(right == null);
		Assert.Equal(1, Pref("Cash"));
	}

	[Fact]
	public void Crash_AHurdleThrowsTheRider_SlowsTime_AndEndsTheRace()
	{
		Start(2);
		// Riding on from the start reaches a hurdle within 20 s; the crash slows time to 0.4,
		// shows the ragdoll, and points the camera at it.
		Until(() => Bike.game_over, 20);
		Assert.Equal(0.4f, Time.timeScale);
		Assert.True(Bike.rg_doll.activeInHierarchy);
		Assert.False(Bike.cur_body_hide.activeInHierarchy);
		Assert.Equal(Bike.rg_doll_rigid.transform, Bike.maincam.target);
		Assert.True(Bike.rg_doll_rigid.rigidbody.velocity.z > 10);
		Assert.Equal(1, Pref("death"));
		Assert.True(Race.gameOver);
		Wait(0.1f);
		Assert.True(Shows("gameover_bg"));
		Assert.Equal(1, Count("[unityads] game-over ad shown"));
		string distance = Label("textStyle");
		// After 10 s time runs at full speed again while the game-over distance label stays
		// unchanged.
		Wait(10);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(distance, Label("textStyle"));

		Start(2);
		Wait(1);
		// A box tagged SideHurdle placed 20 ahead of the bike is enough to end the race and store
		// gameOver = 1.
		GameObject side = new GameObject("side") { tag = "SideHurdle" };
		side.transform.position = Obj("bike_0").transform.position + new Vector3(0, 0, 20);
		side.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		Until(() => Bike.game_over, 5);
		Assert.True(Race.gameOver);
		Assert.Equal(1, Pref("gameOver"));
		Wait(10.1f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Zombies_PatrolAcrossTheRoad_JumpAheadAtARightBox_AndTheLookAtKeepsOnlyItsYaw()
	{
		Start(2);
		Transform left = GameObject.Find("LeftZombie2(Clone)").transform;
		Transform right = GameObject.Find("RightZombie1(Clone)").transform;
		Wait(7);
		Assert.True(left.position.x < -2.5f);
		Assert.True(right.position.x > 2.5f);
		// The left zombie stays at z 120 for the first 7 s, then jumps 100 ahead to z 220 within
		// 2.5 s, and afterwards crosses more than 0.9 in x over 2 s.
		Assert.Equal(120, left.position.z);
		Wait(2.5f);
		Assert.Equal(220, left.position.z);
		Wait(1);
		float x = left.position.x;
		Wait(2);
		Assert.True(left.position.x > x + 0.9f);

		// The head turns only around y: pitch and roll stay 0 and yaw is atan2(3, 10), about 16.7
		// degrees.
		Vector3 look = Obj("ZombieHead").transform.eulerAngles;
		Assert.Equal(0, look.x, 0.01f);
		Assert.Equal(0, look.z, 0.01f);
		Assert.Equal(System.Math.Atan2(3, 10) * 180 / System.Math.PI, look.y, 0.1f);
	}

	[Fact]
	public void DebugHelpers_LogTheDistanceAheadAndTheDigitsOfTheCounter()
	{
		// Scene 6 logs its debug values as soon as it is loaded and drawn.
		Start(6);
		Assert.Contains("[log] 8.5", Host.Log);
		Assert.Contains("[log] 3", Host.Log);
	}
}
