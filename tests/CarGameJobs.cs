using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the car game, played from its scene.</summary>
public class CarGameJobs : RacePlay
{
	[Fact]
	public void Menu_ShowsSavedCar_RequestsAds_TogglesSound_OpensGarageAndUrls_AsksBeforeQuitting()
	{
		PlayerPrefs.SetInt("Select_Car", 4);
		Start(0);
		GameObject car = Obj("car_1");
		Assert.True(car.activeInHierarchy);
		float z = car.transform.position.z;
		Wait(1);
		Assert.True(car.transform.position.z > z + 4);
		Assert.Equal(1, Count("[admob] interstitial requested"));
		Assert.Equal(1, Count("[admob] banner requested"));

		Tap("sound_ON");
		Assert.Equal(1, Pref("Sound_state"));
		Assert.False(Part<AudioSource>("GuiObject").isPlaying);
		Tap("sound_OFF");
		Assert.Equal(0, Pref("Sound_state"));
		Assert.True(Part<AudioSource>("GuiObject").isPlaying);

		Tap("moregames");
		Tap("rate");
		Assert.Equal(1, Count("[url] https://play.google.com/store/search"));
		Assert.Equal(1, Count("[url] market://details"));

		Do("key escape");
		Assert.True(Shows("quit_gui"));
		Tap("no");
		Assert.False(Shows("quit_gui"));
		Tap("PlayBtn");
		Assert.Equal("game_carSelection", Host.LevelName);
		Assert.Equal(1, Count("[admob] banner hidden"));
		Do("key escape");
		Assert.Equal("game_menu_scene", Host.LevelName);
		Do("key escape");
		Tap("yes");
		Assert.True(Host.QuitRequested);
		NoExceptions();
	}

	[Fact]
	public void EarnCoins_AddsTwoHundredAVideo_UpToThree_AndSaysWhenNoVideoCame()
	{
		PlayerPrefs.SetInt("coin_count", 50);
		Start(0);
		Do("nofill on");
		Tap("earn_coins");
		Wait(2.3f);
		Assert.False(Shows("AdMessageNOT"));
		Wait(0.3f);
		Assert.True(Shows("AdMessageNOT"));
		Do("click 640 50");
		Assert.False(Shows("AdMessageNOT"));
		Assert.Equal(50, Pref("coin_count"));

		Do("nofill off");
		for (int i = 0; i < 3; i++) Tap("earn_coins");
		Assert.Equal(650, Pref("coin_count"));
		Assert.False(Shows("earn_coins"));
		Tap("Hoverearn_coins");
		Assert.True(Shows("AdMessage"));
		Assert.Equal(650, Pref("coin_count"));
		Wait(2.6f);
		Assert.False(Shows("AdMessage"));
		NoExceptions();
	}

	[Fact]
	public void Garage_StepsThroughCars_BuysWithEnoughCoinsOnly_AndPlaysOwnedCars()
	{
		PlayerPrefs.SetInt("coin_count", 2500);
		Start(1);
		Assert.True(Shows("red_monster") && Obj("car_0").activeInHierarchy && Shows("Play"));

		Tap("right");
		Assert.True(Shows("ice_hurricane") && Obj("car_2").activeInHierarchy);
		Assert.False(Obj("car_0").activeInHierarchy);
		Assert.Equal("2000", Label("label_CarPrice"));
		Assert.False(Shows("Play"));
		Tap("Buy");
		Assert.Equal(1, Pref("P1"));
		Assert.Equal(500, Pref("coin_count"));
		Assert.Equal(1, Pref("Select_Car"));
		Assert.True(Shows("Play"));

		Tap("right");
		Tap("Buy");
		Assert.Equal(0, Pref("P2"));
		Assert.Equal(500, Pref("coin_count"));
		Assert.Equal(1, Pref("Select_Car"));

		for (int i = 0; i < 3; i++) Tap("left");
		Assert.True(Shows("road_king") && Obj("car_11").activeInHierarchy);
		Tap("right");
		Assert.True(Shows("red_monster"));
		Assert.True(Obj("platform").transform.eulerAngles.y > 0);

		Tap("Play");
		Assert.Equal("game_ModeSelection", Host.LevelName);
		Start(1);
		Tap("Back");
		Assert.Equal("game_menu_scene", Host.LevelName);
		NoExceptions();
	}

	[Fact]
	public void ModeSelection_SavesTheModeAndOpensItsRace_BackAndEscapeLeave()
	{
		Start(3);
		Tap("one_way");
		Assert.Equal(1, Pref("Select_mode"));
		Assert.Equal("gameplay_1way", Host.LevelName);
		Start(3);
		Tap("two_way");
		Assert.Equal(2, Pref("Select_mode"));
		Assert.Equal("gameplay_2way", Host.LevelName);
		Start(3);
		Tap("Back");
		Assert.Equal("game_carSelection", Host.LevelName);
		Start(3);
		Do("key escape");
		Assert.Equal("game_menu_scene", Host.LevelName);
	}

	[Fact]
	public void RaceStart_ActivatesTheChosenCar_AndSellsAHeadStart()
	{
		StartRace(car: 5, coins: 150);
		Assert.Equal("car_7", Car.name);
		Assert.Equal(1, Enumerable.Range(0, 12).Count(i => Obj("car_" + i).activeInHierarchy));
		Assert.Equal(55, Car.topSpeed);
		Assert.True(Shows("PowerUps_gui"));

		Tap("MegaShield");
		Assert.Equal(150, Pref("coin_count"));
		Assert.True(Shows("PowerUps_gui"));
		Tap("SuperShield");
		Assert.Equal(50, Pref("coin_count"));
		Assert.True(Hud.isSuperShield && Hud.isHeadStart);
		Assert.False(Shows("PowerUps_gui"));
		NoExceptions();
	}

	[Fact]
	public void Driving_SpeedsUpToTopSpeed_Brakes_SteersInsideTheKerbs_AndCountsPasses()
	{
		StartClearRace();
		Ahead(0, 60).transform.position = new Vector3(-3, 0.1f, 60);
		Ahead(1, 100).transform.position = new Vector3(3, 0.1f, 100);
		Do("hold up 7");
		Assert.InRange(Car.currentSpeed, 49, 50);
		Assert.Equal((Car.currentSpeed * 2).ToString(), Label("label_speed"));
		Assert.Equal(1, Car.overtake);
		Assert.Equal(1, Car.undertake);
		Assert.Equal(Hud.display_distance.ToString(), Label("label_distance"));
		Assert.Equal(Car.Player_Score.ToString(), Label("label_coins"));

		Obj("traffic_0").SetActive(false);
		Obj("traffic_1").SetActive(false);
		Do("hold down 0.5");
		Assert.InRange(Car.currentSpeed, 15, 25);
		Do("hold left 1");
		Assert.InRange(Car.transform.position.x, -8.5f, -8);
		Do("hold right 2");
		Assert.InRange(Car.transform.position.x, 8, 8.5f);
		NoExceptions();
	}
}
