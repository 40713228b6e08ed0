/*
 * Checks single parts of the game in small scenes built by hand: Make adds a configured component
 * to a new named object, and Plane and Panel build an aeroplane and bare UI panels. Some tests
 * load a full level first so that parts such as PlaneGame find its plane, waypoints and ground;
 * others call a part's method directly. Time moves with Run or EngineLoop.Frame, and contacts come
 * from the box physics here, so tests move objects into and out of overlap rather than letting
 * them fall.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using Exploder;
using Xunit;

// The parts that levels are made of, each in a small scene of its own.
public class PartTests : Play
{
	/// <summary>
	/// Velocity is set after the rotation so the plane flies along its turned nose; Euler takes x,
	/// y, z but turns in z, x, y order.
	/// </summary>
	static GameObject Plane(Vector3 at, Vector3 euler, float speed)
	{
		var plane = Make<Rigidbody>("Plane", null, at).gameObject;
		plane.AddComponent<AeroplaneController>();
		plane.transform.rotation = Quaternion.Euler(euler.x, euler.y, euler.z);
		plane.GetComponent<Rigidbody>().velocity = plane.transform.forward * speed;
		return plane;
	}

	static RectTransform Panel(string name) => new GameObject(name).AddComponent<RectTransform>();

	[Fact]
	public void TheHudFollowsTheAeroplanesReadouts()
	{
		// Pitch 10 puts the pitch ladder at 170 and pitch -10 at -170; speed 5 puts the speed
		// ladder at -50; roll 20 tilts the horizon to about 340, read back in 0 to 360; heading
		// 30.2 reads 31.
		var plane = Plane(new Vector3(0, 30, 0), new Vector3(10, 30.2f, 20), 5);
		var hud = Make<HudController>("Hud", h =>
		{
			h.vehicle = plane;
			(h.panelHudHorizon, h.panelHudHorizonSteps, h.panelHudSpeedSteps, h.panelHudAltSteps) = (Panel("Horizon"), Panel("Pitch"), Panel("Speed"), Panel("Alt"));
			h.labelCompass = new GameObject("Compass").AddComponent<Text>();
		});
		Run(0.6f);
		Assert.Equal(170, hud.panelHudHorizonSteps.localPosition.y, 2);
		Assert.Equal(-50, hud.panelHudSpeedSteps.localPosition.y, 2);
		Assert.Equal(-AeroplaneController.Instance.AdjustedHeightAboveLanding * 10, hud.panelHudAltSteps.localPosition.y, 2);
		Assert.Equal("31", hud.labelCompass.text);
		Assert.InRange(hud.panelHudHorizon.localEulerAngles.z, 339, 341);

		plane.transform.rotation = Quaternion.Euler(-10, 0, 0);
		Run();
		Assert.Equal(-170, hud.panelHudHorizonSteps.localPosition.y, 2);
	}

	[Fact]
	public void HudLaddersStepByHalfAnImageAndTheCompassWrapsAt360()
	{
		// Ladder steps stand half the 20-unit image height apart (100, 110, 120) with labels
		// rising by 5; compass marks stand half the 40-unit width apart and count by 180, so the
		// third wraps from 360 to 0.
		var image = Panel("Step");
		image.sizeDelta = new Vector2(40, 20);
		new GameObject("Label").AddComponent<Text>().transform.SetParent(image);
		var ladder = Make<CreateHudElement>("Ladder", l => l.image = image);
		var compass = Make<CreateHudElementCompass>("Compass", c => (c.image, c.numberOfLadderImages, c.stepsToIncrement) = (image, 3, 180));
		Run();
		var steps = Enumerable.Range(0, 3).Select(i => ladder.transform.GetChild(i)).ToArray();
		Assert.Equal(80, ladder.transform.childCount);
		Assert.Equal(new[] { "0", "5", "10" }, steps.Select(s => s.GetComponentInChildren<Text>().text));
		Assert.Equal(new[] { 100f, 110f, 120f }, steps.Select(s => s.localPosition.y));
		var marks = Enumerable.Range(0, 3).Select(i => compass.transform.GetChild(i)).ToArray();
		Assert.Equal(new[] { "0", "180", "0" }, marks.Select(s => s.GetComponentInChildren<Text>().text));
		Assert.Equal(new[] { -121f, -101f, -81f }, marks.Select(s => s.localPosition.x));
	}

	[Fact]
	public void TheGameUiAndJoystickShowTheAeroplanesReadouts()
	{
		// Speed 12.7 and height 33.9 read as 12 and 33. A roll of 30 degrees tilts the stick by 30
		// × Deg2Rad × 50, about 26.18, read back as 333.82.
		var plane = Plane(new Vector3(0, 33.9f, 0), new Vector3(0, 0, 30), 12.7f);
		var ui = Make<GameUI>("GameUI", u => (u.SpeedIndiciatorText, u.HeightIndiciatorText) = (Panel("Speed").gameObject.AddComponent<Text>(), Panel("Height").gameObject.AddComponent<Text>()));
		var stick = Make<JoystickTilt>("Stick", j => j.PlaneController = plane.GetComponent<AeroplaneController>());
		Run();
		Assert.Equal("12", ui.SpeedIndiciatorText.text);
		Assert.Equal("33", ui.HeightIndiciatorText.text);
		Assert.Equal(360 - 30 * Mathf.Deg2Rad * 50, stick.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void ARayShowsADynamicHudAndHidesItWhenItHitsNothing()
	{
		// The marker 20 units along +z has a unit box and starts hidden; the eye at the origin
		// facing +z hits it and shows it, and turned 90 degrees about y it faces +x, misses and
		// hides it again.
		Make<bl_HudManager>("HudManager");
		var hud = Make<bl_Hud>("Marker", h => h.HudInfo.ShowDynamically = true, new Vector3(0, 0, 20));
		hud.gameObject.AddComponent<Collider>();
		Run();
		Assert.Same(hud.HudInfo, bl_HudManager.instance.Huds.Single());
		Assert.Same(hud.transform, hud.HudInfo.m_Target);
		Assert.True(hud.HudInfo.Hide);

		var eye = Make<bl_RayHelper>("Eye");
		Run();
		Assert.False(hud.HudInfo.Hide);
		eye.transform.rotation = Quaternion.Euler(0, 90, 0);
		Run();
		Assert.True(hud.HudInfo.Hide);
	}

	[Fact]
	public void SimpleFlightSpeedsUpTurnsAndFliesForward()
	{
		var flight = Make<SimpleFlight>("Plane", f => f.gameObject.AddComponent<Rigidbody>());
		// Holding the left button for 0.5 s brings speed to 25; Q then turns the yaw, read back
		// between 180 and 359, while the plane keeps moving along +z.
		Input.mouse[0] = true;
		EngineLoop.Frame(0.5f);
		Assert.Equal(25, flight.speed, 2);
		Input.mouse[0] = false;
		Input.held.Add(KeyCode.Q);
		EngineLoop.Frame(0.1f);
		Assert.InRange(flight.transform.eulerAngles.y, 180, 359);
		Assert.True(flight.transform.position.z > 0);
	}

	[Fact]
	public void PlaneGameAimsAtTheCurrentWaypointAndItsApproach()
	{
		LoadLevel();
		Run();
		// The expected approach height is sin 20° times the length of (0, 10, 100): 0.342 × 100.5
		// ≈ 34.4, and the offset is that less the plane's height of 10, about 24.4.
		Obj("Plane").transform.position = new Vector3(0, 10, 100);
		var game = Make<PlaneGame>("PlaneGame");
		Run();
		Assert.Same(Obj("Waypoint"), game.PlaneController.Landing);
		Assert.Equal(Mathf.Sin(20 * Mathf.Deg2Rad) * new Vector3(0, 10, 100).magnitude, game.DesiredHeightOfApproach, 2);
		Assert.Equal(game.DesiredHeightOfApproach - 10, game.HeightOffset, 2);
		game.StopGame();
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void APlaneBreaksUpOnTheGroundAndStopsTheGame()
	{
		LoadLevel();
		Run();
		Make<PlaneGame>("PlaneGame");
		var jet = Make<PlaneDeparentExplode>("Jet", j =>
		{
			j.ExplodedPlaneParts = new[] { new GameObject("Wing").transform, new GameObject("Tail").transform };
			Array.ForEach(j.ExplodedPlaneParts, p => p.SetParent(j.transform));
			j.gameObject.AddComponent<Collider>();
			j.gameObject.AddComponent<AudioSource>();
			j.GameStopDelay = 0.2f;
		}, new Vector3(500, 0, 0));
		// Made at x 500 and then moved onto the ground: within 0.05 s its parts are unparented
		// with bodies of mass 20, the camera follows the first part and the sound is off; 0.2 s
		// later time stops.
		jet.transform.position = Obj("Ground").transform.position;
		Run(0.05f);
		Assert.All(jet.ExplodedPlaneParts, p => Assert.Null(p.parent));
		Assert.All(jet.ExplodedPlaneParts, p => Assert.Equal(20, p.GetComponent<Rigidbody>().mass));
		Assert.Equal("Wing", Find<AutoCam>().Target.name);
		Assert.False(jet.GetComponent<AudioSource>().enabled);
		Run(0.3f);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PreStartActionsRunAsTheLevelStarts()
	{
		LoadLevel();
		var outline = new GameObject("Accel").AddComponent<Outline>();
		var fade = outline.gameObject.AddComponent<OutlineFadeInOut>();
		// Level 0's actions remove the fade script after 0.2 s and later set the outline to the
		// end colour; level 4's set the engine power and remove DesertColliders.
		var actions = Find<Level>().gameObject.AddComponent<Level_0_PreStartActions>();
		(actions.AccelOutline, actions.FadeOutline, actions.AccelOutlineRemoveTime, actions.AccelOutlineEndColor) = (fade, outline, 0.2f, Color.green);
		Run(0.4f);
		Assert.Null(Find<OutlineFadeInOut>());
		Run(1f);
		Assert.Equal(Color.green, outline.effectColor);

		LoadLevel();
		new GameObject("DesertColliders");
		var level4 = Find<Level>().gameObject.AddComponent<Level_4_PreStart>();
		(level4.AeroplaneController, level4.MaxEnginePower) = (Find<AeroplaneController>(), 99);
		Run();
		Assert.Equal(99, Find<AeroplaneController>().MaxEnginePower);
		Assert.Null(Obj("DesertColliders"));
	}

	[Fact]
	public void CompleteActionsPlayBeforeTheLevelEnds()
	{
		LoadLevel();
		// Completion closes the cargo at once and plays the close sound; by 1.6 s that sound is
		// stopped and the props run, and the canvas waits for TimeToComplete, 2 s.
		var cargo = Find<Level>().gameObject.AddComponent<Level3_1_Complete>();
		cargo.Plane = new GameObject("CargoPlane");
		var animator = cargo.Plane.AddComponent<Animator>();
		cargo.cameraManager = Make<RCCCamManager>("Cameras", m => m.Cameras = new[] { new GameObject("ChaseCamera") });
		cargo.CompleteCamera = new GameObject("CompleteCamera");
		cargo.CompleteCamera.SetActive(false);
		(cargo.CloseSoundSource, cargo.PropSound, cargo.TimeToComplete) = (cargo.Plane.AddComponent<AudioSource>(), cargo.CompleteCamera.AddComponent<AudioSource>(), 2f);
		Run();
		Find<Game>().LevelComplete();
		Assert.Equal(new[] { "close_cargo_trigger" }, animator.triggers);
		Assert.Null(Obj("ChaseCamera"));
		Assert.True(cargo.CloseSoundSource.isPlaying);
		Run(1.6f);
		// isPlaying never clears by itself here, so false means the script called Stop.
		Assert.False(cargo.CloseSoundSource.isPlaying);
		Assert.True(cargo.PropSound.isPlaying);
		Assert.Equal("props_trigger", animator.triggers.Last());
		Assert.Null(Obj("LevelCompleteCanvas"));
		Run(0.5f);
		Assert.NotNull(Obj("LevelCompleteCanvas"));

		LoadLevel();
		// Level 5 frees the container: its hinge goes, drag drops to 0, the ropes go and the
		// camera follows the tank.
		var lift = Find<Level>().gameObject.AddComponent<Level_5_Complete>();
		lift.LiftComtainer = new GameObject("LiftComtainer");
		lift.LiftComtainer.AddComponent<HingeJoint>();
		lift.LiftComtainer.AddComponent<Rigidbody>().drag = 2;
		(lift.Ropes, lift.StaticTank, lift.FollowCamera) = (new GameObject("Ropes"), new GameObject("Tank"), Make<FollowTargetCamera>("FollowCamera"));
		Run();
		Find<Game>().LevelComplete();
		Assert.Empty(lift.LiftComtainer.GetComponents<HingeJoint>());
		Assert.Same(lift.StaticTank.transform, lift.FollowCamera.Target);
		Assert.Equal(0, lift.LiftComtainer.GetComponent<Rigidbody>().drag);
		Assert.Null(Obj("Ropes"));
	}

	[Fact]
	public void CamerasFollowTheirTargetAndTakeNewSpeedsAfterTheirDelay()
	{
		var target = new GameObject("Target").transform;
		// The target faces +x, so the smooth follow ends 10 units behind it at x -10, 4 to 5 units
		// up, looking at it; both resets apply their new speeds after 0.2 s.
		target.rotation = Quaternion.Euler(0, 90, 0);
		var follow = Make<SmoothFollowCSharp>("Camera", s => s.target = target);
		var autoCam = Make<AutoCam>("AutoCam");
		Make<AutoCamReset>("AutoCamReset", r => (r.Cam, r.ResetTime) = (autoCam, 0.2f));
		var followCamera = Make<FollowTargetCamera>("FollowCamera");
		Make<FollowTargetCameraReset>("FollowReset", r => (r.Camera, r.ResetTime) = (followCamera, 0.2f));
		Run(2f);
		Assert.Equal(-10, follow.transform.position.x, 0);
		Assert.InRange(follow.transform.position.y, 4, 5.01f);
		Assert.InRange(Vector3.Angle(follow.transform.forward, target.position - follow.transform.position), 0, 1);
		Assert.Equal(8, autoCam.MoveSpeed);
		Assert.Equal(5, followCamera.PositionFolowForce);
	}

	[Fact]
	public void UiEffectsFlyFadeColourAndLabel()
	{
		// The title starts off to the left, reaches x 0 after its 0.2 s flight, then flies out and
		// is hidden with x back at 0. PauseAfter stops time once the flight ends.
		var fly = Make<FlyIn>("Title", f => (f.FlyInOnStart, f.Time, f.FlyOut, f.FlyOutDelay, f.HideAfter) = (true, 0.2f, true, 0.2f, true));
		Run();
		Assert.InRange(fly.transform.localPosition.x, -1000, -800);
		Run(0.3f);
		Assert.Equal(0, fly.transform.localPosition.x);
		Run(0.5f);
		Assert.Null(Obj("Title"));
		Assert.Equal(0, fly.transform.localPosition.x);
		var pause = Make<FlyIn>("Pause", f => (f.FlyInOnStart, f.Time, f.PauseAfter, f.FlyOutDelay) = (true, 0.1f, true, 0.1f));
		Run(0.4f);
		Assert.Equal(0, Time.timeScale);
		Time.timeScale = 1;

		// The outline alpha rises through the first second and falls after, so the fade runs in
		// and out.
		var fade = Make<OutlineFadeInOut>("Outline", f => f.FadeOutline = f.gameObject.AddComponent<Outline>());
		Run(0.5f);
		Assert.InRange(fade.FadeOutline.effectColor.a, 0.2f, 0.9f);
		Run(0.5f);
		Assert.True(fade.FadeOutline.effectColor.a > 0.8f);
		Run(0.6f);
		Assert.True(fade.FadeOutline.effectColor.a < 0.6f);

		var vertices = new VertexHelper();
		// Vertices at heights 0, 10 and 5 get red 0, 255 and 128: bottom, top and halfway, where
		// 0.5 × 255 = 127.5.
		Array.ForEach(new[] { 0f, 10f, 5f }, y => vertices.AddVert(new UIVertex { position = new Vector3(0, y, 0) }));
		Make<GradientEffect>("Gradient").ModifyMesh(vertices);
		var colours = Enumerable.Range(0, 3).Select(i => { var v = new UIVertex(); vertices.PopulateUIVertex(ref v, i); return v.color.r; });
		Assert.Equal(new byte[] { 0, 255, 128 }, colours);

		var parent = new GameObject("Parent");
		// Without textFromParent the label shows its own object's name; with it, the parent's.
		var label = Make<SetTextFromParentOrGameObjectName>("Label", s => s.gameObject.AddComponent<Text>());
		var fromParent = Make<SetTextFromParentOrGameObjectName>("Child", s => (s.textFromParent, s.gameObject.AddComponent<Text>().transform.parent) = (true, parent.transform));
		Run();
		Assert.Equal("Label", label.GetComponent<Text>().text);
		Assert.Equal("Parent", fromParent.GetComponent<Text>().text);
	}

	[Fact]
	public void WorldObjectsTurnEaseAndReactToThePlayer()
	{
		// rot_speed_y 90 over 0.25 s gives about 22.5 degrees; the blades at scrollbar 0.5 read z
		// 270; one 0.02 s frame after the target jumps to x 20 the gun is at x 12.
		var rotor = Make<RotateGameObject>("Rotor", r => r.rot_speed_y = 90);
		var blades = Make<SpinBlades>("Blades", b => b.SpeedScrollbar = b.gameObject.AddComponent<Scrollbar>());
		blades.SpeedScrollbar.value = 0.5f;
		var target = new GameObject("Target").transform;
		target.position = new Vector3(10, 0, 0);
		var gun = Make<GunTarget>("Gun", g => g.target = target);
		EngineLoop.Frame(0.25f);
		Assert.InRange(rotor.transform.eulerAngles.y, 20, 25);
		Assert.Equal(270, blades.transform.eulerAngles.z, 1);
		target.position = new Vector3(20, 0, 0);
		EngineLoop.Frame(0.02f);
		Assert.Equal(12, gun.transform.position.x, 2);

		var gate = Make<GameObjectTrigger>("Gate", g => g.ObjectSwitch = new GameObject("Barrier"));
		gate.gameObject.AddComponent<Collider>().isTrigger = true;
		var animator = gate.gameObject.AddComponent<Animator>();
		gate.gameObject.AddComponent<OpenBoomGate>();
		// The truck is moved out and back so each entry is a fresh overlap, since Enter is sent
		// only for pairs not touching on the last step; only a Player-tagged entry opens the gate
		// and removes Barrier, and leaving brings it back.
		var visitor = new GameObject("Truck");
		visitor.transform.position = new Vector3(50, 0, 0);
		visitor.AddComponent<Collider>();
		EngineLoop.Frame(0.02f);
		visitor.transform.position = Vector3.zero;
		EngineLoop.Frame(0.02f);
		Assert.NotNull(Obj("Barrier"));
		Assert.Empty(animator.triggers);
		visitor.transform.position = new Vector3(50, 0, 0);
		visitor.tag = "Player";
		EngineLoop.Frame(0.02f);
		visitor.transform.position = Vector3.zero;
		EngineLoop.Frame(0.02f);
		Assert.Null(Obj("Barrier"));
		Assert.Equal(new[] { "open_trigger" }, animator.triggers);
		visitor.transform.position = new Vector3(50, 0, 0);
		EngineLoop.Frame(0.02f);
		Assert.NotNull(Obj("Barrier"));
	}

	[Fact]
	public void InterceptAimsWhereTheShotMeetsTheTarget()
	{
		Vector3 Aim(Vector3 velocity, float shotSpeed) => TargetFirstOrderIntercept.FirstOrderIntercept(Vector3.zero, Vector3.zero, shotSpeed, new Vector3(100, 0, 0), velocity);
		// Target at x 100 moving up at 10, shot at 20: 100² + (10t)² = (20t)² gives t = 5.7735, so
		// the aim is at y 57.735.
		Assert.Equal(57.735f, Aim(new Vector3(0, 10, 0), 20).y, 2);
		Assert.Equal(new Vector3(100, 0, 0), Aim(Vector3.zero, 20));
		// No path: the target crosses faster than the shot; aim at where it is.
		Assert.Equal(new Vector3(100, 0, 0), Aim(new Vector3(0, 30, 0), 10));
		// Equal speeds: one path when it comes closer, none when it runs away.
		Assert.Equal(new Vector3(50, 0, 0), Aim(new Vector3(-10, 0, 0), 10));
		Assert.Equal(new Vector3(100, 0, 0), Aim(new Vector3(10, 0, 0), 10));
	}

	[Fact]
	public void TransformExtensionsFindChildrenAndReset()
	{
		var root = new GameObject("Root").transform;
		var arm = new GameObject("Arm").transform;
		var hand = new GameObject("Hand").transform;
		arm.SetParent(root);
		hand.SetParent(arm);
		// The search includes the start transform itself and reaches grandchildren; a missing name
		// gives null.
		Assert.Same(root, root.FindChildByName("Root"));
		Assert.Same(hand, root.FindChildByName("Hand"));
		Assert.Null(root.FindChildByName("Foot"));

		root.position = new Vector3(5, 5, 5);
		hand.localRotation = Quaternion.Euler(0, 45, 0);
		hand.localScale = new Vector3(2, 2, 2);
		hand.ResetTransformation();
		// Compared as one-decimal strings so float error from the parent's offset can't fail it;
		// the hand goes back to the world origin, not just to local zero.
		Assert.Equal(Vector3.zero.ToString(), hand.position.ToString());
		Assert.Equal(Quaternion.identity, hand.localRotation);
		Assert.Equal(Vector3.one, hand.localScale);
	}

	[Fact]
	public void ExplosionsGoOffAndSaveEachFragmentsMesh()
	{
		// The bomb is still there after 0.5 s and gone after 3 s, having logged Explode.
		Make<ExplodeTest>("Bomb", b => b.gameObject.AddComponent<ExploderObject>());
		EngineLoop.Frame(0.5f);
		Assert.NotNull(Obj("Bomb"));
		EngineLoop.Frame(2.5f);
		Assert.Null(Obj("Bomb"));
		Assert.Contains("Explode", Log);

		for (int i = 0; i < 6; i++)
		{
			var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, new Vector3(i, 0, 0) }, triangles = new[] { 0, 1, 2 } };
			new GameObject("fragment_" + i).AddComponent<MeshFilter>().mesh = mesh;
		}
		// Exploding stops time and writes each fragment's mesh under Assets; fragment_5's third
		// vertex is (5, 0, 0). The folder is deleted afterwards because it is written into the
		// working directory.
		Make<PlaneExploder>("Plane").OnExplode();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "v 0 0 0", "v 0 1 0", "v 5 0 0", "f 0 1 2" }, File.ReadAllLines("Assets/fragment_5.asset"));
		Assert.True(File.Exists("Assets/fragment_0.asset"));
		Directory.Delete("Assets", true);
	}

	[Fact]
	public void DebugScriptsLogTheirMessages()
	{
		Make<ClickTest>("Button").Test();
		Make<MathTest>("Maths");
		Run();
		Assert.Contains("Test", Log);
		// Mathf.Cos takes radians; the two values are logged on consecutive lines.
		Assert.Contains(Mathf.Cos(20) + Environment.NewLine + Mathf.Cos(20) * 10, Log);
	}
}
