// The engine's part of the scenes: the engine would load them from the project's scene files; here
// each scene's objects are built in code when it loads, holding only what the scripts look up or
// point at, under the names the scripts find them by.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

public static class Scenes
{
	public static readonly (string title, string desc, string scene, bool water)[] Levels =
	{
		("Airfield", "Fly the cargo to the airfield and park it.", "level_0_airfield_scene", false),
		("Harbour", "Take the cargo across the bay to the harbour.", "level_1_harbour_scene", true)
	};

	static bool registered;

	public static void Register()
	{
		if (!registered) SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		registered = true;
	}

	static void Build(string scene)
	{
		switch (scene)
		{
			case "Intro":
				Add<StartScene>("StartScene").LoadingText = Label("LoadingText", "Loading...", false).gameObject;
				Add<ShareHandler>("ShareHandler");
				break;
			case "level_select":
				LevelSelect();
				break;
			case "game_base":
				GameBase();
				break;
			default:
				Level(scene, Levels.Any(l => l.scene == scene && l.water));
				break;
		}
	}

	static GameObject Obj(string name, bool active = true, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent) g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, bool active = true) where T : Component => Obj(name, active).AddComponent<T>();

	static Text Label(string name, string text = "", bool active = true)
	{
		var label = Add<Text>(name, active);
		label.text = text;
		return label;
	}

	static void LevelSelect()
	{
		var menu = Add<LevelMenu>("LevelMenu");
		Add<IAPManager>("IAPManager");
		Obj("UnlockAllLevels");
		Obj("VideoSkipButton");
		menu.TitleText = Label("TitleText");
		menu.DescText = Label("DescText");
		menu.PrevButton = Obj("PrevButton");
		menu.NextButton = Obj("NextButton");
		menu.VehicleFlyIn = Add<FlyIn>("VehicleStand");
		menu.TitleFlyIn = menu.TitleText.gameObject.AddComponent<FlyIn>();
		menu.LoadingText = Label("LoadingText", "Loading...", false);
		foreach (var (title, desc, scene, water) in Levels)
		{
			var vehicle = Obj(title + "Vehicle", true, menu.VehicleFlyIn.gameObject);
			menu.Vehicles.Add(vehicle);
			menu.Levels.Add(new LevelMenu.LevelMenuInfo { Title = title, Desc = desc, LevelVehicle = vehicle, SceneName = scene, WaterScene = water });
		}
	}

	static void GameBase()
	{
		var game = Add<Game>("Game");
		game.WaypointParticles = Obj("WaypointParticles");
		game.WaypointParticles.AddComponent<ParticleSystem>();
		game.WaypointParticlesExclamation = Obj("WaypointParticlesExclamation");
		game.ParkingCompleteImage = Add<Image>("ParkingCompleteImage");
		game.ParkingCompleteAlphaImage = Add<Image>("ParkingCompleteAlphaImage", false);
		game.HudManager = Add<bl_HudManager>("HudManager");
		game.HudManager.Huds.Add(new bl_HudInfo());
		game.Map = Add<MapCanvasController>("Map");
		game.GameWorld = Obj("GameWorld");
		game.IslandTerrain = Obj("IslandTerrain");
		game.Base = Obj("Base");
		game.LevelCompleteCanvas = Obj("LevelCompleteCanvas", false);
		game.NextLevelButton = Obj("NextLevelButton", true, game.LevelCompleteCanvas);
		game.LevelFailedCanvas = Obj("LevelFailedCanvas", false);
		game.RetryButton = Obj("RetryButton", true, game.LevelFailedCanvas);
		game.LoadingText = Label("LoadingText", "Loading...", false).gameObject;
		var timer = Add<GameTimer>("GameTimer");
		timer.TimerLabel = timer.gameObject.AddComponent<Text>();
		game.GameTimer = timer.gameObject;
		Add<GameMenu>("GameMenu").Menu = Obj("Menu", false);
		Obj("ScoresButton");
		Obj("DeactivateMap");
		Add<TI_Waves>("Waves");
	}

	static void Level(string scene, bool water)
	{
		// A water level loads alone, so it carries the base scene's objects itself.
		if (water) GameBase();
		var level = Add<Level>(scene);
		level.ShowIslandTerrain = !water;
		level.EnableWaves = water;
		level.DeactivateBeforeBegin = new[] { Obj("StartHint") };
		var first = Waypoint("Waypoint", 100);
		first.ActivateObjects = new[] { Obj("Cargo", false) };
		first.DeactivateMap = true;
		var parking = Waypoint("ParkingWaypoint", 200);
		parking.ParkingWaypoint = true;
		level.Waypoints.Add(first);
		level.Waypoints.Add(parking);

		var ui = Add<GameUI>("GameUI");
		ui.SpeedIndiciatorText = Label("SpeedText");
		ui.HeightIndiciatorText = Label("HeightText");
		level.GameUI = ui.gameObject;

		var plane = Obj("Plane");
		plane.tag = "Player";
		plane.AddComponent<Collider>().size = new Vector3(4, 2, 4);
		plane.AddComponent<Rigidbody>();
		plane.AddComponent<AeroplaneController>();
		plane.AddComponent<AudioSource>();
		var body = Obj("PlaneBody", true, plane);
		body.AddComponent<Renderer>();
		var exploder = plane.AddComponent<PlaneExploder>();
		exploder.PiecesToHide = new[] { body };
		exploder.ExplodedPlaneRoot = Obj("ExplodedPlane", false);
		Obj("PlaneWreck", true, exploder.ExplodedPlaneRoot);
		exploder.ExplosionParticles = Obj("ExplosionParticles", true, plane);
		exploder.GameStopDelay = 2f;
		level.Vehicle = plane.transform;
		Add<AutoCam>("AutoCam");

		var ground = Obj("Ground");
		ground.tag = "Ground";
		ground.transform.position = new Vector3(0, -50, 0);
		var land = ground.AddComponent<Collider>();
		land.isTrigger = true;
		land.size = new Vector3(2000, 1, 2000);
	}

	static Waypoint Waypoint(string name, float distance)
	{
		var waypoint = Add<Waypoint>(name);
		waypoint.transform.position = new Vector3(0, 0, distance);
		var zone = waypoint.gameObject.AddComponent<Collider>();
		zone.isTrigger = true;
		zone.size = new Vector3(20, 20, 20);
		return waypoint;
	}
}
