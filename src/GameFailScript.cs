/*
 * Fail-dialog buttons that unpause the game, then either reload the scene or return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class GameFailScript : MonoBehaviour {

	public void RestartButtonClicked() {
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void HomeButtonClicked() {
		// Shows a Unity ad only if one is ready; the menu loads either way.
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

}
