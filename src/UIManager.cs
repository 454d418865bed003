/*
 * Controls the in-game score text and game-over panel: Gameover plays the death sound and runs a
 * coroutine that shows the best score, submits it to the leaderboard, waits a second, reveals the
 * panel and shows an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance { get; set; }

    public GameObject GameoverPanel;

    public Text ScoreText;
    public Text BestScore;

    /// <summary>
    /// Static, so the ad count survives RestartGame's scene reload.
    /// </summary>
    static int numOfGameover;

    private void Awake()
    {
        // Each loaded scene overwrites Instance with its own UIManager.
        Instance = this;
        // Score stays blank until the first line is reached.
        ScoreText.text = string.Empty;
    }

    private void Start()
    {
        GameoverPanel.SetActive(false);
    }

    public void Gameover()
    {
        AudioManager.Instance.DeadSound.Play();
        StartCoroutine(OnGameover());
    }

    IEnumerator OnGameover()
    {
        BestScore.text = "Best: " + PlayerPrefs.GetInt("BestScore", 0);

        LeaderboardManger.Instance.SaveScoreInLeaderboard(PlayerPrefs.GetInt("BestScore", 0));

        yield return new WaitForSeconds(1f);    // delay for stylish

        GameoverPanel.SetActive(true);          // show gameover panel

        #region Ads
        // Calls 1–10 show interstitials and call 11 shows a rewarded video, then the count
        // restarts. The counter is static, so it carries across scene reloads.
        if (numOfGameover == 10)
        {
            numOfGameover = 0;
            AdManager.Instance.ShowRewardVideoAd();
        }
        else
        {
            numOfGameover++;
            AdManager.Instance.ShowInterstitialAd();
        }
        #endregion
    }

    public void RestartGame()
    {
        GameoverPanel.SetActive(false);

        // Reloads the current scene, rebuilding the player and score.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void BackButton()
    {
        // Loads the previous build index, the reverse of the menu's PlayGame.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void UpdateScore(int Score)
    {
        ScoreText.text = Score.ToString();
    }
}
