/*
 * Shows the level-selection lock icons from the per-mode unlock count and starts the chosen level.
 * Start reruns on every OnEnable, so the locks refresh each time the panel opens. It sets
 * CurrentLevel to totalLevels, locks all ten buttons, then unlocks the first totalLevels of them.
 * LevelButtonClicked stores the chosen level, shows an interstitial ad and loads the mode's scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject[] locks;
	int currentLevel;
	public GameObject MainMenuPanel,BusselectionPanel,LevelselectionPanel;




	// Use this for initialization

	void OnEnable()
	{
		print ("Enable");
		// On the first activation Unity also calls Start itself, so the refresh runs twice.
		Start ();
	}

	void Awake()
	{
	}

	void Start () {
		Time.timeScale = 1;
		
		int currentMode = PlayerPrefs.GetInt ("SelectedMode");
		int totalLevels = PlayerPrefs.GetInt ("totalLevels" + currentMode, 1);
		currentLevel = totalLevels - 1 ;
		print ("cLevel"+ currentLevel + "Cmode " + currentMode + " totLevel " +totalLevels);
		PlayerPrefs.SetInt ("CurrentLevel" + currentMode, currentLevel+ 1);
		// Assumes at least ten lock objects.
		for (int i =0 ; i<10; i++)
		{
			locks[i].SetActive(true);
		}
		// For example, a totalLevels of 3 unlocks the buttons for levels 1 to 3.
		for (int j=0; j< totalLevels && j < locks.Length; j++)
		{
			locks[j].SetActive(false);
		}

	}

	/// <summary>
	/// level is the zero-based button index, stored as a 1-based number in both CurrentLevel and
	/// LevelValue.
	/// </summary>
	public void LevelButtonClicked(int level) {
		PlayerPrefs.SetInt ("CurrentLevel" + PlayerPrefs.GetInt ("SelectedMode"), level + 1);
		currentLevel = level+1;
		PlayerPrefs.SetInt("LevelValue",currentLevel);
		print ("LevelValue = " + PlayerPrefs.GetInt ("LevelValue"));
		Invoke ("showad", 0f);
	}
	void showad(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Invoke ("LoadLevel", 0f);
	}
	public void BackButtonClicked() {
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		}
		LevelselectionPanel.SetActive (false);
		BusselectionPanel.SetActive (true);
	}
	void LoadLevel()
	{
		GameObject.Find ("Loading").GetComponent<Image> ().enabled = true;
		int mode = PlayerPrefs.GetInt("SelectedMode", 1);
		print ("selectedmode =" + mode);
		// SelectedMode defaults to 1 when unset; any other mode loads ImpossibleLevel1.
		if (mode == 1) {
			Application.LoadLevel("Level1");
		}else{
			Application.LoadLevel("ImpossibleLevel1");
		}
	}
}
