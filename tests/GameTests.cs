/*
 * Drives the whole game through Game.Run commands and checks the screen string, the objects the
 * engine stub holds, PlayerPrefs and the console output. The constructor captures the console into
 * printed before launching, so every Debug.Log, AudioSource.Play, OpenURL and ad line lands there
 * and Count can tally it. Parallel runs are disabled because every test shares the engine's static
 * state, the console and one PlayerPrefs file in the working directory. A test that needs a stored
 * value writes it with PlayerPrefs.SetInt and then relaunches or changes scene, so that the value
 * is read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a fresh launch through the start, with no PlayerPrefs file, driven by its commands.
public class GameTests
{
    readonly StringWriter printed = new StringWriter();

    public GameTests()
    {
        // The file goes before Launch so that no value stored by an earlier test reaches this
        // one's menu.
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(printed);
        Game.Launch();
    }

    static string Run(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
        {
            screen = Game.Run(command);
        }
        return screen;
    }
    /// <summary>
    /// Counts every occurrence in all output so far; Escape makes dots and quotes match literally.
    /// </summary>
    int Count(string line) => Regex.Matches(printed.ToString(), Regex.Escape(line)).Count;
    static GameObject Ball => GameObject.Find("Player");
    static GameObject[] Bars => GameObject.FindGameObjectsWithTag("Line");
    /// <summary>
    /// 0.02 s at 60 frames a second is 1.2 frames, which rounds to exactly one frame.
    /// </summary>
    const string Frame = "wait 0.02";

    [Fact]
    public void MenuShowsStoredBest()
    {
        Assert.Contains("BestScore \"0\"", Game.Screen());
        PlayerPrefs.SetInt("BestScore", 7);
        // Relaunching rebuilds the menu, which reads the best score now in the file.
        Game.Launch();
        Assert.Contains("BestScore \"7\"", Game.Screen());
    }

    [Fact]
    public void PlayReportsBestAndOpensGame()
    {
        PlayerPrefs.SetInt("BestScore", 5);
        Assert.StartsWith("scene 1", Run("PlayGame", "ShowLeaderboard"));
        Assert.Contains("Score Save Successfully\nLeaderboards: YOUR_LEADERBOARD_ID 5", printed.ToString());
    }

    [Fact]
    public void RateOpensStorePage()
    {
        Run("RateButton com.example.game");
        Assert.Contains("OpenURL http://play.google.com/store/apps/details?id=com.example.game", printed.ToString());
    }

    [Fact]
    public void SignsInOnceAndShowsBoard()
    {
        Run("ShowLeaderboard", "PlayGame", "BackButton");
        Assert.Equal(1, Count("Login Successfully"));
        Assert.Contains("Leaderboards:", printed.ToString());
    }

    [Fact]
    public void SignInIsSkippedOnceSignedIn()
    {
        Run("PlayGame");
        LeaderboardManger.Instance = null; // the next menu's manager starts on the signed-in platform
        Run("BackButton");
        Assert.Equal(1, Count("Login Successfully"));
    }

    [Fact]
    public void TapJumpsTwoUnitsAndTapsWhileMovingAreIgnored()
    {
        Run("PlayGame", "tap", "tap", "wait 0.5");
        Assert.Equal(2, Ball.transform.position.y, 0.001);
        Assert.Equal(1, Count("JumpSound plays"));
    }

    [Fact]
    public void LandingOnBarScoresAndRidesIt()
    {
        Run("PlayGame", "tap", "wait 0.5");
        Assert.Contains("ScoreText \"1\"", Game.Screen());
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore", 0));
        Assert.NotNull(GameObject.Find("ScoreParticle"));
        float x = Ball.transform.position.x;
        Run("wait 0.5");
        // The bar moves at MovementSpeed 1, so in 0.5 s the riding ball is carried 0.5 units to
        // the right.
        Assert.Equal(x + 0.5, Ball.transform.position.x, 0.01);
        Assert.Contains("ScoreText \"2\"", Run("tap", "wait 0.5"));
    }

    [Fact]
    public void BestIsSavedOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("BestScore", 5);
        Assert.Contains("ScoreText \"1\"", Run("PlayGame", "tap", "wait 0.5"));
        Assert.Equal(5, PlayerPrefs.GetInt("BestScore", 0));
    }

    [Fact]
    public void CarriedOffTheSideEndsTheGame()
    {
        Run("PressNo", "PlayGame", "tap", "wait 0.5");
        // Bounded at 600 frames, 10 s at 60 frames a second, so the test ends even if the ball
        // never dies.
        for (int frame = 0; frame < 600 && Ball != null; frame++)
        {
            Run(Frame);
        }
        Assert.Contains("BestScore \"Best: 1\"", Game.Screen());
        Assert.DoesNotContain("GameoverPanel open", Game.Screen());
        Assert.NotNull(GameObject.Find("DeadParticle"));
        Assert.Equal(1, Count("DeadSound plays"));
        Assert.Equal(2, Count("Score Save Successfully"));
        Assert.Contains("GameoverPanel open", Run("wait 1"));
        Assert.Equal(1, Count("Interstitial ad shows"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GameOverHappensOnceWhicheverWayTheBallDies(bool onObstacle)
    {
        Run("PressNo", "PlayGame");
        Ball.transform.position = onObstacle ? GameObject.Find("Obstacle").transform.position : new Vector3(-3.6f, 0, 0);
        Run("wait 2");
        // Find gives null once the Player object has been killed.
        Assert.Null(Ball);
        Assert.Equal(1, Count("DeadSound plays"));
        Assert.Equal(1, Count("Interstitial ad shows"));
    }

    [Fact]
    public void EleventhGameOverShowsRewardedVideoThenCountRestarts()
    {
        Run("PressNo", "PlayGame");
        for (int i = 0; i < 12; i++)
        {
            UIManager.Instance.Gameover();
            Run("wait 1", "RestartGame");
        }
        var ads = printed.ToString().Split('\n').Where(l => l.StartsWith("Interstitial") || l.StartsWith("Rewarded"));
        Assert.Equal("IIIIIIIIIIRI", string.Concat(ads.Select(l => l[0])));
    }

    [Fact]
    public void NoAdShowsBeforeTheAdsLoad()
    {
        Run("PlayGame", "wait 2");
        UIManager.Instance.Gameover();
        Run("wait 1.5");
        Assert.DoesNotContain("ad shows", printed.ToString());
    }

    [Fact]
    public void RestartGivesFreshGameAndBackShowsNewBest()
    {
        Run("PressNo", "PlayGame", "tap", "wait 0.5");
        Ball.transform.position = new Vector3(3.6f, 2, 0);
        string screen = Run("wait 1.5", "RestartGame");
        Assert.DoesNotContain("GameoverPanel open", screen);
        // After a restart the new scene's labels start with empty text and the ball is back at
        // 0,0.
        Assert.Contains("ScoreText \"\" | BestScore \"\" | ball 0.00,0.00", screen);
        Assert.Contains("BestScore \"1\"", Run("BackButton"));
        // A second menu load must not leave a duplicate of any of these managers.
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Single(Object.FindObjectsOfType<AdManager>());
        Assert.Single(Object.FindObjectsOfType<LeaderboardManger>());
    }

    [Fact]
    public void BarsWrapBothWays()
    {
        Run("PlayGame");
        GameObject bar = Bars[0];
        bar.transform.position = new Vector3(5.6f, 2, 0);
        Run(Frame);
        // Past MaxValue 5.6 the bar reappears at -5.6 and then travels one frame at speed 1,
        // giving -5.6 + 1/60.
        Assert.Equal(-5.6 + 1 / 60f, bar.transform.position.x, 0.001);
        var line = bar.GetComponent<LineMove>();
        line.isMoveRight = false;
        line.isMoveLeft = true;
        // -5.7 lies beyond -5.6 on the left, so a left-moving bar wraps to the right edge less one
        // frame of travel.
        bar.transform.position = new Vector3(-5.7f, 2, 0);
        Run(Frame);
        Assert.Equal(5.6 - 1 / 60f, bar.transform.position.x, 0.001);
    }

    [Fact]
    public void ObstacleTurnsWithItsRotator()
    {
        Run("PlayGame", "wait 1");
        Vector3 obstacle = GameObject.Find("Obstacle").transform.position;
        // With RotationSpeed 90 the obstacle's offset 0,1 around 1,9 makes a quarter turn in one
        // second to -1,0, which is the point 0,9; 0.05 absorbs the error over 60 frames.
        Assert.Equal(0, obstacle.x, 0.05);
        Assert.Equal(9, obstacle.y, 0.05);
    }

    [Fact]
    public void BarsAreAddedAboveTheLastUpToGenPoint()
    {
        Run("PlayGame", "wait 0.2");
        // The expected heights are 2 apart, which is Distance 1.75 plus the 0.25 bar height set in
        // Play, and they stop at GenPoint's height of 8.
        Assert.Equal(new[] { 2f, 4f, 6f, 8f }, Bars.Select(b => b.transform.position.y).OrderBy(y => y));
    }

    [Fact]
    public void CameraFollowsUpOnlyAndStaysOnceBallIsGone()
    {
        Run("PlayGame", "tap", "wait 1");
        Transform camera = GameObject.Find("Camera").transform;
        float height = camera.position.y;
        Assert.InRange(height, 1, 2);
        // Only y follows the ball; x and z stay where Play put the camera.
        Assert.Equal((0f, -10f), (camera.position.x, camera.position.z));
        Ball.transform.position = new Vector3(0, -3, 0);
        Run("wait 1");
        Assert.Equal(height, camera.position.y);
        Ball.transform.position = new Vector3(3.6f, 5, 0);
        Run("wait 1");
        Assert.Equal(height, camera.position.y);
    }

    [Fact]
    public void BarsBelowDestroyerAreRemoved()
    {
        Run("PlayGame", "wait 0.2");
        GameObject bar = Bars[0];
        // With no jump the camera stays near 0, so -8.5 lies under the Destroyer 8 below it.
        bar.transform.position = new Vector3(0, -8.5f, 0);
        Run(Frame);
        Assert.True(bar == null);
        // Four bars were made up to GenPoint, and one of them is gone.
        Assert.Equal(3, Bars.Length);
    }

    [Fact]
    public void TrailBallsComeAndGo()
    {
        Run("PlayGame", "wait 1");
        Assert.InRange(GameObject.Find("EchoParticle").transform.childCount, 3, 5);
    }

    [Fact]
    public void BackgroundFadesFromAColourOfItsList()
    {
        Run("PlayGame");
        GameObject background = GameObject.Find("Background");
        var fade = background.GetComponent<BackgroundColor>();
        Assert.Contains(background.GetComponent<SpriteRenderer>().color, fade.Colors);
        Run("wait 1");
        Assert.Equal(0.099, fade.ColorChangingTime, 0.001);
    }

    [Theory]
    [InlineData("PressYes", GDPRConsent.Accept)]
    [InlineData("PressNo", GDPRConsent.Deny)]
    public void ConsentIsStoredAndLoadsTheAds(string button, GDPRConsent consent)
    {
        Assert.Contains("GDPRPop open", Game.Screen());
        Assert.DoesNotContain("GDPRPop open", Run(button, "wait 2"));
        Assert.Equal((int)consent, PlayerPrefs.GetInt("GDPRConsent", 0));
        Assert.Equal(1, Count("Banner ad shows at BOTTOM"));
        // PlayerPrefs survives the relaunch, so the stored consent keeps the popup closed; the
        // banner count reaches 2 because printed keeps the first launch's output.
        Game.Launch();
        Assert.DoesNotContain("GDPRPop open", Run("wait 2"));
        Assert.Equal(2, Count("Banner ad shows at BOTTOM"));
    }

    [Fact]
    public void OneAudioManagerPlaysAcrossScenesAtSixtyFrames()
    {
        Run("PlayGame", "BackButton", "PlayGame", "tap");
        // The game scene sets 60 frames a second, which Reset had cleared to 0.
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Equal(1, Count("JumpSound plays"));
    }
}
