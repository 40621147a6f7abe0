/*
 * Runs one level of play. Awake builds the scene content from SelectedMode and LevelValue in
 * PlayerPrefs. Start resets the UI and moves the bus to the level's spawn point. After the start
 * button is pressed, Update counts the timer down. Completion and failure each run a chain of
 * Invoke delays: a result image, a wait image, an interstitial ad, and then a dialog. The dialog
 * step sets Time.timeScale to 0. The static isGameStarted flag and PauseMenuScript.isGamePaused
 * are shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class GamePlayScript : MonoBehaviour {

	public GameObject timebar;
	public float totalTime;
	float currentTime;

	/// <summary>
	/// Stays false until StartButtonClicked, so the timer does not run while the objective dialog
	/// is shown.
	/// </summary>
	public static bool isGameStarted;
	/// <summary>
	/// Latches once the level ends, so the timeout branch in Update fires ShowGameOver only once.
	/// </summary>
	bool isGameComplete;

	public GameObject GameCompleteDialog,GameFailDialog, objectiveDialogue, pauseDialogue;
	public GameObject[] GameButtons;
	public Text objecttiveText, reward,timetext;

	public GameObject waitImg;
	public Text  RewardText,LevelText;

	int MusicControl;
	GameObject Sound;
	AudioSource audio;
	public GameObject[] LevelFinishPoints;

	public GameObject HeadLight;

	void Awake()
	{
		if(PlayerPrefs.GetInt("SelectedMode") == 1)
		{
			// In mode 1, even LevelValue values get the night skybox, dimmer ambient light and no
			// directional light. For example, level 4 is a night level and level 3 is a day level.
			// The scene must contain an active object named "Directional light".
			if (PlayerPrefs.GetInt("LevelValue") % 2 == 0)
			{
				RenderSettings.skybox = Resources.Load("Night", typeof(Material)) as Material;
				RenderSettings.ambientSkyColor = new Color (0.382f, 0.382f, 0.382f);
				GameObject.Find ("Directional light").SetActive(false);

			}else
			{
				RenderSettings.skybox = Resources.Load("Day", typeof(Material)) as Material;
			}
			// Both modes build their level geometry by instantiating a prefab loaded from
			// Resources.
			Instantiate(Resources.Load("BUS_terrin_01", typeof(GameObject)));
		} 
		if(PlayerPrefs.GetInt("SelectedMode") == 2)
		{
			Instantiate(Resources.Load("LEVELS_10", typeof(GameObject)));

		} 
	}


	// Use this for initialization
	void Start () {
		// GameObject.Find only finds active objects, so the reference is cached while Headlight is
		// still active and only then hidden. TurnHeadLightOn relies on this cached reference.
		HeadLight = GameObject.Find ("Headlight");
		HeadLight.SetActive(false);
		HideGameButtons();
		GameConstant.counter = 0;
		isGameStarted = false;
		isGameComplete = false;
		GameCompleteDialog.SetActive(false);
		GameFailDialog.SetActive(false);
		pauseDialogue.SetActive (false);

		// Shows the full time as a plain number until the countdown starts; Update then switches
		// to the minutes and seconds format.
		timetext.text = totalTime + "" ;
		currentTime = totalTime;

		

		Sound = GameObject.Find ("gp");
		audio = Sound.GetComponent<AudioSource>();
		MusicControl = 1;
		// A stored value of 1 (the default) plays at full volume and 2 mutes. Any other value
		// leaves the volume unchanged.
		int MusicControlValue = PlayerPrefs.GetInt ("MusicControl", MusicControl);
		if (MusicControlValue == 1)
			audio.volume = 1f;
		else if (MusicControlValue ==2)
			audio.volume = 0f;
		print ("GamePlayLevelValue = " + PlayerPrefs.GetInt ("LevelValue"));
		LevelText.text = "Level " + PlayerPrefs.GetInt ("LevelValue");
		SetCarPositions(PlayerPrefs.GetInt ("LevelValue"));
	}

	/// <summary>
	/// SelectedLevel is 1-based. For example, level 3 activates LevelFinishPoints[2] and moves
	/// "Busses" to the position and rotation of "Level3SpawnPoint". The value must be between 1 and
	/// the array length.
	/// </summary>
	public void SetCarPositions(int SelectedLevel)
	{
		
		print ("function value for Level="+SelectedLevel);
		LevelFinishPoints[SelectedLevel-1].SetActive (true);
		GameObject.Find ("Busses").transform.position = GameObject.Find ("Level" + SelectedLevel + "SpawnPoint").transform.position;
		GameObject.Find ("Busses").transform.rotation = GameObject.Find ("Level" + SelectedLevel + "SpawnPoint").transform.rotation;
	}

	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so setting timeScale to 0 also halts the countdown.
		if(isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
		{
			currentTime -= Time.deltaTime;
			timetext.text =  ToMinuteSeconds(currentTime) ;
		}
		// ShowGameComplete sets isGameComplete too, so finishing before the timer reaches zero
		// prevents this fail path.
		if(isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused) {
			isGameComplete = true;
			ShowGameOver();
		}
	}
	private string ToMinuteSeconds(float time)
	{
		// The cast binds before the division, so 125.7 becomes 125, giving 2 minutes and 5
		// seconds, shown as "2 : 05". A slightly negative final value truncates to "0 : 00".
		int minutes = (int)time/60; 
		int seconds = (int)time%60;
		if (seconds < 10) {
			return minutes + " : 0" + seconds;
		} else {
			return minutes + " : " + seconds;
		}
	}

	public void StartButtonClicked()
	{
		objectiveDialogue.SetActive(false);
		isGameStarted = true;
		ShowGameButtons();
	}

	/// <summary>
	/// Awards 500 times the mode's CurrentLevel; for example, level 3 adds 1500. If the level
	/// equals totalLevels, the highest unlocked level, totalLevels rises by one and unlocks the
	/// next level in the selection screen.
	/// </summary>
	public void ShowGameComplete() {
		int mode = PlayerPrefs.GetInt("SelectedMode");
		int totalLevels = PlayerPrefs.GetInt("totalLevels"+mode,1);
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel"+mode,1);

		int curcash = PlayerPrefs.GetInt ("UserCash");
			curcash += 500 * currentLevel;
		RewardText.text = (500 * currentLevel) +"";
		PlayerPrefs.SetInt ("UserCash", curcash);


		if (currentLevel == totalLevels)
		{  
			totalLevels ++;
			PlayerPrefs.SetInt("totalLevels"+mode,totalLevels);
		}

		isGameComplete = true;
		HideGameButtons();
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		// The delays run in sequence: the complete image at 0.7 s, the wait image at 2 s, the ad 2
		// s later, then the dialog 0.4 s after that. Time is only frozen at the last step.
		Invoke ("adCallcomp", 0.7f);
		print (PlayerPrefs.GetFloat ("Time"));
		Invoke ("Wait_Img_FunComp", 2f);
	}
	void adCallcomp()
	{
		GameObject.Find ("CompleteImage").GetComponent<Image> ().enabled = true;
	}
	void Wait_Img_FunComp()
	{
		waitImg.SetActive (true);
		Invoke ("ShowAdGameComplete", 2f);
	}
	void ShowAdGameComplete()
	{
		print ("Call to Admob Ad");
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		GameObject.Find ("CompleteImage").GetComponent<Image> ().enabled = false;
		Invoke ("GameComplete_Dialouge", 0.4f);
	}
	/// <summary>
	/// Adds a flat 500 cash bonus for each achievement milestone reached.
	/// </summary>
	void AddCashAchievement()
	{
		int curcash = PlayerPrefs.GetInt ("UserCash");
		curcash += 500;
		PlayerPrefs.SetInt ("UserCash", curcash);
	}
	/// <summary>
	/// Mode 1 milestones are odd levels 1 to 9 and mode 2 milestones are even levels 2 to 10. The
	/// cash bonus is added whenever the level matches, even if UnlockAchievement reports nothing.
	/// The score is posted before the bonus, so this completion's bonus is not in it.
	/// </summary>
	void GameComplete_Dialouge()
	{
		waitImg.SetActive (false);
		GameCompleteDialog.SetActive(true);
		GameManagerGPGS.Instance.PostToLeaderboard ();
		print (PlayerPrefs.GetInt("CurrentLevel1",1));
		print (PlayerPrefs.GetInt("CurrentLevel2",1));
		if (PlayerPrefs.GetInt("SelectedMode")  == 1) {
			if (PlayerPrefs.GetInt ("CurrentLevel1", 1) == 1) {
				print ("Achievement 1 Unlocked of mode 1 ");
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_1");
				AddCashAchievement ();
			} else if (PlayerPrefs.GetInt ("CurrentLevel1", 1) == 3) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_3");
				AddCashAchievement ();
			}  else if (PlayerPrefs.GetInt ("CurrentLevel1", 1) == 5) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_5");
				AddCashAchievement ();
			}  else if (PlayerPrefs.GetInt ("CurrentLevel1", 1) == 7) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_7");
				AddCashAchievement ();
			}  else if (PlayerPrefs.GetInt ("CurrentLevel1", 1) == 9) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_9");
				AddCashAchievement ();
			}


		}else if (PlayerPrefs.GetInt("SelectedMode") == 2) {
			if (PlayerPrefs.GetInt("CurrentLevel2",1) == 2) {
				print ("Achievement 2 Unlocked of mode 2");
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_2");
				AddCashAchievement ();
			} else if (PlayerPrefs.GetInt("CurrentLevel2",1) == 4) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_4");
				AddCashAchievement ();
			} else if (PlayerPrefs.GetInt("CurrentLevel2",1) == 6) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_6");
				AddCashAchievement ();
			} else if (PlayerPrefs.GetInt("CurrentLevel2",1) == 8) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_8");
				AddCashAchievement ();
			} else if (PlayerPrefs.GetInt("CurrentLevel2",1) == 10) {
				GameManagerGPGS.Instance.UnlockAchievement ("YOUR_ACHIEVEMENT_ID_10");
				AddCashAchievement ();
			}
		}
		// Freezes the game behind the dialog; GameCompleteScript's buttons set timeScale back to
		// 1.
		Time.timeScale = 0;

	}
	// Function called to Add cash in User cash
	void AddCash(int cashWin)
	{
		// Shows the won amount in the reward text and adds it to the UserCash stored in
		// PlayerPrefs.
		int curcash = PlayerPrefs.GetInt ("UserCash");
		reward.text = cashWin  +"";
		curcash += cashWin;
		PlayerPrefs.SetInt ("UserCash", curcash);
	}

	public void HideGameButtons() {
		foreach(GameObject go in GameButtons) {
			go.SetActive(false);

		}
	}

	/// <summary>
	/// Shows every control, then hides some based on SteeringControls (default 1). Type 1 hides
	/// index 2, type 2 hides 0 and 1, and type 3 hides 0 to 2. The array needs at least three
	/// entries.
	/// </summary>
	public void ShowGameButtons() {
		foreach(GameObject go in GameButtons) {
			go.SetActive(true);
		}

		int controlType = PlayerPrefs.GetInt ("SteeringControls", 1);
		if(controlType == 1)
		{
			GameButtons[2].SetActive(false);
		}
		else if(controlType == 2)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);

		}
		else if(controlType == 3)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
			GameButtons[2].SetActive(false);


		}

	}


	/// <summary>
	/// Failure mirrors the completion chain: the fail image now, the wait image at 2 s, the ad 2 s
	/// later, and the fail dialog 0.4 s after that. The music is stopped and
	/// FinalPositionScript.complt is cleared.
	/// </summary>
	public void ShowGameOver() {
		GameObject.Find ("FailImage").GetComponent<Image> ().enabled = true;
		GameObject.Find ("LevelCompleteSound").GetComponent<AudioSource> ().Play ();
		GameObject.Find ("gp").GetComponent<AudioSource> ().Stop ();
		isGameComplete = true;
		HideGameButtons();
		FinalPositionScript.complt = false;
		Invoke ("Wait_Img_Fun", 2f);

	}
	void Wait_Img_Fun()
	{
		waitImg.SetActive (true);
		Invoke ("ShowAdGameOver", 2f);
	}
	void ShowAdGameOver()
	{
		print ("Call to Admob Ad");
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		GameObject.Find ("FailImage").GetComponent<Image> ().enabled = false;
		Invoke ("GameOVER_Dialouge", 0.4f);
	}
	void GameOVER_Dialouge()
	{
		waitImg.SetActive (false);
		GameFailDialog.SetActive(true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// Freezes time first, then prefers a ready Unity ad and falls back to an AdMob interstitial.
	/// </summary>
	public void pauseButtonClicked()
	{
		Time.timeScale = 0;
		if (Advertisement.IsReady()) {
			Advertisement.Show ();

		}else{
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		pauseDialogue.SetActive(true);
	}

	/// <summary>
	/// Uses the reference cached in Start, because GameObject.Find could not locate the light while
	/// it is inactive.
	/// </summary>
	public void TurnHeadLightOn()
	{
		if (HeadLight.activeInHierarchy){
			HeadLight.SetActive (false);
		}else{
			HeadLight.SetActive (true);
		}
	}



}
