/*
 * Toggles a pause menu with Escape or a button, freezing time while it shows, and leaves the scene
 * after an interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GameMenu : MonoBehaviour {

	public GameObject Menu;
	

	void Start () {
	
	}

	public void ShowHideMenu(){
		Menu.SetActive(!Menu.activeSelf);

		Time.timeScale =  (Menu.activeSelf ? 0 : 1 );
	}

	public void MainMenu(){
		// timeScale stays as it is across scene loads, so a paused game is unfrozen first.
		Time.timeScale = 1;
        AdinCube.Interstitial.Show();
		SceneManager.LoadScene("Intro");
	}


	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			ShowHideMenu();	
		}
	}


	public void RestartLevel(){
		Time.timeScale = 1;
		AdinCube.Interstitial.Show();
		SceneManager.LoadScene("level_select");
	}



}
