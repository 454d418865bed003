using UnityEngine;

/// <summary>
/// Persistent singleton that signs in to Google Play Games and reports scores to the leaderboard
/// named in LeaderboardID.
/// </summary>
public class LeaderboardManger : MonoBehaviour
{
    public static LeaderboardManger Instance { get; set; }
    [Header("Enter Leaderboard ID")]
    public string LeaderboardID; // Enter Leaderboard ID


    /// <summary>
    /// Later copies destroy their whole GameObject, taking any other components on it too.
    /// </summary>
    private void Awake()
    {
        //singleton
        DontDestroyOnLoad(this);
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Activate must run before Authenticate so Social calls go to Play Games.
    /// </summary>
    private void Start()
    {
        // Initialization platform
        GooglePlayGames.PlayGamesPlatform.Activate();

        // for player login with Google
        GoogleLogin();

    }

    // for player login with Google
    private void GoogleLogin()
    {
        // Sign-in is skipped if the user is already authenticated.
        if (Social.localUser.authenticated) // player can login once 
        {
            return;
        }

        Social.localUser.Authenticate(CheckLogin); // login
    }

    //login handler
    private void CheckLogin(bool isLogin)
    {
        if (isLogin)
            Debug.Log("Login Successfully");
        else
            Debug.Log("Login Failed");
    }

    // for show Google Leaderboard
    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    // for save player score in Leaderboard
    public void SaveScoreInLeaderboard(int score)
    {
        // LeaderboardID comes from the Inspector; the outcome is only logged and failures are not
        // retried.
        Social.ReportScore(score, LeaderboardID, ScoreSaveHandler);
    }
    private void ScoreSaveHandler(bool ScoreSaved)
    {
        if (ScoreSaved)
            Debug.Log("Score Save Successfully");
        else
            Debug.Log("Score Saving Failed");
    }
}
