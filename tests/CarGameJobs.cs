/*
 * Plays the car game scenes by build index (menu 0, garage 1, mode selection 3, one-way race 4,
 * two-way race 5), starting each race through RacePlay with the prefs the garage and mode
 * selection save. Each test drives a screen as a player would, with taps, held keys, touches, tilt
 * and "send" messages, and checks PlayerPrefs, drawn GUI, component fields and log lines. The
 * tests are split over three classes that share the RacePlay helpers; static state such as
 * menuGUI_Control.isEarnCount is reset by the Play constructor before each test. Race tests
 * usually clear the eight traffic cars and place one with Ahead so that a hit, pass or pickup
 * happens at a known distance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the car game, played from its scene.</summary>
public class CarGameJobs : RacePlay
{
	[Fact]
	public void Menu_ShowsSavedCar_RequestsAds_TogglesSound_OpensGarageAndUrls_AsksBeforeQuitting()
	{
		// Index 4 shows the car_1 model, the same mapping that RaceRules.Model checks.
		PlayerPrefs.SetInt("Select_Car", 4);
		Start(0);
		GameObject car = Obj("car_1");
		Assert.True(car.activeInHierarchy);
		// The menu car drives forward more than 4 units in its first second.
		float z = car.transform.position.z;
		Wait(1);
		Assert.True(car.transform.position.z > z + 4);
		Assert.Equal(1, Count("[admob] interstitial requested"));
		Assert.Equal(1, Count("[admob] banner requested"));

		// Sound_state 1 goes with the menu music stopped and 0 with it playing.
		Tap("sound_ON");
		Assert.Equal(1, Pref("Sound_state"));
		Assert.False(Part<AudioSource>("GuiObject").isPlaying);
		Tap("sound_OFF");
		Assert.Equal(0, Pref("Sound_state"));
		Assert.True(Part<AudioSource>("GuiObject").isPlaying);

		// Each of these buttons opens one store URL, counted in the log.
		Tap("moregames");
		Tap("rate");
		Assert.Equal(1, Count("[url] https://play.google.com/store/search"));
		Assert.Equal(1, Count("[url] market://details"));

		// Escape on the menu asks before quitting; escape in the car selection goes back to the
		// menu instead.
		Do("key escape");
		Assert.True(Shows("quit_gui"));
		Tap("no");
		Assert.False(Shows("quit_gui"));
		// Leaving the menu hides the banner once.
		Tap("PlayBtn");
		Assert.Equal("game_carSelection", Host.LevelName);
		Assert.Equal(1, Count("[admob] banner hidden"));
		// A second escape on the menu shows the quit question again, and "yes" requests quit.
		Do("key escape");
		Assert.Equal("game_menu_scene", Host.LevelName);
		Do("key escape");
		Tap("yes");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void EarnCoins_AddsTwoHundredAVideo_UpToThree_AndSaysWhenNoVideoCame()
	{
		// Starts with 50 coins so that each reward can be checked against a known total.
		PlayerPrefs.SetInt("coin_count", 50);
		Start(0);
		// With no fill, the "no video" message appears between 2.3 and 2.6 s after the tap, and a
		// click at (640, 50) dismisses it without adding coins.
		Do("nofill on");
		Tap("earn_coins");
		Wait(2.3f);
		Assert.False(Shows("AdMessageNOT"));
		Wait(0.3f);
		Assert.True(Shows("AdMessageNOT"));
		Do("click 640 50");
		Assert.False(Shows("AdMessageNOT"));
		Assert.Equal(50, Pref("coin_count"));

		// With fill, each video adds 200; the count survives a trip to the garage and back, so
		// three videos give 50 + 3 × 200 = 650 and the button then hides.
		Do("nofill off");
		Tap("earn_coins");
		Tap("PlayBtn");
		Wait(0.1f);
		Tap("Back");
		Wait(0.1f);
		Assert.True(Shows("earn_coins"));
		for (int i = 0; i < 2; i++) Tap("earn_coins");
		Assert.Equal(650, Pref("coin_count"));
		Assert.False(Shows("earn_coins"));
		// Past the limit the hover button only shows a message for under 2.6 s and adds nothing.
		Tap("Hoverearn_coins");
		Assert.True(Shows("AdMessage"));
		Assert.Equal(650, Pref("coin_count"));
		Wait(2.6f);
		Assert.False(Shows("AdMessage"));
	}

	[Fact]
	public void Garage_StepsThroughCars_BuysWithEnoughCoinsOnly_AndPlaysOwnedCars()
	{
		// 2500 coins can pay for the 2000 car but not the 4000 one that follows it.
		PlayerPrefs.SetInt("coin_count", 2500);
		Start(1);
		Assert.True(Shows("red_monster") && Obj("car_0").activeInHierarchy && Shows("Play"));

		// A locked car shows its price and hides Play.
		Tap("right");
		Assert.True(Shows("ice_hurricane") && Obj("car_2").activeInHierarchy);
		Assert.False(Obj("car_0").activeInHierarchy);
		Assert.Equal("2000", Label("label_CarPrice"));
		Assert.False(Shows("Play"));
		// Buying stores the owned flag P1, takes 2000 coins, leaving 500, and selects index 1.
		Tap("Buy");
		Assert.Equal(1, Pref("P1"));
		Assert.Equal(500, Pref("coin_count"));
		Assert.Equal(1, Pref("Select_Car"));
		Assert.True(Shows("Play"));

		// With 500 coins the 4000 car cannot be bought: P2, the coins and the selection stay
		// unchanged.
		Tap("right");
		Tap("Buy");
		Assert.Equal(0, Pref("P2"));
		Assert.Equal(500, Pref("coin_count"));
		Assert.Equal(1, Pref("Select_Car"));

		// Three lefts from index 2 pass 1 and 0 and wrap to the last car, index 11; one right
		// wraps back to index 0.
		for (int i = 0; i < 3; i++) Tap("left");
		Assert.True(Shows("road_king") && Obj("car_11").activeInHierarchy);
		Tap("right");
		Assert.True(Shows("red_monster"));
		// The garage platform turns the car shown on it.
		Assert.True(Obj("platform").transform.eulerAngles.y > 0);

		// Play on an owned car opens mode selection, and Back from the garage returns to the menu.
		Tap("Play");
		Assert.Equal("game_ModeSelection", Host.LevelName);
		Start(1);
		Tap("Back");
		Assert.Equal("game_menu_scene", Host.LevelName);
	}

	[Fact]
	public void ModeSelection_SavesTheModeAndOpensItsRace_BackAndEscapeLeave()
	{
		// Each row is the control, the Select_mode it saves and the scene it opens.
		foreach (var (command, mode, level) in new[] { ("one_way", 1, "gameplay_1way"), ("two_way", 2, "gameplay_2way"),
			("Back", 0, "game_carSelection"), ("key escape", 0, "game_menu_scene") })
		{
			// DeleteAll makes Select_mode read as 0, so Back and escape are shown to leave the
			// mode unset.
			PlayerPrefs.DeleteAll();
			Start(3);
			if (command.StartsWith("key")) Do(command); else Tap(command);
			Assert.Equal(mode, Pref("Select_mode"));
			Assert.Equal(level, Host.LevelName);
		}
	}

	[Fact]
	public void RaceStart_ActivatesTheChosenCar_AndSellsAHeadStart()
	{
		// Index 5 drives the car_7 model with a top speed of 50 + 5 = 55.
		StartRace(car: 5, coins: 150);
		Assert.Equal("car_7", Car.name);
		// Only one of the twelve car models is active in the race.
		Assert.Equal(1, Enumerable.Range(0, 12).Count(i => Obj("car_" + i).activeInHierarchy));
		Assert.Equal(55, Car.topSpeed);
		Assert.True(Shows("PowerUps_gui"));

		// MegaShield costs 200, more than the 150 held, so it is refused and the head-start menu
		// stays up.
		Tap("MegaShield");
		Assert.Equal(150, Pref("coin_count"));
		Assert.True(Shows("PowerUps_gui"));
		// SuperShield costs 100, leaving 50, sets the shield and head-start flags, and closes the
		// menu.
		Tap("SuperShield");
		Assert.Equal(50, Pref("coin_count"));
		Assert.True(Hud.isSuperShield && Hud.isHeadStart);
		Assert.False(Shows("PowerUps_gui"));
	}

	[Fact]
	public void Driving_SpeedsUpToTopSpeed_Brakes_SteersInsideTheKerbs_AndCountsPasses()
	{
		StartClearRace();
		// One car is placed 3 left and one 3 right of the middle, 60 and 100 ahead, so seven
		// seconds of driving count one overtake and one undertake.
		Ahead(0, 60).transform.position = new Vector3(-3, 0.1f, 60);
		Ahead(1, 100).transform.position = new Vector3(3, 0.1f, 100);
		// Holding up for 7 s brings car 0 to its top speed, shown doubled: a speed of 50 reads
		// "100".
		Do("hold up 7");
		Assert.InRange(Car.currentSpeed, 49, 50);
		Assert.Equal((Car.currentSpeed * 2).ToString(), Label("label_speed"));
		Assert.Equal(1, Car.overtake);
		Assert.Equal(1, Car.undertake);
		Assert.Equal(Hud.display_distance.ToString(), Label("label_distance"));
		Assert.Equal(Car.Player_Score.ToString(), Label("label_coins"));

		// The passed cars are hidden so that braking and steering meet nothing.
		Obj("traffic_0").SetActive(false);
		Obj("traffic_1").SetActive(false);
		// Braking for half a second leaves the speed between 15 and 25, and steering stops between
		// 8 and 8.5 from the middle on either side.
		Do("hold down 0.5");
		Assert.InRange(Car.currentSpeed, 15, 25);
		Do("hold left 1");
		Assert.InRange(Car.transform.position.x, -8.5f, -8);
		Do("hold right 2");
		Assert.InRange(Car.transform.position.x, 8, 8.5f);
		int speed = Car.currentSpeed;
		// Touches at the lower right and lower left of the screen accelerate and brake by more
		// than 4 each.
		Do("touch 1200 730 1");
		Assert.True(Car.currentSpeed > speed + 4);
		speed = Car.currentSpeed;
		Do("touch 60 730 0.3");
		Assert.True(Car.currentSpeed < speed - 4);

		// In phone mode tilt steers, reaching the same left kerb as the key.
		Scenes.Phone = true;
		StartClearRace();
		Do("tilt -1", "wait 1");
		Assert.InRange(Car.transform.position.x, -8.5f, -8);
	}
}

public class CarGameJobs2 : RacePlay
{
	[Fact]
	public void Traffic_TakesLanesByMode_KeepsItsSpeed_AndFliesOffAProtectedPlayer()
	{
		// Mode 2 loads the two-way race; the 100 coins pay for the SuperShield tapped later.
		StartRace(mode: 2, coins: 100);
		// Lanes 1 to 5 sit at x -6 to 6; lanes 4 and 5 turn 180 degrees, so a lane 4 car stands at
		// x 3 facing back, and every car moves at 10.
		float[] laneX = { -6, -3, 0, 3, 6 };
		for (int i = 0; i < 8; i++)
		{
			traffic_fwd car = Traffic(i);
			int lane = (int)car.X_axis_position;
			Assert.Equal(laneX[lane - 1], car.transform.position.x, 0.1f);
			Assert.Equal(lane >= 4, car.isRotation);
			Assert.Equal(lane >= 4 ? 180 : 0, car.transform.eulerAngles.y, 1f);
			Assert.Equal(10, car.rb.velocity.magnitude, 0.01f);
		}
		// The shield turns a hit into the traffic car flying off, above 5 high within a second and
		// counted as destroyed.
		Tap("SuperShield");
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
		// The car is turned straight and stopped so that the player runs into it.
		traffic_fwd hit = Ahead(0, 6);
		hit.transform.rotation = Quaternion.identity;
		hit.isRotation = false;
		hit.minSpeed = 0;
		Until(() => hit.isFly, 3);
		Wait(1);
		Assert.True(hit.transform.position.y > 5);
		Assert.Equal(1, Hud.cars_destroyed);
	}

	[Fact]
	public void Pickups_SpawnAheadAtSpeed_AndCoinsAddOneOrFive()
	{
		StartClearRace();
		Vector3 p = Car.transform.position;
		// A coin pack is placed 2 ahead while the car in front is bumped, and that car's child
		// tagged back stays active.
		GameObject first = (GameObject)Object.Instantiate(Hud.GetComponent<coin_pack_instantiation>().Coin_pack, new Vector3(p.x, 0, p.z + 2), Quaternion.identity);
		Host.Step();
		traffic_fwd bumped = Ahead(0, 4.5f);
		GameObject back = Host.Objects.First(o => o.tag == "back" && o.transform.parent == bumped.transform);
		Host.Step();
		Assert.True(back.active);
		Object.Destroy(first);
		bumped.gameObject.SetActive(false);
		Host.Step();
		// Holding up makes a coin pack spawn about 100 ahead, moving at 10 along z, and steering
		// into it brings coin_count to 10.
		Host.Hold("up", true);
		Until(() => Clone("Coin_pack") != null, 20);
		GameObject pack = Clone("Coin_pack");
		Assert.Equal(Car.transform.position.z + 100, pack.transform.position.z, 2f);
		Wait(0.1f);
		Assert.Equal(new Vector3(0, 0, 10), pack.GetComponent<Rigidbody>().velocity);
		SteerTo(pack.transform.position.x);
		Until(() => Pref("coin_count") == 10, 5);
		Until(() => Clone("Boost") != null, 15);
		GameObject bolt = Clone("Boost");
		// A bolt spawns about 150 ahead; one bolt only raises Boost_count to 1 and does not boost.
		Assert.Equal(Car.transform.position.z + 150, bolt.transform.position.z, 2f);
		SteerTo(bolt.transform.position.x);
		Until(() => Car.Boost_count == 1, 5);
		Assert.False(Car.isBoost);
		Host.Hold("up", false);
	}
}

public class CarGameJobs3 : RacePlay
{
	[Fact]
	public void PowerUps_SuperBoostHoldsBoostSpeedFifteenSeconds_AndCountsCarsItDestroys()
	{
		StartRace(coins: 100);
		// SuperBoost spends all 100 coins and holds the boost speed of 55, also destroying a
		// stopped car 20 ahead.
		Tap("SuperBoost");
		Assert.Equal(0, Pref("coin_count"));
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
		Wait(2);
		Assert.Equal(55, Car.currentSpeed);
		Ahead(0, 20).minSpeed = 0;
		Wait(12);
		Assert.True(Car.isPowerBoost_car || Hud.isPowerBoost_gui);
		Assert.Equal(55, Car.currentSpeed);
		Assert.Equal(1, Hud.cars_destroyed);
		// The boost flags are still on at 14 s and cleared by 15.2 s; a second later the speed has
		// dropped below 55.
		Wait(1.2f);
		Assert.False(Hud.isSuperBoost || Hud.isPowerBoost_gui);
		Wait(1);
		Assert.True(Car.currentSpeed < 55);
	}

	[Fact]
	public void CrashAndContinue_AVideoResumesWithABoost_WithoutOneTheGameEnds()
	{
		// A crash freezes time, drops the camera target and offers a continue counting down from
		// 5.
		StartClearRace();
		Crash();
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Part<SmoothFollow>("Main Camera").target);
		Assert.True(Shows("KeepGoing_gui"));
		Assert.Equal("5", Label("label_Time"));
		Wait(1);
		Assert.Equal("4", Label("label_Time"));
		// A rewarded video resumes time with a boost, clears the accident, restarts the engine
		// sound and returns the camera to the car.
		Tap("WatchVideo");
		Assert.Equal(1, Count("[ads] rewarded video shown"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Car.isPowerBoost_car && Car.isBoost && !Car.isAccident);
		Assert.True(Part<AudioSource>("sound_engine").isPlaying);
		Assert.Equal(Car.transform, Part<SmoothFollow>("Main Camera").target);

		// The continue boost ends within 10.5 s.
		Wait(10.5f);
		Assert.False(Car.isBoost);
		Do("nofill on");
		// With no fill, the message appears between 2.3 and 2.6 s after the tap, and game over
		// follows once it is gone.
		Crash(1);
		Tap("WatchVideo");
		Wait(2.3f);
		Assert.False(Shows("AdMessageNOT"));
		Wait(0.3f);
		Assert.True(Shows("AdMessageNOT"));
		Wait(2.6f);
		Assert.True(Hud.isgameover && Shows("gameover_gui"));
	}

	[Fact]
	public void PauseAndGameOver_PauseOffersMenuRestartResume_GameOverShowsTheScoreAndOneInterstitial()
	{
		// Pausing stops time and the engine sound; resuming restarts both.
		StartClearRace();
		Assert.True(Part<AudioSource>("sound_engine").isPlaying);
		Do("key escape");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shows("pause_gui") && Shows("menu") && Shows("restart") && Shows("resume"));
		Assert.False(Part<AudioSource>("sound_engine").isPlaying);
		Tap("resume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Part<AudioSource>("sound_engine").isPlaying);
		Tap("pause");
		Assert.True(Hud.ispause);
		// Restart reloads scene 4, so the level line is logged twice.
		Tap("restart");
		Assert.Equal(2, Count("[level] 4 gameplay_1way"));

		Tap("Play");
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
		Crash();
		// Waiting out the continue offer ends the game with the score label; one interstitial is
		// shown a second later.
		Wait(6);
		Assert.True(Shows("gameover_gui") && Shows("menu") && Shows("restart"));
		Assert.Equal("Score : " + Car.Player_Score, Label("label_overScore"));
		Wait(1);
		Assert.Equal(1, Count("[ads] interstitial shown"));
		Tap("menu");
		Assert.Equal("game_menu_scene", Host.LevelName);
	}

	[Fact]
	public void EndlessRoad_EachTrackMovesTheNextPatchAhead_TheFourteenthWraps()
	{
		// Scenes.RoadPatchLength gives the patch length, so the positions are multiples of it.
		StartClearRace();
		float length = Scenes.RoadPatchLength;
		// The car is put 3 short of the middle of the patch at 13 lengths, and RoadPatch01 then
		// moves to 14 lengths.
		Car.transform.position = new Vector3(0, 0.1f, 13 * length + length / 2 - 3);
		Wait(1);
		Assert.Equal(14 * length, Obj("RoadPatch01").transform.position.z);
		// One patch further, RoadPatch02 moves to 15 lengths while RoadPatch03 stays at 2 lengths.
		Car.transform.position = new Vector3(0, 0.1f, 14 * length + length / 2 - 3);
		Wait(1);
		Assert.Equal(15 * length, Obj("RoadPatch02").transform.position.z);
		Assert.Equal(2 * length, Obj("RoadPatch03").transform.position.z);
	}

	[Fact]
	public void AdComponents_ShowAndHideBanners_Interstitials_Videos_RewardedVideos_AndTheTestSuite()
	{
		StartRace();
		// Each of the two ad components runs each of its five commands once, so every log line is
		// counted twice.
		foreach (string ads in new[] { "heyzap_meditationMenu", "heyzap_meditationNormal" })
			Do($"send {ads} ShowBanner", $"send {ads} HideBanner", $"send {ads} ShowInter", $"send {ads} ShowVideo", $"send {ads} TestSuit");
		Assert.Equal(2, Count("[ads] banner shown at top"));
		Assert.Equal(2, Count("[ads] banner hidden"));
		Assert.Equal(2, Count("[ads] interstitial shown"));
		Assert.Equal(2, Count("[ads] video shown"));
		Assert.Equal(2, Count("[ads] mediation test suite shown"));

		// Only the menu component's rewarded video grants the boost.
		Do("send heyzap_meditationNormal IncentiveADS");
		Assert.Equal(1, Count("[ads] rewarded video shown"));
		Assert.False(Car.isPowerBoost_car);
		Do("send heyzap_meditationMenu IncentiveADS");
		Assert.Equal(2, Count("[ads] rewarded video shown"));
		Assert.True(Car.isPowerBoost_car);
		// With no fill, the message is shown within 2.6 s.
		Do("nofill on", "send heyzap_meditationMenu IncentiveADS", "wait 2.6");
		Assert.True(Shows("AdMessageNOT"));

		// The menu scene's component gives the same message, and hiding its banner brings the
		// count to 3.
		Start(0);
		Do("send heyzap_meditationMenu1 IncentiveADS", "wait 2.6");
		Assert.True(Shows("AdMessageNOT"));
		Do("send heyzap_meditationMenu1 HideBanner");
		Assert.Equal(3, Count("[ads] banner hidden"));
	}
}
