/*
 * Plays the game's screens end to end: each test loads a scene, runs it, clicks named buttons or
 * moves the player onto named objects, then checks the next scene loaded, the stored PlayerPrefs
 * values, the log and which objects exist. Values put into PlayerPrefs before a Load act as
 * progress kept from an earlier session. Game's static CurrentLevelNum and GameMode carry state
 * from one scene to the next.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

// The game's flow, played as the example plays it.
public class FlowTests : Play
{
	/// <summary>
	/// With nothing saved, Intro leaves CurrentLevelNum at 0 and sets up the ad plug-in; with saved
	/// values it reads both level numbers back. StartGame goes through the level select in Normal
	/// mode, while StartTimeTrialGame loads the base and mountain scenes directly.
	/// </summary>
	[Fact]
	public void StartScreenLoadsProgressAndStartsEitherMode()
	{
		Load("Intro");
		Run();
		Assert.Equal(0, Game.CurrentLevelNum);
		Assert.Contains("app key", Log);
		Assert.Contains("interstitial init", Log);

		PlayerPrefs.SetInt("CurrentLevelNum", 1);
		PlayerPrefs.SetInt("TopLevelNum", 1);
		Load("Intro");
		Run();
		Assert.Equal(1, Game.CurrentLevelNum);
		Assert.Equal(1, Game.TopLevelNum);
		Program.Click("StartGame");
		Assert.Equal("level_select", Loaded);
		Assert.Equal(Game.Mode.Normal, Game.GameMode);

		Load("Intro");
		Run();
		Program.Click("StartTimeTrialGame");
		Assert.Equal("game_base,level_7_mountain_scene", Loaded);
		Assert.Equal(Game.Mode.TimeTrial, Game.GameMode);
	}

	/// <summary>
	/// TopLevelNum 1 opens levels 0 and 1. The arrows appear only after a delay, which the 2.1 s
	/// run passes; on level 1, the furthest reached, only Prev shows.
	/// </summary>
	[Fact]
	public void LevelSelectShowsALevelAndOffersNextOnlyUpToProgress()
	{
		PlayerPrefs.SetInt("TopLevelNum", 1);
		Load("level_select");
		Run();
		Assert.Equal("Airfield", Obj("TitleText").GetComponent<Text>().text);
		Assert.NotNull(Obj("AirfieldVehicle"));
		Assert.Null(Obj("NextButton"));
		Run(2.1f);
		Assert.NotNull(Obj("NextButton"));
		Assert.Null(Obj("PrevButton"));

		Program.Click("ClickNext");
		Assert.Equal("Take the cargo across the bay to the harbour.", Obj("DescText").GetComponent<Text>().text);
		Assert.Null(Obj("AirfieldVehicle"));
		Run(2.1f);
		Assert.NotNull(Obj("PrevButton"));
		Assert.Null(Obj("NextButton"));

		Program.Click("ClickPrev");
		Assert.NotNull(Obj("AirfieldVehicle"));
	}

	/// <summary>
	/// With no progress Next stays hidden. A purchase here fails, returns to Intro and stores
	/// levels_unlocked as -1; the success event then stores 1 and shows Next although TopLevelNum
	/// was never set.
	/// </summary>
	[Fact]
	public void NextStaysHiddenPastProgressUntilAllLevelsAreBought()
	{
		Load("level_select");
		Run(2.1f);
		Assert.Null(Obj("NextButton"));

		Program.Click("HandlePurchase");
		Assert.Contains("purchaseFailedEvent", Log);
		Assert.Equal("Intro", Loaded);
		Assert.Equal(-1, Saved("levels_unlocked"));

		Load("level_select");
		Run();
		// Nothing here makes a purchase succeed, so the test raises the success event itself.
		GoogleIABManager.purchaseSucceeded(new GooglePurchase());
		Run();
		Assert.Equal(1, Saved("levels_unlocked"));
		Assert.Equal("level_select", Loaded);
		Run(2.1f);
		Assert.Null(Obj("UnlockAllLevels"));
		Assert.Null(Obj("VideoSkipButton"));
		Assert.NotNull(Obj("NextButton"));
	}

	/// <summary>
	/// Level 0 loads with game_base and logs its analytics event; level 1 loads its harbour scene
	/// alone, with no island terrain and the wave script enabled.
	/// </summary>
	[Fact]
	public void LoadGameLoadsLandLevelsOnTheBaseAndWaterLevelsAlone()
	{
		Load("level_select");
		Run();
		Program.Click("LoadGame");
		Assert.Contains("Analytics level0: level=0", Log);
		Assert.Equal("game_base,level_0_airfield_scene", Loaded);

		PlayerPrefs.SetInt("CurrentLevelNum", 1);
		Load("level_select");
		Run();
		Program.Click("LoadGame");
		Assert.Equal("level_1_harbour_scene", Loaded);
		Run();
		Assert.Null(Obj("IslandTerrain"));
		Assert.True(Find<TI_Waves>().enabled);
	}

	[Fact]
	public void BackAndEscapeLeaveTheLevelSelectAndASkipSavesProgress()
	{
		Load("level_select");
		Run();
		Program.Click("BackButton");
		Assert.Equal("Intro", Loaded);

		Load("level_select");
		Run();
		Input.down.Add(KeyCode.Escape);
		Run();
		Assert.Equal("Intro", Loaded);

		Load("level_select");
		Run();
		// The skip still saves level 1 and reopens the level select although the ad plug-in shows
		// nothing.
		Program.Click("WatchVideoSkipLevel");
		Assert.Contains("nothing shown", Log);
		Assert.Equal(1, Saved("CurrentLevelNum"));
		Assert.Equal(1, Saved("TopLevelNum"));
		Assert.Equal("level_select", Loaded);
	}

	[Fact]
	public void TheLevelNumberIsClampedAtTheLastLevel()
	{
		// A saved 2 is past the last level, 1 (Harbour), so the menu clamps it to 1.
		PlayerPrefs.SetInt("CurrentLevelNum", 2);
		Load("level_select");
		Run();
		Assert.Equal(1, Find<LevelMenu>().CurrentLevel);
		Assert.Equal("Harbour", Obj("TitleText").GetComponent<Text>().text);
	}

	/// <summary>
	/// Reaching Waypoint makes ParkingWaypoint current and moves the particles to its z of 200.
	/// Parking fills the image (0.3 to 0.8 after 1.2 s) and, by 2.8 s, ends the level: time and
	/// sound stop and the play UI goes.
	/// </summary>
	[Fact]
	public void PlayingALevelThroughBothWaypointsCompletesIt()
	{
		LoadLevel();
		Run();
		var level = Find<Level>();
		Assert.Null(Obj("StartHint"));
		Assert.NotNull(Obj("Cargo"));
		Assert.Null(Obj("DeactivateMap"));
		Assert.Same(level.Vehicle, Find<bl_HudManager>().LocalPlayer);
		Assert.Same(Obj("Waypoint").transform, Find<bl_HudManager>().Huds[0].m_Target);
		Assert.Contains("Analytics level: name=game_base_Normal", Log);

		Program.Goto("Waypoint");
		Assert.Equal("ParkingWaypoint", level.CurrentWaypoint.name);
		Assert.Equal(200, Obj("WaypointParticles").transform.position.z);
		Assert.True(Obj("WaypointParticles").GetComponent<ParticleSystem>().colorOverLifetime.enabled);

		Program.Goto("ParkingWaypoint");
		Run(1.2f);
		Assert.InRange(Find<Game>().ParkingCompleteImage.fillAmount, 0.3f, 0.8f);
		Run(1.6f);
		Assert.Contains("EndLevel", Log);
		Assert.NotNull(Obj("LevelCompleteCanvas"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Find<AudioSource>().volume);
		Assert.Null(Obj("GameUI"));
		Assert.Null(Obj("ScoresButton"));
	}

	/// <summary>
	/// A parking waypoint that isn't current does nothing; leaving the current one sets the fill
	/// back to 0 and hides the alpha image, so a return fills again from near 0.
	/// </summary>
	[Fact]
	public void OnlyTheCurrentWaypointReactsAndLeavingAParkingWaypointResetsIt()
	{
		LoadLevel();
		Run();
		var level = Find<Level>();
		var game = Find<Game>();
		Program.Goto("ParkingWaypoint");
		Run(0.2f);
		Assert.Equal("Waypoint", level.CurrentWaypoint.name);
		Assert.Null(Obj("ParkingCompleteAlphaImage"));

		Program.Goto("Waypoint");
		Program.Goto("ParkingWaypoint");
		Run(1f);
		Assert.NotNull(Obj("ParkingCompleteAlphaImage"));
		Program.Goto("Waypoint");
		Run(0.1f);
		Assert.Equal(0, game.ParkingCompleteImage.fillAmount);
		Assert.Null(Obj("ParkingCompleteAlphaImage"));
		Program.Goto("ParkingWaypoint");
		Run(0.3f);
		Assert.InRange(game.ParkingCompleteImage.fillAmount, 0.01f, 0.3f);
	}

	[Fact]
	public void NextSavesProgressForTheNextRunAndRetryKeepsIt()
	{
		Load("level_select");
		Run();
		Program.Click("LoadGame");
		Run();
		Program.Click("ShowLevelMenu");
		Assert.Equal("level_select", Loaded);
		Assert.Equal(1, Saved("CurrentLevelNum"));
		Assert.Equal(1, Saved("TopLevelNum"));

		// With the loop reset and the static number zeroed by hand, Intro can only get 1 from the
		// saved CurrentLevelNum; retry then saves that same level, not the next.
		EngineLoop.Reset();
		Game.CurrentLevelNum = 0;
		Load("Intro");
		Run();
		Assert.Equal(1, Game.CurrentLevelNum);

		LoadLevel();
		Run();
		Program.Click("ShowRetryLevelMenu");
		Assert.Equal("level_select", Loaded);
		Assert.Equal(1, Saved("CurrentLevelNum"));
	}

	[Fact]
	public void CrashingIntoTheGroundFailsTheLevel()
	{
		LoadLevel();
		Run();
		// The delay is shortened so the 0.4 s run passes it; the wreck, camera and sound change at
		// once, the failure only after the delay.
		Find<PlaneExploder>().GameStopDelay = 0.2f;
		Program.Goto("Ground");
		Assert.Null(Obj("PlaneBody").GetComponent<Renderer>());
		Assert.NotNull(Obj("ExplodedPlane"));
		Assert.Equal("PlaneWreck", Find<AutoCam>().Target.name);
		Assert.False(Find<AudioSource>().enabled);
		Run(0.4f);
		Assert.Contains("LevelFailed", Log);
		Assert.NotNull(Obj("LevelFailedCanvas"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, Find<AudioSource>().volume);
	}

	[Fact]
	public void EscapePausesTheGameAndItsInvokesUntilTheMenuCloses()
	{
		LoadLevel(Game.Mode.TimeTrial);
		Run();
		Input.down.Add(KeyCode.Escape);
		Run(1.2f);
		Assert.NotNull(Obj("Menu"));
		Assert.Equal(0, Time.timeScale);
		// Seconds stays 0 through 1.2 s of pause, so the clock's invokes wait until timeScale
		// returns.
		Assert.Equal(0, Find<GameTimer>().Seconds);
		Program.Click("ShowHideMenu");
		Assert.Null(Obj("Menu"));
		Run(1.1f);
		Assert.Equal(1, Find<GameTimer>().Seconds);

		Program.Click("ShowHideMenu");
		Program.Click("MainMenu");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Intro", Loaded);
		LoadLevel();
		Run();
		Program.Click("RestartLevel");
		Assert.Equal("level_select", Loaded);
	}

	[Fact]
	public void TheTimeTrialClockCountsWholeSecondsAsMinutesAndSeconds()
	{
		LoadLevel(Game.Mode.TimeTrial);
		Run(2.1f);
		Assert.Equal("0:02", Obj("GameTimer").GetComponent<Text>().text);
		// 124 plus one more tick gives 125 = 2 × 60 + 5, shown as 2:05.
		Find<GameTimer>().Seconds = 124;
		Run(1f);
		Assert.Equal("2:05", Obj("GameTimer").GetComponent<Text>().text);
	}

	[Fact]
	public void TheLevelsEndStopsTheClockInTimeTrialAndDropsScoresInNormal()
	{
		LoadLevel(Game.Mode.TimeTrial);
		Run();
		Find<Game>().LevelComplete();
		Run();
		// Completion has set timeScale to 0; putting it back to 1 shows the clock stays stopped by
		// completion itself.
		Time.timeScale = 1;
		Run(1.1f);
		Assert.Equal(0, Find<GameTimer>().Seconds);
		Assert.NotNull(Obj("ScoresButton"));

		LoadLevel();
		Run();
		Assert.Null(Obj("GameTimer"));
		Find<Game>().LevelComplete();
		Run();
		Assert.Null(Obj("ScoresButton"));
	}

	[Fact]
	public void ShareHandsTheMessageAndSubjectToTheShareIntent()
	{
		Load("Intro");
		Run();
		Program.Click("Share");
		Assert.Matches(@"Share intent \((.+)\): subject '\1', text 'I'm playing .+'", Log);
	}
}
