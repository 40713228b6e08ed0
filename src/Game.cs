/*
 * Central scene controller, reached through the static Instance set in Awake, holding references
 * to world objects, HUD, map and end-of-level canvases. Level calls LevelComplete at its last
 * waypoint, which runs any completion actions before EndLevel freezes time, mutes audio and shows
 * the complete canvas; LevelFailed does the same with the failed canvas. ShowLevelMenu and
 * ShowRetryLevelMenu show an interstitial ad and load the level select scene, the first one
 * advancing and saving level progress in PlayerPrefs before it does.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviour
{
    public enum Mode
    {
        Normal,
        TimeTrial
    }

    /// <summary>
    /// Static, so the values survive scene loads; ShowLevelMenu also writes both to PlayerPrefs
    /// under keys of the same names.
    /// </summary>
    public static int CurrentLevelNum;

    public static int TopLevelNum;

    public static Mode GameMode = Mode.Normal;

    public Level        CurrentLevel;

    public static Game Instance;

    public GameObject   WaypointParticles;
    public GameObject   WaypointParticlesExclamation;

    public Image        ParkingCompleteImage;
    public Image        ParkingCompleteAlphaImage;
    
    public bl_HudManager HudManager;

    public Color        ParkingWaypointColor;

    public GameObject   GameWorld;
    
    public GameObject   IslandTerrain;

    public GameObject   Base;

    public MapCanvasController Map;

    public Sprite       MapSprite;

    public GameObject   LevelCompleteCanvas;

    public GameObject   LevelFailedCanvas;

    public GameObject   LoadingText;
    public GameObject   NextLevelButton;
    public GameObject   RetryButton;

    public GameObject   GameTimer;

    public float DistanceFromWaypoint
    {
        get
        {
            // Zero when no level or vehicle is set, so callers get a defined value before
            // Level.Start registers itself.
            if (CurrentLevel && CurrentLevel.Vehicle)
            {
                return Vector3.Distance(CurrentLevel.CurrentWaypoint.transform.position, CurrentLevel.Vehicle.position);
            }

            return 0f;
        }
    }
    
    public float AngleToWaypoint
    {
        get
        {
            if (CurrentLevel && CurrentLevel.Vehicle)
            {
                // Unsigned angle from 0 to 180 degrees between the vehicle's facing and the
                // direction to the waypoint; 0 means heading straight at it.
                return Vector3.Angle(CurrentLevel.Vehicle.forward, CurrentLevel.CurrentWaypoint.transform.position - CurrentLevel.Vehicle.position);
            }

            return 0f;
        }
    }

    private void Awake()
    {
        Instance = this;
    }
   
    void Start()
    {
        if (GameMode == Mode.Normal)
        {
            // Normal mode has no timer; EndLevel and LevelFailed touch GameTimer only in
            // TimeTrial, so the destroyed object is not used again.
            Destroy(GameTimer);
        }
    }

	public void LevelComplete()
	{
		HudManager.gameObject.SetActive(false);
		
		WaypointParticles.SetActive(false);
		
        if (CurrentLevel.CompleteActions != null)
        {
            CurrentLevel.CompleteActions.HandleCompleteActions();
            // EndLevel is delayed by the completion actions' duration so they can play out before
            // time is frozen.
            Invoke("EndLevel", CurrentLevel.CompleteActions.TimeToComplete);
        }
        else
        {
            Invoke("EndLevel", 0f);
        }
    }

    public void SetupParkingWaypoint()
    {
        // waypoint particles
        Gradient gradient = new Gradient();
        // Particles start in the parking colour fully opaque and end white and fully transparent
        // over their lifetime.
        gradient.SetKeys( new GradientColorKey[] { new GradientColorKey(ParkingWaypointColor, 0.0f), new GradientColorKey(Color.white, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1f, 0.0f), new GradientAlphaKey(0f, 1.0f) } );
        ParticleSystem.ColorOverLifetimeModule c = WaypointParticles.GetComponent< ParticleSystem >().colorOverLifetime;
        c.enabled = true;
        c.color = new ParticleSystem.MinMaxGradient(gradient);
        WaypointParticlesExclamation.SetActive(false);
    }

    private void EndLevel()
    {
        Debug.Log("EndLevel");
        // Time scale zero halts physics and scaled-time updates behind the end canvas.
        Time.timeScale = 0f;
        
        foreach (var src in FindObjectsOfType< AudioSource >())
        {
            src.volume = 0f;
        }

        if (GameMode == Mode.TimeTrial)
        {
            GameTimer.GetComponent<GameTimer>().StopTimer();
        }
        
        this.LevelCompleteCanvas.SetActive(true);
        
        if (CurrentLevel.GameUI)
        {
            CurrentLevel.GameUI.SetActive(false);
        }

        if (GameMode == Mode.Normal)
        {
            Destroy(GameObject.Find("ScoresButton"));
        }
    }

    public void ShowLevelMenu()
    {
        Debug.Log("ShowLevelMenu");
        NextLevelButton.SetActive(false);
        RetryButton.SetActive(false);
        LoadingText.SetActive(true);

        // Advance only while below the level count, e.g. with 5 levels 4 becomes 5 but 5 stays 5;
        // TopLevelNum keeps the highest level reached.
        if (CurrentLevelNum < LevelMenu.NumLevels)
        {
            Game.CurrentLevelNum++;
            PlayerPrefs.SetInt("CurrentLevelNum", CurrentLevelNum);

            if (Game.CurrentLevelNum > TopLevelNum)
            {
                Game.TopLevelNum = Game.CurrentLevelNum;
                PlayerPrefs.SetInt("TopLevelNum", TopLevelNum);
            }
        }

        // Flush both saved counters before the scene changes.
        PlayerPrefs.Save();

        DumpGameVars();

        // Display Ad when next Level.
        AdinCube.Interstitial.Show();

        SceneManager.LoadSceneAsync("level_select");
    }

    //print the VALUES
    public static void DumpGameVars()
    {
        Debug.Log("--------------------");
        Debug.Log("CurrentLevelNum : " + Game.CurrentLevelNum);
        Debug.Log("TopLevelNum : " + Game.TopLevelNum);
        Debug.Log("NumLevels : " + LevelMenu.NumLevels);
        Debug.Log("--------------------");
    }

    // Display Ad when retry level
    public void ShowRetryLevelMenu()
    {
        AdinCube.Interstitial.Show();
        NextLevelButton.SetActive(false);
        RetryButton.SetActive(false);
        LoadingText.SetActive(true);
        SceneManager.LoadSceneAsync("level_select");
    }

	public void LevelFailed()
	{
        Debug.Log("LevelFailed");
		Time.timeScale = 0f;

		foreach (var src in FindObjectsOfType< AudioSource >())
		{
			src.volume = 0f;
            // Unlike EndLevel, sources are disabled as well as muted.
            src.enabled = false;
		}

		if (GameMode == Mode.TimeTrial)
		{
			GameTimer.GetComponent<GameTimer>().StopTimer();
		}

		this.LevelFailedCanvas.SetActive(true);
	}

    /// <summary>
    /// Checks the name of every currently loaded scene, returning true on the first match.
    /// </summary>
    bool IsSceneLoaded(string name)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            if (SceneManager.GetSceneAt(i).name == name)
            {
                return true;
            }
        }

        return false;
    }
}
