/*
 * Drives the main menu. Start initializes Unity Ads and counts menu visits to decide when to show
 * the rate prompt. It signs in to Google Play Games once per run and checks Firebase dependencies
 * before enabling analytics. The buttons switch between the main, bus-selection and
 * level-selection panels, and store SelectedMode for later scenes. Escape opens an exit dialog
 * after showing an ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using Firebase.Analytics;
	
    public class MainMenuScript : MonoBehaviour {

		private GameObject rateDialogue;
		private GameObject exitDialogue;
		public GameObject MainMenuPanel,BusselectionPanel,LevelselectionPanel;
		/// <summary>
		/// Static, so it survives scene reloads and sign-in is attempted only on the first menu
		/// visit.
		/// </summary>
		private static bool sAutoAuthenticate = true;
		Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

		void Awake()
		{
			
		}
	// Use this for initialization
		void Start () {

			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
			// The count defaults to 1 and is incremented before the test. Visits produce 2, 3, 4,
			// 5, 6 in turn, so the prompt shows at 3 and 6: every third visit, starting with the
			// second. It stops once AlreadyRated is set.
			int counter = PlayerPrefs.GetInt("ShowRateDialog", 1);
			int alreadyrated = PlayerPrefs.GetInt("AlreadyRated");
			counter = counter + 1;
			PlayerPrefs.SetInt("ShowRateDialog", counter);

			// The dialogs must be active when the scene starts, because GameObject.Find only finds
			// active objects. The references are cached before hiding them so they can be shown
			// again later.
			rateDialogue = GameObject.Find("RateUsDialogue");
			rateDialogue.SetActive(false);

			exitDialogue = GameObject.Find("ExitDialogue");
			exitDialogue.SetActive(false);

			if (alreadyrated == 0 && counter % 3 == 0 )
			{
				ShowRateDialogue(); 
				
			}

			if (sAutoAuthenticate)
			{
				GameManagerGPGS.Instance.Authenticate();
				sAutoAuthenticate = false;
			} 
			// Analytics collection is enabled only when the dependency check reports Available;
			// otherwise an error is logged.
			Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
				dependencyStatus = task.Result;
				if (dependencyStatus == Firebase.DependencyStatus.Available)
				{
					InitializeFirebase();
				}
				else
				{
					Debug.LogError(
						"Could not resolve all Firebase dependencies: " + dependencyStatus);
				}
			});
		}
		void InitializeFirebase() {
			Debug.Log("Enabling data collection.");
			FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
		}

		public void OnHighScores() {
			Debug.Log ("Leaderboard Call");
			GameManagerGPGS.Instance.ShowLeaderboardUI();
		}

		public void OnAchievements() {
			Debug.Log ("Achievement Call");
			GameManagerGPGS.Instance.ShowAchievementsUI();
		}

	// Update is called once per frame
		void Update () {
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				showExitDialogue();
		}
		}
		
        public void PlayButtonClicked()
{
	BusselectionPanel.SetActive (true);
	MainMenuPanel.SetActive (false);
}

public void ModeButtonClicked(int mode)
{
	// The stored mode is read by LevelSelectionScript, GamePlayScript and GameCompleteScript.
	PlayerPrefs.SetInt("SelectedMode", mode);
	BusselectionPanel.SetActive (false);
	LevelselectionPanel.SetActive (true);
}

public void RateButtonClicked()
{
	// Setting AlreadyRated suppresses the automatic prompt on later visits.
	PlayerPrefs.SetInt("AlreadyRated", 1);
	ShowRateDialogue();
}
public void MoreButtonClicked()
{
	Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
}

void showExitDialogue()
{
	// Prefers a ready Unity ad and falls back to an AdMob interstitial.
	if (Advertisement.IsReady ()) {
		Advertisement.Show ();
	}else{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	exitDialogue.SetActive(true);
}
void HideExitDialogue()
{
	exitDialogue.SetActive(false);
}
		
void ShowRateDialogue()
{
	rateDialogue.SetActive(true);
}

void HideRateDialogue()
{
	rateDialogue.SetActive(false);
}
public void likeItClicked()
{
	rateDialogue.SetActive(false);
	Application.OpenURL("market://details?id=com.example.app");

}
public void LaterButtonClicked()
{
	rateDialogue.SetActive(false);

}

public void yesButtonCliekd()
{
	Application.Quit();
}
public void noButtonClicked()
{
	exitDialogue.SetActive(false);
}
    }
