/*
 * Runs the start screen: loads saved level progress, initializes interstitial ads, and starts
 * either normal play through level select or a fixed time-trial level.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour {
	public GameObject LoadingText;
	public static StartScene Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		InitVars();
		AdinCube.SetAndroidAppKey("YOUR_ADINCUBE_APP_KEY");
		AdinCube.Interstitial.Init();
	}

	public void StartGame()
	{
		LoadingText.SetActive(true);

		Game.GameMode = Game.Mode.Normal;
		SceneManager.LoadSceneAsync ("level_select");
	}

	public void StartTimeTrialGame()
	{
		LoadingText.SetActive(true);

		Game.GameMode = Game.Mode.TimeTrial;
		// game_base loads first as the single scene, and the mountain level is added on top of it.
		SceneManager.LoadScene ("game_base");
		SceneManager.LoadScene("level_7_mountain_scene", LoadSceneMode.Additive);
	}

	void InitVars()
	{
		Game.CurrentLevelNum = PlayerPrefs.GetInt("CurrentLevelNum", 0);
		Game.TopLevelNum = PlayerPrefs.GetInt("TopLevelNum", 0);
	}

}
