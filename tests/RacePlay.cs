using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The traffic race: started from its scene with the prefs that the garage and mode selection save.</summary>
public abstract class RacePlay : Play
{
	protected static Car_Control Car => GameObject.FindWithTag("player_car").GetComponent<Car_Control>();
	protected static gameplayGUI Hud => Part<gameplayGUI>("gameplaygui");
	protected static traffic_fwd Traffic(int i) => Part<traffic_fwd>("traffic_" + i);

	protected static void StartRace(int mode = 1, int car = 0, int coins = 0)
	{
		PlayerPrefs.SetInt("Select_mode", mode);
		PlayerPrefs.SetInt("Select_Car", car);
		PlayerPrefs.SetInt("coin_count", coins);
		Start(mode == 1 ? 4 : 5);
	}

	/// <summary>Starts on Play with the road clear of traffic.</summary>
	protected static void StartClearRace(int car = 0, int coins = 0)
	{
		StartRace(1, car, coins);
		Tap("Play");
		for (int i = 0; i < 8; i++) Obj("traffic_" + i).SetActive(false);
	}

	/// <summary>Puts a traffic car in the player's lane just ahead.</summary>
	protected static traffic_fwd Ahead(int i, float distance = 8)
	{
		GameObject traffic = Obj("traffic_" + i);
		traffic.SetActive(true);
		Vector3 p = Car.transform.position;
		traffic.transform.position = new Vector3(p.x, 0.1f, p.z + distance);
		return traffic.GetComponent<traffic_fwd>();
	}

	/// <summary>Drives above 40 into a car ahead, then waits out the 0.8 s until the game freezes.</summary>
	protected static void Crash(int traffic = 0)
	{
		Host.Hold("up", true);
		Until(() => Car.currentSpeed > 42, 10);
		Ahead(traffic);
		Until(() => Car.isAccident, 2);
		Host.Hold("up", false);
		Wait(1);
	}

	/// <summary>Holds left or right, a frame at a time, until the car is in line with x.</summary>
	protected static void SteerTo(float x)
	{
		for (int i = 0; i < 120 && System.Math.Abs(Car.transform.position.x - x) > 0.5f; i++)
		{
			bool right = Car.transform.position.x < x;
			Host.Hold("right", right);
			Host.Hold("left", !right);
			Host.Step();
		}
		Host.Hold("right", false);
		Host.Hold("left", false);
	}

	protected static GameObject Clone(string prefab) => Host.Objects.FirstOrDefault(o => o.name.StartsWith(prefab) && o.name.EndsWith("(Clone)"));
}
