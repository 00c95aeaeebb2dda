/*
 * Checks the practice scene: tests load "Practice", mostly through Start, which also clicks
 * Resume, then send named contacts and read score, shots left, panels and the replaced ball and
 * car. Each ball uses one of ten shots at ShotZone. Goal zones add points and bring the next ball
 * at once, and a wall or miss zone replaces ball and car after about a second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PracticeTests : SceneTest
{
    /// <summary>
    /// Practice opens frozen with no ball, so Resume is needed before any contact.
    /// </summary>
    static void Start()
    {
        Load("Practice");
        Click("PracticeManager", "Resume");
    }

    [Fact]
    public void P1_PracticeStartsFrozenThenBringsABall()
    {
        PlayerPrefs.SetInt("SelectedCar", 8);
        PlayerPrefs.SetInt("Control", 2);
        Load("Practice");
        FrameLoop.Run(1);
        Assert.True(Find<RTCTankController>("Car8(Clone)").useAccelerometerForSteer);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Practice.tapToStartPanel.activeSelf);
        // Even a second of frames brings no ball before Resume.
        Assert.Null(Ball);
        Click("PracticeManager", "Resume");
        Assert.NotNull(Ball);
        Assert.True(Practice.practicePanel.activeSelf);
        Assert.False(Practice.tapToStartPanel.activeSelf);
    }

    [Fact]
    public void P2_ShotIntoAGoalZoneScoresAndTheNextBallComes()
    {
        PlayerPrefs.SetInt("Control", 2);
        Start();
        var ball = Ball;
        var car = Player;
        Hit("ShotZone");
        // A second ShotZone contact by the same ball does not use another shot.
        Hit("ShotZone");
        Assert.Equal("9", Practice.shotsRemainingText.text);
        // GoalSide is worth 1000 and replaces the ball at once. The car is replaced only after
        // about a second, again with accelerometer steering from Control 2.
        Hit("GoalSide");
        Assert.Equal("1000", Practice.scoreText.text);
        Assert.True(ball == null);
        Assert.NotNull(Ball);
        FrameLoop.Run(1.1f);
        Assert.True(car == null);
        Assert.True(Player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer);
    }

    [Fact]
    public void WallAndMissZoneResetTheCarAndBringTheNextBall()
    {
        Start();
        var ball = Ball;
        var car = Player;
        Hit("Wall");
        FrameLoop.Run(1.1f);
        Assert.True(ball == null && car == null);
        ball = Ball;
        car = Player;
        Hit("NoobZone");
        FrameLoop.Run(1.1f);
        Assert.True(ball == null && car == null);
        Assert.NotNull(Ball);
        // Neither the wall nor the miss zone uses a shot or adds score.
        Assert.Equal(("0", "10"), (Practice.scoreText.text, Practice.shotsRemainingText.text));
    }

    [Fact]
    public void CarPushesThePracticeBallBySpeedAlone()
    {
        Start();
        Player.velocity = new Vector3(0, 0, 10);
        var before = Ball.velocity;
        Hit("Car0(Clone)");
        // A speed of 10 along z adds one tenth forward and one fiftieth up, without the 1.15
        // factor of the match scene.
        Assert.Equal(before.z + 1, Ball.velocity.z, 3);
        Assert.Equal(before.y + 0.2, Ball.velocity.y, 3);
    }

    [Fact]
    public void P3_TenShotsEndWithTheFinalAndBestScore()
    {
        PlayerPrefs.SetInt("BestPracticeScore", 5000);
        Start();
        for (int i = 0; i < 10; i++)
        {
            Hit("ShotZone");
            // Each top-corner goal is worth 2000, and 1.2 seconds lets the next ball and car
            // arrive.
            Hit("GoalTopCorner");
            FrameLoop.Run(1.2f);
        }
        Assert.True(Practice.endPanel.activeSelf);
        Assert.Equal(("20000", "20000"), (Practice.finalScoreText.text, Practice.bestScoreText.text));
        Assert.Equal(20000, Pref("BestPracticeScore"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ShotsStopAtZeroAndATieKeepsTheBest()
    {
        PlayerPrefs.SetInt("BestPracticeScore", 350);
        Start();
        for (int i = 0; i < 11; i++)
            Practice.Shot();
        Assert.Equal("0", Practice.shotsRemainingText.text);
        Hit("GoalCenter");
        Assert.True(Practice.endPanel.activeSelf);
        // A final score equal to the stored best keeps that best and reports nothing to the
        // practice leaderboard.
        Assert.Equal(("350", "350"), (Practice.finalScoreText.text, Practice.bestScoreText.text));
        Assert.DoesNotContain("PRACTICE LEADERBOARD", output.ToString());
    }

    [Fact]
    public void P4_PauseResumeDrivingRestartAndLeave()
    {
        Start();
        PlayerPrefs.SetInt("Sound", 0);
        Click("PracticeManager", "Pause");
        Assert.True(Practice.pausePanel.activeSelf);
        Assert.False(Practice.practicePanel.activeSelf);
        Assert.Equal(("Score", "0", 0f, 0f), (Practice.pausePanelTypeText.text, Practice.pausePanelScoreText.text, Time.timeScale, AudioListener.volume));
        Click("PracticeManager", "Resume");
        // Sound was set to 0 after the start, so Resume restores time but keeps the volume at 0.
        Assert.Equal((1f, 0f), (Time.timeScale, AudioListener.volume));
        Click("PracticeManager", "Jump");
        Click("PracticeManager", "Jump");
        Assert.Equal(4, Player.velocity.y, 3);
        Click("PracticeManager", "Nitro");
        Click("PracticeManager", "NitroOff");
        // Nitro switched off in the same frame leaves a forward speed of 0.25.
        Assert.Equal(0.25, Player.velocity.z, 3);
        Click("PracticeManager", "ChangeCamera");
        Assert.Equal(6, GameObject.Find("VehicleCamera").GetComponent<VehicleCamera>().distance);
        Click("PracticeManager", "Restart");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Practice.tapToStartPanel.activeSelf);
        Click("PracticeManager", "BackToMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
