/*
 * Runs the match scene by seeding PlayerPrefs, clicking CanvasController methods and simulating
 * contacts, then reading back the canvas, rigidbodies, Time.timeScale and saved prefs. Friendly
 * and Tournament load the scene and then click ResumeGame, because the match opens with time
 * frozen. Goal follows a contact with two seconds of frames, so the delayed score and the
 * replacement of ball and car finish before the next check. Unset keys read as -1 through Pref,
 * which the tests use to prove a key was never written.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : SceneTest
{
    /// <summary>
    /// Mode 1 is the friendly match. With opponents 1 there are two cars and with 2 there are four,
    /// and goals is the score that wins.
    /// </summary>
    static void Friendly(int opponents, int goals)
    {
        PlayerPrefs.SetInt("Mode", 1);
        PlayerPrefs.SetInt("Opponents", opponents);
        PlayerPrefs.SetInt("ScoreMode", goals);
        Load("Game");
        Click("CanvasController", "ResumeGame");
    }

    /// <summary>
    /// Mode stays unset, which the tests below expect to be a tournament match against team 9 that
    /// is won at three goals.
    /// </summary>
    static void Tournament()
    {
        PlayerPrefs.SetInt("MyCountry", 4);
        PlayerPrefs.SetInt("Opponent", 9);
        Load("Game");
        Click("CanvasController", "ResumeGame");
    }

    /// <summary>
    /// Two seconds cover the half-second score delay and the ball and car replacement that G4
    /// times, so each call completes one scoring cycle.
    /// </summary>
    static void Goal(string zone)
    {
        Hit(zone);
        FrameLoop.Run(2);
    }

    [Fact]
    public void G1_MatchStartsFrozenWithTheChosenCarMapAndTeams()
    {
        PlayerPrefs.SetInt("SelectedCar", 8);
        PlayerPrefs.SetInt("Control", 2);
        PlayerPrefs.SetInt("Map", 2);
        PlayerPrefs.SetInt("Mode", 1);
        PlayerPrefs.SetInt("Opponents", 3);
        PlayerPrefs.SetInt("ScoreMode", 2);
        PlayerPrefs.SetInt("FriendlyHome", 4);
        PlayerPrefs.SetInt("FriendlyAway", 9);
        Load("Game");
        Assert.True(Find<RTCTankController>("Car8(Clone)").useAccelerometerForSteer);
        Assert.Equal(new[] { false, false, true, false }, Canvas.maps.Select(m => m.activeSelf));
        var cars = GameObject.FindGameObjectsWithTag("Car");
        var roles = cars.Select(c => c.GetComponent<ForwardAi>()).Where(ai => ai != null).ToList();
        Assert.Equal(6, cars.Length);
        // Five of the six cars carry ForwardAi: two enemy strikers and one enemy keeper make the
        // three opponents, and one keeper and one striker join the player.
        Assert.Equal((2, 1, 1, 1), (roles.Count(r => r.enemystriker), roles.Count(r => r.enemygoalkeeper), roles.Count(r => r.mygoalkeeper), roles.Count(r => r.mystriker)));
        Assert.Equal(("flag4", "flag9"), (Canvas.homeFlag.sprite.name, Canvas.awayFlag.sprite.name));
        Assert.Equal("stadiumFlag4", Canvas.flagMaterial.mainTexture.name);
        Assert.Equal("SCORE 2 GOALS TO WIN MATCH", Canvas.hintText.text);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Canvas.tapToStart.activeSelf);
        Click("CanvasController", "ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Canvas.tapToStart.activeSelf);
    }

    /// <summary>
    /// Friendly rows get flag0 from the unset FriendlyAway and take their car count from Opponents.
    /// The tournament row shows a three-goal target despite ScoreMode 1, has four cars with
    /// Opponents 1, and takes its away flag from Opponent.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 2, "SCORE 1 GOALS TO WIN MATCH", "flag0")]
    [InlineData(1, 2, 4, "SCORE 1 GOALS TO WIN MATCH", "flag0")]
    [InlineData(0, 1, 4, "SCORE 3 GOALS TO WIN MATCH", "flag9")]
    public void TeamsSpawnByModeAndSize(int mode, int opponents, int cars, string hint, string away)
    {
        PlayerPrefs.SetInt("Mode", mode);
        PlayerPrefs.SetInt("Opponents", opponents);
        PlayerPrefs.SetInt("ScoreMode", 1);
        PlayerPrefs.SetInt("Opponent", 9);
        Load("Game");
        Assert.Equal(cars, GameObject.FindGameObjectsWithTag("Car").Length);
        Assert.Equal(hint, Canvas.hintText.text);
        Assert.Equal(away, Canvas.awayFlag.sprite.name);
        Assert.False(Find<RCCCarControllerV2>("Car0(Clone)").useAccelerometerForSteer);
    }

    [Fact]
    public void G2_JumpNitroAndCamera()
    {
        Friendly(1, 1);
        Click("CanvasController", "Jump");
        Assert.Equal(4, Player.velocity.y, 3);
        // A second Jump with no frames in between leaves the vertical speed at 4; after two
        // seconds of frames another Jump reads 8.
        Click("CanvasController", "Jump");
        Assert.Equal(4, Player.velocity.y, 3);
        FrameLoop.Run(2);
        Click("CanvasController", "Jump");
        Assert.Equal(8, Player.velocity.y, 3);
        // After one second of Nitro the horizontal speed is 12.75, and one more second after
        // NitroOff leaves it unchanged.
        Click("CanvasController", "Nitro");
        FrameLoop.Run(1);
        Click("CanvasController", "NitroOff");
        Assert.Equal(12.75, Player.velocity.x, 3);
        FrameLoop.Run(1);
        Assert.Equal(12.75, Player.velocity.x, 3);
        var camera = GameObject.Find("VehicleCamera").GetComponent<VehicleCamera>();
        // Select is lazy, so the four ChangeCamera clicks happen only when Assert.Equal enumerates
        // distances; the cycle returns to 6 after three steps.
        var distances = Enumerable.Range(0, 4).Select(_ =>
        {
            Click("CanvasController", "ChangeCamera");
            return camera.distance;
        });
        Assert.Equal(new[] { 6f, 2f, 4f, 6f }, distances);
        Assert.Equal(1.5f, camera.height);
    }

    [Fact]
    public void G3_CarPushesTheBallBySpeedAndMass()
    {
        Friendly(1, 1);
        Player.velocity = new Vector3(10, 0, 0);
        var before = Ball.velocity;
        Hit("Car0(Clone)");
        // 10 x 5 x 1.15 forward and 10 x 1.15 up, for one step on the ball's mass of 1.
        Assert.Equal(before.x + 1.15, Ball.velocity.x, 3);
        Assert.Equal(before.y + 0.23, Ball.velocity.y, 3);
    }

    [Fact]
    public void G4_GoalsCountHalfASecondLaterAndWinTheFriendly()
    {
        Friendly(1, 2);
        var ball = Ball;
        var car = Player;
        // The goal panel and sound come at once, but the score changes only after half a second.
        // After two seconds the captured ball and car compare equal to null because Unity has
        // destroyed them, and new ones are found by tag and name.
        Hit("HomeGoal");
        Assert.True(Canvas.goalPanel.activeSelf);
        Assert.Contains("[sound] HomeGoal", output.ToString());
        Assert.Equal("0", Canvas.homeScoreText.text);
        FrameLoop.Run(0.5f);
        Assert.Equal("1", Canvas.homeScoreText.text);
        FrameLoop.Run(1.5f);
        Assert.True(ball == null && car == null);
        Assert.NotNull(Ball);
        Assert.NotNull(Player);
        Goal("HomeGoal");
        Assert.True(Canvas.WinPanel.activeSelf);
        Assert.Equal(("2", "0", "Menu", "Friendly Match"), (Canvas.homeWinScoreText.text, Canvas.awayWinScoreText.text, Canvas.WinButton.text, Canvas.winMatchTypeText.text));
        Assert.Equal(1, Pref("SimpleWin"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TournamentMatchIsWonAtExactlyThreeGoals()
    {
        Tournament();
        Goal("HomeGoal");
        Goal("HomeGoal");
        // Two goals do not end a tournament match and leave Win unset. The third writes Win 1 and
        // leaves SimpleWin unset, so tournament wins are not counted as friendly wins.
        Assert.False(Canvas.WinPanel.activeSelf);
        Assert.Equal(-1, Pref("Win"));
        Goal("HomeGoal");
        Assert.True(Canvas.WinPanel.activeSelf);
        Assert.True(Canvas.roundWonText.activeSelf);
        Assert.Equal(("Continue", "Tournament", 1), (Canvas.WinButton.text, Canvas.winMatchTypeText.text, Pref("Win")));
        Assert.Equal(-1, Pref("SimpleWin"));
    }

    [Fact]
    public void LostMatchesShowTheLosePanel()
    {
        Tournament();
        for (int i = 0; i < 3; i++)
            Goal("AwayGoal");
        Assert.True(Canvas.losePanel.activeSelf);
        Assert.True(Canvas.roundLostText.activeSelf);
        Assert.Equal(("3", "Continue", 2), (Canvas.awayLoseScoreText.text, Canvas.LoseButton.text, Pref("Win")));
        // A lost tournament round writes Win 2. Clearing PlayerPrefs here lets the friendly loss
        // show that it writes no Win at all, which the last assertion checks as -1.
        PlayerPrefs.DeleteAll();
        Friendly(1, 1);
        Goal("AwayGoal");
        Assert.True(Canvas.losePanel.activeSelf);
        Assert.False(Canvas.roundLostText.activeSelf);
        Assert.Equal(("Menu", "Friendly Match", -1), (Canvas.LoseButton.text, Canvas.loseMatchTypeText.text, Pref("Win")));
    }

    [Fact]
    public void ABallScoresOnceAndAPauseHoldsTheDelayedScore()
    {
        Friendly(1, 5);
        // Two contacts in one frame count once, and pausing during the half-second delay holds the
        // score at 0; after resuming it becomes 1, not 2.
        Hit("HomeGoal");
        Hit("HomeGoal");
        Click("CanvasController", "PauseGame");
        FrameLoop.Run(1);
        Assert.Equal("0", Canvas.homeScoreText.text);
        Click("CanvasController", "ResumeGame");
        FrameLoop.Run(2);
        Assert.Equal("1", Canvas.homeScoreText.text);
    }

    [Fact]
    public void G5_PauseResumeRestartAndLeave()
    {
        Friendly(1, 3);
        Goal("HomeGoal");
        // Music is switched off after the match has loaded; ResumeGame reads it again, muting the
        // camera's music source while restoring time scale and volume to 1.
        PlayerPrefs.SetInt("Music", 0);
        Click("CanvasController", "PauseGame");
        Assert.True(Canvas.pausePanel.activeSelf);
        Assert.False(Canvas.controlPanel.activeSelf);
        Assert.Equal(("Friendly Match", "1", 0f, 0f), (Canvas.pauseMatchTypeText.text, Canvas.homePauseScoreText.text, Time.timeScale, AudioListener.volume));
        Click("CanvasController", "ResumeGame");
        Assert.Equal((1f, 1f, true), (Time.timeScale, AudioListener.volume, Camera.main.GetComponent<AudioSource>().mute));
        Assert.False(Canvas.pausePanel.activeSelf);
        // Restart reloads build index 1 with the score reset, and both BackToMenu and Continue go
        // to build index 0; by the end the output holds interstitial and video entries.
        Click("CanvasController", "Restart");
        Assert.Equal((1, "0"), (SceneManager.GetActiveScene().buildIndex, Canvas.homeScoreText.text));
        Click("CanvasController", "BackToMenu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Load("Game");
        Click("CanvasController", "Continue");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("interstitial", output.ToString());
        Assert.Contains("video", output.ToString());
    }
}
