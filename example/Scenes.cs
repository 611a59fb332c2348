// The host's part of each scene: the objects, tags, components and wiring that a Unity scene
// would hold, built in code; art, clips and models are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// One length serves as the spacing between road patches, as each patch floor's length and as
	/// environment_spawn.z_factor, so changing it here moves all three together.
	/// </summary>
	public const float RoadPatchLength = 400;
	/// <summary>The phone build: the race cars steer by tilt (isPC off) instead of by keys.</summary>
	public static bool Phone;

	/// <summary>
	/// The array index is the build index used by Host.LoadLevel and the load command. The menu is
	/// 0, which Main loads first, and both gameplay entries use the same builder.
	/// </summary>
	public static readonly (string name, Action build)[] BuildList =
	{
		("game_menu_scene", Menu),
		("game_carSelection", CarSelection),
		("game_bikeRace", BikeRace),
		("game_ModeSelection", ModeSelectionScene),
		("gameplay_1way", Gameplay),
		("gameplay_2way", Gameplay),
		("debug_helpers", DebugHelpers),
	};

	// ---- helpers ----
	static GameObject Obj(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged", bool active = true)
	{
		// The parent is set before localPosition so the position is taken relative to the parent.
		// active is set last, through SetActive.
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		go.active = active;
		return go;
	}

	/// <summary>Adds the component with blank placeholder art for its unset textures and clips.</summary>
	static T Add<T>(GameObject go) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		// Only fields declared exactly as Texture or AudioClip and still null are filled, each
		// named after its field. Each texture is 256 by 128.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(Texture) && f.GetValue(c) == null) f.SetValue(c, new Texture2D(256, 128) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null) f.SetValue(c, new AudioClip { name = f.Name });
		return c;
	}

	static BoxCollider Box(GameObject go, Vector3 size, Vector3 center = default, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size; box.center = center; box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The field must be public and must exist; otherwise GetField gives null and the call throws.
	/// </summary>
	static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

	/// <summary>Each unset GameObject field becomes an inactive child of that name (effects), or one with an AudioSource (sounds).</summary>
	static void Parts(Component c, bool sounds = false)
	{
		// Only null fields are filled, so anything set before the call is kept. Effect objects
		// start inactive; with sounds on, they start active and carry an AudioSource. Each
		// AudioSource field gets an active child of its own.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(GameObject) && f.GetValue(c) == null)
			{
				GameObject part = Obj(f.Name, default, c.transform, active: sounds);
				if (sounds) part.AddComponent<AudioSource>();
				f.SetValue(c, part);
			}
			else if (f.FieldType == typeof(AudioSource) && f.GetValue(c) == null)
				f.SetValue(c, Obj(f.Name, default, c.transform).AddComponent<AudioSource>());
	}

	static GameObject[] Cars(Transform parent, Action<GameObject> setup)
	{
		// All twelve cars start inactive, and the setup action runs on each right after it is
		// made. SetCars then needs fields car_0 to car_11 on its component.
		var cars = new GameObject[12];
		for (int i = 0; i < 12; i++)
		{
			cars[i] = Obj("car_" + i, default, parent, active: false);
			setup(cars[i]);
		}
		return cars;
	}

	static void SetCars(Component c, GameObject[] cars)
	{
		for (int i = 0; i < cars.Length; i++) Set(c, "car_" + i, cars[i]);
	}

	static Transform[] Wheels(Transform parent)
	{
		var wheels = new Transform[4];
		// Indexes 0 and 1 are the front wheels (z 1.3) and 2 and 3 the back ones; even indexes are
		// on the left (x -1). For example, wheel_3 sits at (1, 0.4, -1.3).
		for (int i = 0; i < 4; i++) wheels[i] = Obj("wheel_" + i, new Vector3(i % 2 == 0 ? -1 : 1, 0.4f, i < 2 ? 1.3f : -1.3f), parent).transform;
		return wheels;
	}

	// ---- scenes ----
	static void Menu()
	{
		GameObject camera = Obj("Main Camera", new Vector3(0, 2, -6));
		camera.AddComponent<Camera>();
		GameObject[] cars = Cars(null, car =>
		{
			car.AddComponent<Rigidbody>();
			menuCarSpeed drive = Add<menuCarSpeed>(car);
			drive.Wheel_transform = Wheels(car.transform);
		});
		GameObject gui = Obj("GuiObject", tag: "GuiObject");
		gui.AddComponent<AudioSource>();
		menuGUI_Control menu = Add<menuGUI_Control>(gui);
		SetCars(menu, cars);
		menu.cam = camera;
		menu.isEarnCoin = true;
		// The ad and reward objects carry tags, so they can be found with FindWithTag. The reward
		// menu gets the GUI object as GUIReward.
		Add<AdMobStandIn>(Obj("Inter", tag: "Inter"));
		Add<AdMobStandIn>(Obj("Banner", tag: "Banner"));
		Add<heyzap_meditationMenu1>(Obj("heyzap_meditationMenu1", tag: "UrewardMenu")).GUIReward = gui;
		Add<platform_Rotation>(Obj("platform")).factor = 0.5f;
	}

	static void CarSelection()
	{
		GameObject platform = Obj("platform");
		Add<rotationalMovement>(platform).speed = 20;
		GameObject garage = Obj("carSelection");
		garage.AddComponent<AudioSource>();
		carSelection select = Add<carSelection>(garage);
		// The cars are children of the platform, so they turn with it.
		SetCars(select, Cars(platform.transform, car => { }));
	}

	static void ModeSelectionScene()
	{
		GameObject mode = Obj("ModeSelection");
		mode.AddComponent<AudioSource>();
		Add<ModeSelection>(mode);
	}

	static void Gameplay()
	{
		var lanes = new Transform[5];
		// The lanes lie 3 apart, at x -6, -3, 0, 3 and 6, named lane1 to lane5.
		for (int i = 0; i < 5; i++) lanes[i] = Obj("lane" + (i + 1), new Vector3(-6 + 3 * i, 0, 0)).transform;

		var patches = new GameObject[14];
		for (int i = 0; i < 14; i++)
		{
			string number = (i + 1).ToString("00");
			// Patch i starts at z = i * 400. Its floor box is 20 wide and centred half a length
			// ahead at y -0.1, so it spans the whole patch with its top at y 0. The trigger child,
			// named and tagged track01 to track14, stands at the patch's midpoint; for track03
			// that is world z 800 + 200 = 1000.
			patches[i] = Obj("RoadPatch" + number, new Vector3(0, 0, i * RoadPatchLength), tag: "road");
			Box(patches[i], new Vector3(20, 0.2f, RoadPatchLength), new Vector3(0, -0.1f, RoadPatchLength / 2));
			Box(Obj("track" + number, new Vector3(0, 0, RoadPatchLength / 2), patches[i].transform, "track" + number), new Vector3(20, 4, 1), new Vector3(0, 2, 0), true);
		}

		GameObject[] cars = Cars(null, car =>
		{
			// This tag is what SmoothFollow.setTarget searches for when the camera has no target.
			car.tag = "player_car";
			car.transform.position = new Vector3(0, 0.1f, 0);
			car.AddComponent<Rigidbody>();
			Box(car, new Vector3(2, 1.5f, 4), new Vector3(0, 0.75f, 0));
			Car_Control control = Add<Car_Control>(car);
			control.isPC = !Phone;
			control.Vehicle = Obj("Vehicle", default, car.transform).transform;
			control.Wheels = Obj("Wheels", default, car.transform).transform;
			control.Wheel_transform = Wheels(control.Wheels);
			control.zf = 1.5f; control.zb = -1.5f;
			control.tilt_UD = 3; control.tilt_LR = 5; control.Rotate_LR = 5;
			// Parts runs after Vehicle and Wheels are set, so only the GameObject and AudioSource
			// fields still null get children.
			Parts(control);
			environment_spawn road = Add<environment_spawn>(car);
			// The fields RoadPatch01 to RoadPatch14 receive the patches in order.
			for (int i = 0; i < 14; i++) Set(road, "RoadPatch" + (i + 1).ToString("00"), patches[i]);
			road.z_factor = RoadPatchLength;
		});
		SetCars(Add<instantiation>(Obj("instantiation")), cars);

		for (int i = 0; i < 8; i++)
		{
			// Eight traffic cars start at z 60, 100, and so on to 340, 40 apart, each tagged Car.
			// The front and back triggers reach 2.5 ahead of and behind the car's centre.
			GameObject car = Obj("traffic_" + i, new Vector3(0, 0.1f, 60 + 40 * i), tag: "Car");
			car.AddComponent<Rigidbody>();
			Box(car, new Vector3(2, 1.5f, 4), new Vector3(0, 0.75f, 0));
			Box(Obj("front", new Vector3(0, 0, 2.5f), car.transform, "front"), new Vector3(2, 1.5f, 1), new Vector3(0, 0.75f, 0), true);
			Box(Obj("back", new Vector3(0, 0, -2.5f), car.transform, "back"), new Vector3(2, 1.5f, 1), new Vector3(0, 0.75f, 0), true);
			traffic_fwd traffic = Add<traffic_fwd>(car);
			for (int lane = 0; lane < 5; lane++) Set(traffic, "position" + (lane + 1), lanes[lane]);
			traffic.xF = 4; traffic.xB = 4; traffic.xD_1 = 2.5f; traffic.xD_2 = 2.5f;
			traffic.Wheel_transform = Wheels(car.transform);
			Parts(traffic);
		}

		GameObject gui = Obj("gameplaygui", tag: "gameplaygui");
		gui.AddComponent<AudioSource>();
		// With sounds on, the GUI's GameObject fields become active children with an AudioSource,
		// not inactive effect objects.
		Parts(Add<gameplayGUI>(gui), sounds: true);
		coin_pack_instantiation bonus = Add<coin_pack_instantiation>(gui);
		for (int lane = 0; lane < 5; lane++) Set(bonus, "position" + (lane + 1), lanes[lane]);
		// Coin_pack1 to Coin_pack5 each get their own pack, and Coin_pack starts as the first one.
		for (int n = 1; n <= 5; n++) Set(bonus, "Coin_pack" + n, CoinPack(n));
		bonus.Coin_pack = bonus.Coin_pack1;
		bonus.Boost = Pickup("Boost");
		bonus.Shield = Pickup("Shield");
		bonus.distance = 100; bonus.y = 0.5f;

		// SmoothFollow gets no target here; its Start finds the player car by its tag.
		GameObject camera = Obj("Main Camera", new Vector3(0, 2, -4));
		camera.AddComponent<Camera>();
		Add<SmoothFollow>(camera);
		Add<heyzap_meditationMenu>(Obj("heyzap_meditationMenu", tag: "UrewardMenu")).GUIReward = gui;
		Add<heyzap_meditationNormal>(Obj("heyzap_meditationNormal", tag: "HeyNormal"));
	}

	/// <summary>A row of four normal coins and a special one, moved by coin_pack_fwdSpeed.</summary>
	static GameObject CoinPack(int n)
	{
		GameObject pack = Obj("Coin_pack" + n);
		pack.AddComponent<Rigidbody>();
		Add<coin_pack_fwdSpeed>(pack).minSpeed = 10;
		// Four coins sit 3 apart at local z 0, 3, 6 and 9, tagged coin_Normal, and the fifth sits
		// at z 12, tagged coin_Special. The fields receive what Host.Prefab returns.
		for (int i = 0; i < 5; i++)
			Box(Obj(i < 4 ? "coin" : "coin_special", new Vector3(0, 0.5f, 3 * i), pack.transform, i < 4 ? "coin_Normal" : "coin_Special"), Vector3.one, default, true);
		return Host.Prefab(pack);
	}

	static GameObject Pickup(string tag)
	{
		GameObject pickup = Obj(tag, tag: tag);
		pickup.AddComponent<Rigidbody>();
		Add<coin_pack_fwdSpeed>(pickup).minSpeed = 10;
		Box(pickup, new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0.75f, 0), true);
		return Host.Prefab(pickup);
	}

	static void BikeRace()
	{
		GameObject camera = Obj("Main Camera", new Vector3(0, 2, -4));
		camera.AddComponent<Camera>();
		SmoothFollow follow = Add<SmoothFollow>(camera);
		Blur blur = Add<Blur>(camera);
		blur.enabled = false;

		GameObject race = Obj("GameOver");
		GameControl control = Add<GameControl>(race);
		// GameControl and the ad, analytics and sign-in components share one object, so a
		// SendMessage to it reaches all of them.
		Add<heyzap_meditationNormal>(race);
		Add<UnityAdsStandIn>(race);
		Add<AnalyticsStandIn>(race);
		Add<SignInStandIn>(race);
		control.cam_ = follow;
		control.play_signin = true;

		control.bikes_ = new GameObject[2];
		for (int b = 0; b < 2; b++)
		{
			// The bikes start inactive and turned 180 degrees about y, so they face -z.
			GameObject bike = control.bikes_[b] = Obj("bike_" + b, active: false);
			bike.transform.rotation = Quaternion.Euler(0, 180, 0);
			bike.AddComponent<Rigidbody>().mass = 100;
			bike.AddComponent<AudioSource>();
			bike.AddComponent<Animator>().state = "Base Layer.driveloop";
			Box(bike, new Vector3(1, 1.5f, 2), new Vector3(0, 0.75f, 0));
			BikeControl rider = Add<BikeControl>(bike);
			rider.wheel_front = Wheel("wheel_front", -0.8f, bike);
			rider.wheel_back = Wheel("wheel_back", 0.8f, bike);
			rider.cur_body_hide = Obj("rider", default, bike.transform);
			// The ragdoll starts inactive, with a hips body of mass 300, while the rider model
			// stays active.
			rider.rg_doll = Obj("ragdoll", default, bike.transform, active: false);
			rider.rg_doll_rigid = Obj("ragdoll_hips", new Vector3(0, 1, 0), rider.rg_doll.transform);
			rider.rg_doll_rigid.AddComponent<Rigidbody>().mass = 300;
			rider.maincam = follow;
			rider.blu = blur;
			rider.game_control = control;
			rider.score = race;
			rider.boost_amoutn = 70;
			// Each named AudioSource field gets a child of its own with that name.
			foreach (string sound in new[] { "ohNo", "ammo_collect", "nitros_", "cheer" })
				Set(rider, sound, Obj(sound, default, bike.transform).AddComponent<AudioSource>());
		}

		// Zombies stand at x -2 and 2, at z 120 and again at z 320, with names ending in (Clone)
		// as Instantiate would give them.
		Zombie<leftZombieRoadInstant>("LeftZombie2(Clone)", -2, 120);
		Zombie<rightZombieRoadInstant>("RightZombie1(Clone)", 2, 120);
		Zombie<leftZombieRoadInstant>("LeftZombie2(Clone)", -2, 320);
		Zombie<rightZombieRoadInstant>("RightZombie1(Clone)", 2, 320);
		Box(Obj("RightBox", new Vector3(-5, 0, 125), tag: "RightBox"), new Vector3(2, 2, 1), new Vector3(0, 1, 0));
		Obj("LeftHandZombie", new Vector3(3, 4, 60));
		Add<Zombie_LookAt>(Obj("ZombieHead", new Vector3(0, 1, 50)));

		Box(Obj("boost_pickup", new Vector3(0, 0, 150), tag: "Boost"), new Vector3(2, 2, 1), new Vector3(0, 1, 0), true);
		Box(Obj("ammo_pickup", new Vector3(0, 0, 250), tag: "Ammo"), new Vector3(2, 2, 1), new Vector3(0, 1, 0), true);
		Box(Obj("hurdle", new Vector3(0, 0, 500), tag: "hurdle"), new Vector3(20, 2, 1), new Vector3(0, 1, 0), true);
	}

	/// <summary>A wheel turned round on the bike, so that it drives the bike (which faces back) along +z.</summary>
	static WheelCollider Wheel(string name, float z, GameObject bike)
	{
		GameObject wheel = Obj(name, new Vector3(0, 0.35f, z), bike.transform);
		// Because the bike is turned 180 degrees, local z -0.8 ends up 0.8 ahead in world z, so
		// wheel_front is at the front.
		wheel.transform.localRotation = Quaternion.Euler(0, 180, 0);
		WheelCollider collider = wheel.AddComponent<WheelCollider>();
		collider.radius = 0.35f;
		return collider;
	}

	/// <summary>A road zombie whose trigger is its reach: the bike's body in it is within a hit.</summary>
	static void Zombie<T>(string name, float x, float z) where T : MonoBehaviour, new()
	{
		GameObject zombie = Obj(name, new Vector3(x, 0, z), tag: "Enemy");
		// The 6 by 2 by 2 trigger reaches 3 to each side of the zombie's centre.
		Box(zombie, new Vector3(6, 2, 2), new Vector3(0, 1, 0), true);
		// speed is set by name because T is only known as a MonoBehaviour, so each zombie type
		// used here needs a public float field named speed.
		Set(Add<T>(zombie), "speed", 0.5f);
	}

	static void DebugHelpers()
	{
		Add<testRayCase>(Obj("testRayCase"));
		// The wall stands at z 10, ahead of the testRayCase object at the origin.
		Box(Obj("wall", new Vector3(0, 0, 10)), new Vector3(4, 4, 1), new Vector3(0, 0.5f, 0));
		Test counter = Add<Test>(Obj("Test"));
		counter.i = 99;
		counter.such = true;
	}
}
