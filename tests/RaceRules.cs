/*
 * Checks the rules beneath the car and bike jobs: the mapping from car index to model and price,
 * speeds per car, head-start prices, continue limits, pickup and power-up durations, traffic speed
 * swaps and recycling, queued sounds, the bike's boost cap, its silence with sound off and its
 * kept best distance. Car tests build on RacePlay and bike tests on Play, and each sets prefs or
 * component fields directly to reach a case, then steps frames or waits and asserts the outcome.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the car game's jobs rest on.</summary>
public class RaceRules : RacePlay
{
	/// <summary>
	/// Maps a Select_Car index to the car_N object shown for it: index 4 shows car_1.
	/// </summary>
	static readonly int[] Model = { 0, 2, 3, 5, 1, 7, 6, 4, 8, 9, 10, 11 };
	/// <summary>
	/// The garage price label for each index; index 0 has no label.
	/// </summary>
	static readonly string[] Price = { null, "2000", "4000", "6000", "8000", "10000", "12000", "14000", "16000", "18000", "22000", "26000" };

	[Fact]
	public void CarIndexShowsTheSameModelInMenuGarageAndRace_AndLockedCarsShowTheirPrice()
	{
		for (int i = 0; i < 12; i++)
		{
			string model = "car_" + Model[i];
			PlayerPrefs.SetInt("Select_Car", i);
			Start(0);
			Assert.True(Obj(model).activeInHierarchy, "menu " + i);
			Start(1);
			Assert.True(Obj(model).activeInHierarchy, "garage " + i);
			// For index 0 the label lookup is skipped, since no price is drawn and First would
			// throw.
			Assert.Equal(Price[i], i == 0 ? null : Label("label_CarPrice"));
			StartRace(car: i);
			Assert.Equal(model, Car.name);
		}
	}

	/// <summary>
	/// Each call reads Select_Car when it runs, so changing the pref inside one race retunes the
	/// car.
	/// </summary>
	[Fact]
	public void TopAndBoostSpeedsRiseByCar_TheLastCarGetsSixtyTwoAndSixtySeven()
	{
		StartRace();
		for (int i = 0; i < 12; i++)
		{
			PlayerPrefs.SetInt("Select_Car", i);
			Car.TopSpeed();
			Car.BoostSpeed();
			// Top speed is 50 + i and boost 55 + i, except that index 11 gets 62 and 67 instead of
			// 61 and 66.
			Assert.Equal(i == 11 ? 62 : 50 + i, Car.topSpeed);
			Assert.Equal(i == 11 ? 67 : 55 + i, Car.speed);
		}
	}

	[Fact]
	public void HeadStartCostsOneOrTwoHundredCoins_AndIsRefusedWhenShort()
	{
		// Each head start is refused at one coin short and bought at its exact price, leaving 0.
		foreach (var (style, price) in new[] { ("SuperBoost", 100), ("MegaBoost", 200), ("SuperShield", 100), ("MegaShield", 200) })
		{
			StartRace(coins: price - 1);
			Tap(style);
			Assert.Equal(price - 1, Pref("coin_count"));
			Assert.False(Hud.isHeadStart);
			StartRace(coins: price);
			Tap(style);
			Assert.Equal(0, Pref("coin_count"));
			Assert.True(Hud.isHeadStart);
		}
	}

	[Fact]
	public void AtMostTwoVideoContinues_AndAnUntouchedOfferRunsOutAfterSixSeconds()
	{
		StartClearRace();
		// Each crash uses a different traffic car; the wait lets the 10 s continue boost end
		// before the next crash.
		for (int crash = 0; crash < 2; crash++)
		{
			Crash(crash);
			Tap("WatchVideo");
			Assert.Equal(1, Time.timeScale);
			Wait(10.5f);
		}
		// A third crash goes straight to game over with no continue offer.
		Crash(2);
		Assert.True(Hud.isgameover && Shows("gameover_gui"));
		Assert.False(Shows("KeepGoing_gui"));

		StartClearRace();
		Crash();
		// An untouched offer reads "0" at 5.5 s and ends the game by 6 s.
		Wait(5.5f);
		Assert.True(Shows("KeepGoing_gui"));
		Assert.Equal("0", Label("label_Time"));
		Wait(0.5f);
		Assert.True(Hud.isgameover && Shows("gameover_gui"));
	}

	[Fact]
	public void TwoBoltsGiveABoost_AndAShieldPickupGivesAShield()
	{
		StartClearRace();
		Host.Hold("up", true);
		coin_pack_instantiation bonus = Part<coin_pack_instantiation>("gameplaygui");
		Vector3 p = Car.transform.position;
		// Bolts at 15 and 35 ahead: the first sets Boost_count to 1, the second starts the boost
		// and resets the count to 0.
		Object.Instantiate(bonus.Boost, new Vector3(p.x, 0.5f, p.z + 15), Quaternion.identity);
		Object.Instantiate(bonus.Boost, new Vector3(p.x, 0.5f, p.z + 35), Quaternion.identity);
		Until(() => Car.Boost_count == 1, 5);
		Assert.False(Car.isBoost || Car.isPowerBoost_car);
		Until(() => Car.isBoost, 5);
		Assert.True(Car.isPowerBoost_car);
		Assert.Equal(0, Car.Boost_count);

		p = Car.transform.position;
		Object.Instantiate(bonus.Shield, new Vector3(p.x, 0.5f, p.z + 30), Quaternion.identity);
		Until(() => Car.isShield, 5);
		Assert.True(Car.isPowerShield_car);
		Host.Hold("up", false);
	}

	/// <summary>A traffic car's back over the car's front, bodies apart, for one frame.</summary>
	static void ProtectedHit(int i)
	{
		// i % 8 cycles through the eight traffic cars; one frame registers the hit, and moving the
		// car 500 ahead keeps it from touching again.
		traffic_fwd traffic = Ahead(i % 8, 4.5f);
		traffic.isFly = false;
		traffic.transform.rotation = Quaternion.identity;
		Host.Step();
		traffic.transform.position = traffic.transform.position + new Vector3(0, 0, 500);
		Host.Step();
	}

	[Fact]
	public void BoostsLastTenFifteenOrTwentyFiveSeconds_ShieldsTenSecondsOneHitOrFifteen()
	{
		StartRace(coins: 200);
		Tap("MegaBoost");
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
		// MegaBoost is still on at 24.5 s and gone by 25.2 s.
		Wait(24.5f);
		Assert.True(Hud.isMegaBoost);
		Wait(0.7f);
		Assert.False(Hud.isMegaBoost || Hud.isPowerBoost_gui);

		// Setting the flags directly shows that a plain boost or shield lasts about 10 s: on at
		// 9.8, off by 10.2.
		Car.isPowerBoost_car = Car.isBoost = true;
		Wait(9.8f);
		Assert.True(Car.isBoost);
		Wait(0.4f);
		Assert.False(Car.isBoost || Car.isPowerBoost_car);

		Car.isPowerShield_car = Car.isShield = true;
		Wait(9.8f);
		Assert.True(Car.isShield);
		Wait(0.4f);
		Assert.False(Car.isShield || Car.isPowerShield_car);

		StartRace(coins: 100);
		Tap("SuperShield");
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
		// A single protected hit ends a SuperShield.
		ProtectedHit(0);
		Assert.False(Hud.isSuperShield || Hud.isPowerShield_gui);
		Assert.Equal(1, Hud.cars_destroyed);

		StartRace(coins: 200);
		Tap("MegaShield");
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
		// MegaShield survives 14 hits and ends on the 15th, having destroyed 15 cars.
		for (int i = 0; i < 14; i++) ProtectedHit(i);
		Assert.True(Hud.isMegaShield);
		ProtectedHit(14);
		Assert.False(Hud.isMegaShield || Hud.isPowerShield_gui);
		Assert.Equal(15, Hud.cars_destroyed);
	}

	[Fact]
	public void TrafficSwapsWithASlowerCarAhead_SpeedsUpWhenFollowed_AndIsRecycledAheadOntoTheRoad()
	{
		StartClearRace();
		traffic_fwd behind = Ahead(0, 200), ahead = Ahead(1, 212);
		behind.transform.position = new Vector3(-6, 0.1f, behind.transform.position.z);
		ahead.transform.position = new Vector3(-6, 0.1f, ahead.transform.position.z);
		// A faster car 12 behind a slower one in the same lane swaps speeds with it in one frame.
		behind.minSpeed = 15;
		ahead.minSpeed = 10;
		Host.Step();
		Assert.Equal(10, behind.minSpeed);
		Assert.Equal(15, ahead.minSpeed);

		behind.transform.position = ahead.transform.position - new Vector3(0, 0, 8);
		// Followed from 8 behind, the front car speeds up to about 16 within 10 frames.
		Wait(10 / 60f);
		Assert.Equal(16, ahead.minSpeed, 0.05f);
		Assert.Equal(10, behind.minSpeed);
		ahead.transform.position = ahead.transform.position + new Vector3(0, 0, 100);
		Host.Step();
		// A slower car placed 15 ahead swaps speeds in the same way: 5 behind and 10 ahead.
		traffic_fwd next = Ahead(4);
		next.transform.position = behind.transform.position + new Vector3(0, 0, 15);
		next.minSpeed = 5;
		Host.Step();
		Assert.Equal(5, behind.minSpeed);
		Assert.Equal(10, next.minSpeed);

		// A car 29 behind the player stays; one 31 behind is moved to 270 ahead at height 30,
		// dropped to 0.1 on the next frame, and set to speed 10.
		traffic_fwd left = Ahead(2, -29), recycled = Ahead(3, -31);
		Host.Step();
		Assert.Equal(Car.transform.position.z - 29, left.transform.position.z, 0.5f);
		Assert.Equal(Car.transform.position.z + 270, recycled.transform.position.z, 0.5f);
		Assert.Equal(30, recycled.transform.position.y);
		Host.Step();
		Assert.Equal(0.1f, recycled.transform.position.y);
		Assert.Equal(10, recycled.minSpeed);
	}

	[Fact]
	public void QueuedSoundsWaitWhileSoundIsOff()
	{
		// Sound_state 1 holds the engine sound back while play_Engine stays set; switching to 0
		// starts it within one frame.
		PlayerPrefs.SetInt("Sound_state", 1);
		StartClearRace();
		Assert.False(Part<AudioSource>("gameplaygui").isPlaying);
		Assert.False(Part<AudioSource>("sound_engine").isPlaying);
		Assert.True(Hud.play_Engine);
		PlayerPrefs.SetInt("Sound_state", 0);
		Host.Step();
		Assert.True(Part<AudioSource>("sound_engine").isPlaying);
	}
}

/// <summary>The rules that the bike race's jobs rest on.</summary>
public class BikeRules : Play
{
	static BikeControl Bike => GameObject.Find("bike_0").GetComponent<BikeControl>();

	[Fact]
	public void ABoostPickupAddsThirtyFiveButNeverAboveAHundred()
	{
		Start(2);
		// A pickup adds 35, so 80 becomes 115, which is held to 100.
		Bike.boost_amoutn = 80;
		Until(() => Bike.transform.position.z > 152, 10);
		Assert.Equal(100, Bike.boost_amoutn);
	}

	[Fact]
	public void TheBikeKeepsQuietWhenTheMenuTurnedSoundOff()
	{
		// With Sound_state 1 the pickup and crash sounds stay silent; with 0 the pickup sound
		// plays.
		PlayerPrefs.SetInt("Sound_state", 1);
		Start(2);
		Until(() => Bike.transform.position.z > 252, 10);
		Assert.False(Bike.ammo_collect.isPlaying);
		Do("send bike_0 GetHit");
		Assert.NotEqual(Bike.crash_clip, Obj("bike_0").GetComponent<AudioSource>().clip);

		PlayerPrefs.SetInt("Sound_state", 0);
		Start(2);
		Until(() => Bike.transform.position.z > 252, 10);
		Assert.True(Bike.ammo_collect.isPlaying);
	}

	[Fact]
	public void TheBestDistanceIsOnlyReplacedByALongerOne()
	{
		// An early crash gives a shorter distance, so HighScore stays 100 and the game-over label
		// shows "100 km".
		PlayerPrefs.SetFloat("HighScore", 100);
		Start(2);
		Wait(1);
		Do("send bike_0 GetHitRight");
		Assert.Equal(100, PlayerPrefs.GetFloat("HighScore"));
		Assert.Contains(Host.Screen, d => d.style == "textStyle" && d.text == "100 km");
	}
}
