/*
 * Main menu: shows the stored best score, submits it to the leaderboard on play, and opens the
 * store page or leaderboard UI.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    public Text BestScore;

    private void Awake()
    {
        BestScore.text = PlayerPrefs.GetInt("BestScore", 0).ToString(); // read BestScore
    }

    public void PlayGame()
    {
        LeaderboardManger.Instance.SaveScoreInLeaderboard(PlayerPrefs.GetInt("BestScore", 0));
        // Loads the next scene in build order, which UIManager's BackButton undoes with index - 1.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void RateButton(string PackageName)
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + PackageName);
    }

    public void ShowLeaderboard()
    {
        LeaderboardManger.Instance.ShowLeaderboard();
    }
}
