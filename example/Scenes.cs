// The scenes and prefabs that the game's scene files would hold, built in code: each script sits
// where a scene would use it, with its fields set as there. Art is blank placeholders.
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

public static class Scenes
{
	public static void Register()
	{
		// The index is what LoadScene(int) takes, so LevelSelection's scenetoload of 1 loads Game.
		Host.Scene(0, "Menu", Menu);
		Host.Scene(1, "Game", Game);
		Host.Scene(2, "Samples", Samples);
		// Loading and WaterSplash build nothing but an empty named object.
		Host.Prefab("Loading", () => Go("Loading"));
		Host.Prefab("WaterSplash", () => Go("WaterSplash"));
		Host.Prefab("MainMenu", MainMenu);
		Host.Prefab("LevelSelection", () => Go("LevelSelection").AddComponent<LevelSelection>().gameObject);
		Host.Prefab("LevelClearMenu", () =>
		{
			var g = Go("LevelClearMenu");
			// Score is a child, so destroying the menu removes it too, because Destroy walks the
			// whole subtree.
			g.AddComponent<LevelClearMenu>().score = Go("Score", g).AddComponent<Text>();
			return g;
		});
		Host.Prefab("LevelFailMenu", () =>
		{
			var g = Go("LevelFailMenu");
			g.AddComponent<LevelFailMenu>().respawn = Go("Respawn", g);
			return g;
		});
		Host.Prefab("PausePanel", () =>
		{
			var g = Go("PausePanel");
			g.AddComponent<PausePanel>();
			g.AddComponent<SceneAndURLLoader>();
			return g;
		});
		// The copy into level gives each lambda its own value. Otherwise all of them would share
		// the for variable and see its final value, 16. The paths run from Level/Level01 to
		// Level/Level15.
		for (int n = 1; n <= 15; n++)
		{
			int level = n;
			Host.Prefab("Level/Level" + n.ToString("00"), () => Level(level));
		}
	}

	/// <summary>
	/// Places the object at the parent's world position plus (x, y, z), or at (x, y, z) when there
	/// is no parent. The tag defaults to Untagged, like a new GameObject.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.position = (parent?.transform.position ?? default) + new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(GameObject g, float x, float y, float z, bool trigger = false)
	{
		// The collider is a box of the given size centred on the object. A trigger makes a host
		// contact send OnTriggerEnter instead of the two collision calls.
		var c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return g;
	}

	static Material Paint(string name) => new Material { name = name };

	static void Wheels(GameObject g)
	{
		// The wheels sit one unit ahead of and behind the parent, so the menu truck's FrontWheel
		// ends up at (0, 1, 1).
		Go("FrontWheel", g, z: 1).AddComponent<tyrerot>();
		Go("BackWheel", g, z: -1).AddComponent<tyrerot>();
	}

	static void Path(GameObject g, float speed, params Vector3[] points)
	{
		var move = g.AddComponent<splineMove>();
		move.speed = speed;
		move.waypoints = points;
	}

	static void Menu()
	{
		Go("MenuMusic", tag: "menumusic").AddComponent<AudioSource>();
		// menuUI gets the MainMenu holder, which Host.Prefab keeps out of Host.objects, so it is
		// not live until it is instantiated.
		Go("MenuSceneLoader").AddComponent<MenuSceneLoader>().menuUI = (GameObject)Resources.Load("MainMenu");
		var backdrop = Go("Backdrop");
		// Deactivating Backdrop through disablemenuscene also hides Road, the truck, the sign and
		// both triggers, since activeInHierarchy follows the parents.
		Go("SceneHandler").AddComponent<scenehandler>().menuscene = backdrop;
		var road = Box(Go("Road", backdrop), 4, 1, 4);
		var move = road.AddComponent<endlessmove>();
		move.speed = 10;
		move.patch1 = Go("Patch1", backdrop);
		// Patch2 is 67 units past Patch1, the same gap as between the triggers at z 60 and 127.
		move.patch2 = Go("Patch2", backdrop, z: 67);
		Box(Go("Trigger1", backdrop, z: 60, tag: "trigger1"), 10, 2, 1, true);
		Box(Go("Trigger2", backdrop, z: 127, tag: "trigger2"), 10, 2, 1, true);
		Wheels(Go("Truck", road, y: 1));
		var sign = Go("Sign", backdrop, 6, 3, 30).AddComponent<RotationHelper>();
		sign.duration = 4;
		sign.rotation = 360;
	}

	static GameObject MainMenu()
	{
		var g = Go("MainMenu");
		var menu = g.AddComponent<MainMenu>();
		menu.objectToInstantiate = "LevelSelection";
		(menu.musicbtn = Go("MusicButton", g)).AddComponent<Image>();
		(menu.soundbtn = Go("SoundButton", g)).AddComponent<Image>();
		// These placeholder sprites differ only by name, which is what show prints for them.
		menu.musicon = new Sprite { name = "MusicOn" };
		menu.musicoff = new Sprite { name = "MusicOff" };
		menu.soundon = new Sprite { name = "SoundOn" };
		menu.soundoff = new Sprite { name = "SoundOff" };
		return g;
	}

	static void Game()
	{
		var manager = Go("GameManager").AddComponent<GameManager>();
		manager.snowskybox = Paint("SnowSkybox");
		manager.desertskybox = Paint("DesertSkybox");
		(manager.snowmountains = Go("SnowMountains")).SetActive(false);
		(manager.desertmountains = Go("DesertMountains")).SetActive(false);
		manager.cartexture = new[] { new Texture { name = "RedPaint" }, new Texture { name = "BluePaint" } };
		var car = Box(Go("Car", tag: "Player"), 2, 1, 4);
		car.AddComponent<Rigidbody>();
		car.AddComponent<RCC_CarControllerV3>();
		var player = car.AddComponent<PlayerControl>();
		player.LevelClearMenu = "LevelClearMenu";
		player.LevelFailMenu = "LevelFailMenu";
		player.splashsound = car.AddComponent<AudioSource>();
		player.watersplash = (GameObject)Resources.Load("WaterSplash");
		Go("Body", car, tag: "carbody").AddComponent<SkinnedMeshRenderer>().materials = new[] { Paint("Glass"), Paint("Chrome"), Paint("Body") };
		Wheels(car);
		var camera = Go("Camera");
		camera.AddComponent<RCC_Camera>().target = car;
		var hud = Go("HUD", tag: "hudmenu");
		// Pause hides this HUD, and its CameraLabel and ResetButton children go with it.
		Go("UIManager").AddComponent<UIManager>().hudmenu = hud;
		hud.AddComponent<AudioSource>();
		var cameras = hud.AddComponent<CameraSwitch>();
		// Only FollowCamera stays active, because the other two are switched off just below.
		cameras.objects = new[] { Go("FollowCamera", camera), Go("TopCamera", camera), Go("SideCamera", camera) };
		cameras.objects[1].SetActive(false);
		cameras.objects[2].SetActive(false);
		cameras.text = Go("CameraLabel", hud).AddComponent<Text>();
		Go("ResetButton", hud).AddComponent<LevelReset>();
	}

	static GameObject Level(int n)
	{
		var g = Go("Level" + n.ToString("00"));
		// The box is centred at y -1 with height 1, so the ground's top is at y -0.5, and it runs
		// from z -200 to 200.
		Box(Go("Ground", g, y: -1, tag: "Ground"), 100, 1, 400);
		Box(Go("Wall", g, 8, 1, 30), 1, 3, 20);
		// Water, checkpoints and parking shift by the level number n, so level 3 has its water at
		// z 103 and its parking at z 153.
		Box(Go("Water", g, z: 100 + n, tag: "water"), 20, 1, 10, true);
		for (int i = 1; i <= 2; i++)
		{
			// Checkpoints land at z 40 + n and 80 + n, turned 10 and 20 degrees about y. For level
			// 1 that is z 41 and 81.
			var checkpoint = Box(Go("Checkpoint" + i, g, z: 40 * i + n, tag: "respawnpos"), 10, 3, 1, true);
			checkpoint.transform.localEulerAngles = new Vector3(0, 10 * i, 0);
			// The marker ends up 5 above its checkpoint: Flag adds 2 and Marker adds 3 more.
			Go("Marker", Go("Flag", checkpoint, y: 2), y: 3).AddComponent<MeshRenderer>().materials = new[] { Paint("Flag") };
		}
		Box(Go("Parking", g, z: 150 + n, tag: "Parking"), 6, 2, 8, true);
		var lift = Go("Lift", g, -8, 0, 20).AddComponent<updownmover>();
		lift.points = 3;
		lift.delayspeed = 2;
		lift.axis = "y";
		Prop(g, "Barrel", itweenanim.chooseItweenanim.moveBy, "x", 4, iTween.LoopType.pingPong);
		Prop(g, "Windmill", itweenanim.chooseItweenanim.rotateBy, "z", 1, iTween.LoopType.loop);
		var fan = Go("Fan", g, -6, 4, 60).AddComponent<RotationHelper>();
		fan.duration = 2;
		fan.rotation = 360;
		return g;
	}

	static void Prop(GameObject level, string name, itweenanim.chooseItweenanim kind, string axis, float points, iTween.LoopType loop)
	{
		// Every prop lands at (-6, 0, 80) relative to its level, so Barrel and Windmill share that
		// spot.
		var anim = Go(name, level, -6, 0, 80).AddComponent<itweenanim>();
		anim.tweenanims = kind;
		anim.axis = axis;
		anim.points = points;
		anim.delayspeed = 4;
		anim.looptype = loop;
	}

	static void Samples()
	{
		// This is the only Camera in the scene, so Camera.main finds it and its rays start at (0,
		// 5, -10).
		Go("Main Camera", y: 5, z: -10).AddComponent<Camera>();
		var mover = Go("CameraMover");
		// The path's legs are 10 and 10 long, so at speed 2 a started move takes 20 / 2 = 10
		// seconds.
		Path(mover, 2, new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10));
		var demo = mover.AddComponent<CameraInputDemo>();
		var walker = Go("Walker");
		Path(walker, 2, new Vector3(-5, 0, 0), new Vector3(-5, 0, 8));
		walker.AddComponent<Animator>();
		walker.AddComponent<PathInputDemo>();
		Box(Go("Floor", y: -0.5f, z: 10), 20, 1, 20);
		Go("Marker", y: 1).AddComponent<PlaceTargetWithMouse>();
		// The event's only listener passes a message to the camera mover's CameraInputDemo.
		var trigger = Box(Go("EventTrigger", null, 6, 0, 5), 2, 2, 2);
		(trigger.AddComponent<EventCollisionTrigger>().myEvent = new UnityEvent()).AddListener(() => demo.ShowInformation("The event trigger fired"));
		// This is a trigger box, so a host contact with it sends OnTriggerEnter to both objects.
		var guard = Box(Go("NavWalker", null, 8, 0, 5), 1, 2, 1, true);
		// The waypoints are 4 apart, so at navMove's default speed of 1 each leg takes 4 seconds.
		guard.AddComponent<navMove>().waypoints = new[] { new Vector3(8, 0, 5), new Vector3(8, 0, 9) };
		guard.AddComponent<NavMeshAgent>();
		guard.AddComponent<Rigidbody>();
		Box(Go("Crate", null, 6, 0, 30), 1, 1, 1).AddComponent<Rigidbody>();
	}
}
