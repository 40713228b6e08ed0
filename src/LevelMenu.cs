/*
 * Drives the level selection screen: it reads saved progress into the shared Game state, then
 * shows the selected level's title, description and vehicle with fly-in animations. Prev and Next
 * step through Levels; both buttons are hidden during each fly-in and re-enabled after two
 * seconds, limited by the highest level reached unless all levels are purchased. LoadGame records
 * an analytics event and loads the level's scenes, while the video skip path advances and saves
 * progress before loading level_select.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Analytics;

public class LevelMenu : MonoBehaviour {
	[System.Serializable]
	public class LevelMenuInfo {
		public string Title;
		[TextArea(3, 10)]
		public string Desc;
		public GameObject LevelVehicle;
		public bool NightVision;
		public bool WaterScene;
		public string SceneName;
	}

	public List<LevelMenuInfo> Levels;
	public List<GameObject> Vehicles;
	public Text TitleText;
	public Text DescText;
	public int CurrentLevel;
	public GameObject PrevButton;
	public GameObject NextButton;
	public FlyIn VehicleFlyIn;
	public FlyIn TitleFlyIn;
	public Text LoadingText;

	public static int NumLevels;
	string levelSceneName;

	// Use this for initialization
	void Start () {
		InitVars();
		AdinCube.Interstitial.Init();

		// Invoke delays run on scaled time, so a time scale left at zero would stop the Prev and
		// Next buttons from ever reappearing.
		Time.timeScale = 1.0f;
		CurrentLevel = Game.CurrentLevelNum;
		Game.DumpGameVars();
		
		ShowLevelInfo();

		if (IAPManager.Instance.LevelsUnlocked())
		{
			GameObject.Find("UnlockAllLevels").SetActive(false);
			GameObject.Find("VideoSkipButton").SetActive(false);
		}

	}

	void InitVars()
	{
		Game.CurrentLevelNum = PlayerPrefs.GetInt("CurrentLevelNum", 0);
		Game.TopLevelNum = PlayerPrefs.GetInt("TopLevelNum", 0);

		NumLevels = Levels.Count;

		// LoadNextLevel can raise the saved number to NumLevels, one past the last index; for
		// example, with 5 levels a stored 5 becomes 4 here.
		if (Game.CurrentLevelNum == NumLevels)
		{
			Game.CurrentLevelNum = NumLevels - 1;
		}
	}

	void ShowLevelInfo()
	{
		PrevButton.SetActive(false);
		NextButton.SetActive(false);
		Vehicles.ForEach(d => d.SetActive(false));

		TitleText.text = Levels[CurrentLevel].Title;
		DescText.text = Levels[CurrentLevel].Desc;
		if (Levels[CurrentLevel].LevelVehicle != null)
		{
			Levels[CurrentLevel].LevelVehicle.SetActive(true);
		}

		if (VehicleFlyIn.isActiveAndEnabled) VehicleFlyIn.StartFlyIn();
		TitleFlyIn.StartFlyIn();
		Invoke("EnablePrevNextButton", 2.0f);
		levelSceneName = Levels[CurrentLevel].SceneName;
	}

	void EnablePrevNextButton()
	{
		PrevButton.SetActive(CurrentLevel != 0);
		// Next is shown only below the last level and below the highest level reached; for
		// example, with TopLevelNum 2 and CurrentLevel 2 it stays hidden.
		NextButton.SetActive(CurrentLevel != Levels.Count - 1 && CurrentLevel < Game.TopLevelNum);

		if (IAPManager.Instance.LevelsUnlocked())
		{
			PrevButton.SetActive(CurrentLevel != 0);
			NextButton.SetActive(CurrentLevel != Levels.Count - 1);
		}

	}

	public void ClickNext()
	{
		CurrentLevel++;
		ShowLevelInfo();
	}

	public void ClickPrev()
	{
		CurrentLevel--;
		ShowLevelInfo();
	}


	public void LoadGame()
	{
		Debug.Log("LoadGame");
		var eventName = string.Format("level{0}", CurrentLevel);
		var param = new Dictionary<string, object>() { { "level", CurrentLevel } };
		Analytics.CustomEvent(eventName, param);
			
		Game.CurrentLevelNum = CurrentLevel;
		LoadingText.gameObject.SetActive(true);

		// Ordinary levels load game_base as the single scene, then add the level scene on top of
		// it; water levels load their own scene alone.
		if (!Levels[CurrentLevel].WaterScene)
		{
			SceneManager.LoadScene("game_base");
			SceneManager.LoadScene(levelSceneName, LoadSceneMode.Additive);
		}
		else
		{
			SceneManager.LoadScene(levelSceneName);
		}
		var videoSkipButton = GameObject.Find("VideoSkipButton");
		if (videoSkipButton != null) videoSkipButton.SetActive(false);
	}

	public void BackButton()
	{
		SceneManager.LoadScene("Intro");
	}

	//end video skip level
	public void WatchVideoSkipLevel()
	{
		AdinCube.Interstitial.Show();
		// Progress advances right after the ad's Show call returns, not after the ad finishes.
		LoadNextLevel();
	}

	void LoadNextLevel()
	{
		if (Game.CurrentLevelNum < Levels.Count)
		{
			Game.CurrentLevelNum++;
			PlayerPrefs.SetInt("CurrentLevelNum", Game.CurrentLevelNum);

			if (Game.CurrentLevelNum > Game.TopLevelNum)
			{
				Game.TopLevelNum = Game.CurrentLevelNum;
				PlayerPrefs.SetInt("TopLevelNum", Game.TopLevelNum);

			}
		}

		PlayerPrefs.Save();

		Game.DumpGameVars();
		SceneManager.LoadScene("level_select");
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			SceneManager.LoadScene("Intro");
		}
	}
}
