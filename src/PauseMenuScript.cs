using UnityEngine;

/// <summary>
/// Pause dialog: the game counts as paused while its object is active.
/// </summary>
public class PauseMenuScript : MonoBehaviour {

	public static bool isGamePaused;

	void OnEnable()
	{
		isGamePaused = true;
	}

	void OnDisable()
	{
		isGamePaused = false;
	}

	public void ResumeButtonClicked()
	{
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}
}
