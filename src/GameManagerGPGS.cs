using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;

#if UNITY_ANDROID
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class GameManagerGPGS {

  private bool mAuthenticating = false;

  int mHighestPostedScore = 0;

  Dictionary<string, bool> mUnlockedAchievements = new Dictionary<string, bool>(); 

  private static GameManagerGPGS sInstance = new GameManagerGPGS();

  public static GameManagerGPGS Instance {
    get {
      return sInstance;
    }
  }

  public void UnlockAchievement(string achId) {
    if (Authenticated && !mUnlockedAchievements.ContainsKey(achId)) {
      Social.ReportProgress(achId, 100.0, (bool success) => { });
      mUnlockedAchievements[achId] = true;
    }
  }

  public void Authenticate() {
    if (Authenticated || mAuthenticating) {
      Debug.LogWarning("Ignoring repeated call to Authenticate().");
      return;
    }

    // Enable this to debug: 
    PlayGamesPlatform.DebugLogEnabled = true;

    // Activate the Play Games platform. This will make it the default
    // implementation of Social.Active
    PlayGamesPlatform.Activate();
    PlayGamesPlatform pgp = (PlayGamesPlatform)Social.Active;
    pgp.SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");

    // Sign in to Google Play Games
    mAuthenticating = true;
    Social.localUser.Authenticate((bool success) => {
      mAuthenticating = false;
      if (success) {
        Debug.Log("Login successful!");
      } else {
        Debug.LogWarning("Failed to sign in with Google Play Games.");
      }
    });
  }

  public bool Authenticating { get { return mAuthenticating; } }

  public bool Authenticated {
    get { return Social.Active.localUser.authenticated; }
  }

  public void SignOut() {
    ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
  }

  public void ShowLeaderboardUI() {
    if (Authenticated) {
      Social.ShowLeaderboardUI();
    }
  }

  public void ShowAchievementsUI() {
    if (Authenticated) {
      Social.ShowAchievementsUI();
    }
  }

  public void PostToLeaderboard() {
    int highScore = PlayerPrefs.GetInt("UserCash");
    Debug.Log ("Call to post score = " + highScore);
    if (Authenticated && highScore > mHighestPostedScore) {
		Social.ReportScore(highScore, "YOUR_LEADERBOARD_ID", (bool success) => {
      });
      mHighestPostedScore = highScore;
    } else {
      Debug.LogWarning("Not reporting score, auth = " + Authenticated + " " + highScore + " <= " + mHighestPostedScore);
    }
  }
}
