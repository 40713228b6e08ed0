/*
 * Per-level controller that owns the ordered waypoint list and advances through it as Waypoint
 * triggers call NextWaypoint. Start strips world parts the level turns off, makes the first
 * waypoint current and points particles, HUD and map at it, runs pre-start actions, registers
 * itself as Game.Instance.CurrentLevel and logs an analytics event. Passing the end of the list
 * hands over to Game.LevelComplete.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Level : MonoBehaviour {
	public List<Waypoint>	Waypoints;

	public static Level		Instance;

	public Transform		Vehicle;

	public Waypoint			CurrentWaypoint;

	public GameObject[]		DeactivateBeforeBegin;

	private int				CurrentWaypointNum;

	public GameObject		GameUI;

	public bool				EnableWaves;

    public bool             ShowMap = true;

    public bool             UseDefaultWorld = true;

    public bool             ShowIslandTerrain = true;

    public bool             ShowBase = true;

    public float            MapDistance = 250f;

    public LevelCompleteActions	CompleteActions {get; private set;}

	public LevelPreStartActions	StartAction {get; private set;}

	void Awake()
	{
		Instance = this;
        Debug.Log(gameObject.name + " loaded");
    }

	void OnEnable()
	{
		// Runs on every enable; Waypoint.Init can later switch objects back on through its
		// ActivateObjects list.
		foreach (var obj in DeactivateBeforeBegin)
		{
			obj.SetActive(false);
		}
	}

	private void Start()
	{
        if (!UseDefaultWorld)
        {
            Destroy(Game.Instance.GameWorld);
        }

        if (!ShowIslandTerrain)
        {
            Destroy(Game.Instance.IslandTerrain);
        }

        if (!ShowBase)
        {
            Destroy(Game.Instance.Base);
        }

        CompleteActions = GetComponent<LevelCompleteActions>();
        StartAction = GetComponent<LevelPreStartActions>();
        // Waypoints needs at least one entry, or this indexing throws.
        CurrentWaypoint = Waypoints[0];
        CurrentWaypoint.Init();
        
		// Point the HUD at this vehicle.
        Game.Instance.HudManager.LocalPlayer = Vehicle;

		MoveWaypointMarker();

        if (StartAction)
        {
            StartAction.HandlePreLevel();
        }

        // Waypoint trigger handlers compare themselves with
        // Game.Instance.CurrentLevel.CurrentWaypoint, so they act only after this assignment.
        Game.Instance.CurrentLevel = this;
		
		Game.Instance.Map.radarDistance = this.MapDistance;

		// enable/disable waves based on level setting
		foreach (var w in FindObjectsOfType<TI_Waves>())
		{
			w.enabled = EnableWaves;
		}
		
		// log level analytics
		
		var eventName = "level";

        // The name joins scene and mode, e.g. a scene "park1" in time trial gives
        // "park1_TimeTrial".
        var eventValues = new Dictionary< string, object >
		{
            { "name", string.Format("{0}_{1}", Application.loadedLevelName, Game.GameMode) }
        };

        Analytics.CustomEvent(eventName, eventValues);
    }

	void MoveWaypointMarker()
	{
        Game.Instance.WaypointParticles.transform.position = CurrentWaypoint.transform.position;

		if (CurrentWaypoint.FlightWaypoint)
		{
			// Only flight waypoints pass their orientation to the particles; others leave the
			// particles' previous rotation.
			Game.Instance.WaypointParticles.transform.eulerAngles = CurrentWaypoint.transform.eulerAngles;
		}

		Game.Instance.HudManager.Huds[0].m_Target = CurrentWaypoint.transform;

        Game.Instance.WaypointParticlesExclamation.SetActive(!CurrentWaypoint.FlightWaypoint);

        if (CurrentWaypoint.ParkingWaypoint)
        {
            Game.Instance.SetupParkingWaypoint();
        }

		// update map marker
		Game.Instance.Map.playerTransform = Vehicle;
		// Each newly current waypoint gets its own MapMarker; NextWaypoint destroys the previous
		// one before switching.
		MapMarker mapObject = CurrentWaypoint.gameObject.AddComponent< MapMarker >();		
		mapObject.markerSprite = Game.Instance.MapSprite;
	}
	
	public void NextWaypoint()
	{
		// At the last waypoint the level completes and that waypoint stays current, with its marker.
		if (CurrentWaypointNum < this.Waypoints.Count - 1)
		{
			// With three waypoints, calls at indices 0 and 1 advance; a call at index 2 completes
			// the level instead.
			CurrentWaypointNum++;
		}
		else
		{
            Game.Instance.LevelComplete();
            return;
        }

		Destroy (CurrentWaypoint.GetComponent< MapMarker >());

		CurrentWaypoint = Waypoints[CurrentWaypointNum];
		CurrentWaypoint.Init();
		MoveWaypointMarker();
    }
}
