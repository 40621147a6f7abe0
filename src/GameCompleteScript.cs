/*
 * Handles the level-complete dialog buttons: advance to the next level of the current mode, go
 * home, or replay the current scene. Each handler restores Time.timeScale to 1, because the
 * completion flow pauses the game at 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	/// <summary>
	/// Increments the per-mode CurrentLevel and LevelValue, then reloads the mode's gameplay scene.
	/// After level 10 it goes to MainMenu instead; for example, CurrentLevel2 of 10 becomes 11 and
	/// the menu loads.
	/// </summary>
	public void NextButtonClicked()
	{
		Time.timeScale = 1;
			int mode = PlayerPrefs.GetInt("SelectedMode");
			int currentLevel = PlayerPrefs.GetInt("CurrentLevel"+mode,1);
			currentLevel++;
			PlayerPrefs.SetInt("CurrentLevel"+mode, currentLevel);
			PlayerPrefs.SetInt("LevelValue", PlayerPrefs.GetInt("LevelValue") + 1);
			if(currentLevel <= 10)
			{
				if(PlayerPrefs.GetInt("SelectedMode") == 1)
				{
					Application.LoadLevel("Level1");
				}
				if(PlayerPrefs.GetInt("SelectedMode") == 2)
				{
					Application.LoadLevel("ImpossibleLevel1");
				}
			}
			else{
				Application.LoadLevel("MainMenu");
			}
		
	}

public void HomeButtonClicked()
{
	Time.timeScale = 1;
	Application.LoadLevel("MainMenu");
}
public void RestartButtonClicked()
{
	Time.timeScale = 1;
	// Reloads whichever scene is currently loaded, by its build index.
	Application.LoadLevel(Application.loadedLevel);
}


}
