/*
 * Drives the menu scene: tests seed PlayerPrefs, load "Menu" and click MenuManager methods with
 * string arguments, then check panels, texts, sprite names and saved prefs. Bracket writes a
 * mid-tournament save, so loading the menu settles the round just played. Several tests cross into
 * the Game or Practice scene to see the menu's choices arrive there. Expected results of random
 * draws rely on the seed of 7 set in the SceneTest constructor.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Map cards hold a child named Panel, which is shown on maps not yet unlocked.
    /// </summary>
    static GameObject PanelOf(GameObject map) => map.transform.FindChild("Panel").gameObject;

    /// <summary>
    /// The play button is made non-interactable while a locked map is showing.
    /// </summary>
    static Button PlayButton => Menu.playButtonAtMapSelect.GetComponent<Button>();

    // A saved bracket: the player is team 0, seats 1..7 hold teams 12..18, and the saved rolls
    // make 14 and 15 or 18 the other round winners.
    static void Bracket(int round, int win)
    {
        PlayerPrefs.SetInt("SelectedTeam", 0);
        for (int i = 2; i <= 8; i++)
            PlayerPrefs.SetInt("Team" + i, i + 10);
        PlayerPrefs.SetInt("Random2", 3);
        PlayerPrefs.SetInt("Random3", 4);
        PlayerPrefs.SetInt("Random4", 7);
        PlayerPrefs.SetInt("Random5", 1);
        // Win carries the result the match scene writes: 1 after a won round and 2 after a lost
        // one. A value of 0 is treated as no result and leaves the bracket running.
        PlayerPrefs.SetInt("Round", round);
        PlayerPrefs.SetInt("Win", win);
        Load("Menu");
    }

    [Fact]
    public void M1_OpeningTheMenuAppliesSettingsShowsWinsAndReports()
    {
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Music", 0);
        PlayerPrefs.SetInt("SimpleWin", 3);
        PlayerPrefs.SetInt("TournamentWins", 1);
        PlayerPrefs.SetInt("BestPracticeScore", 3000);
        Load("Menu");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        Assert.Equal("Wins : 3", Menu.winsText.text);
        Assert.Equal("Tournament Wins : 1", Menu.tournamentWinsText.text);
        Assert.True(Social.localUser.authenticated);
        // The trailing space in each id keeps WINS_3 from matching a longer id such as WINS_30;
        // the three leaderboard ids must be logged as well.
        foreach (var id in new[] { "WINS_3 ", "TOURNAMENT_1 ", "PRACTICE_3000 ", "LEADERBOARD_ID_WINS", "LEADERBOARD_ID_TOURNAMENT", "LEADERBOARD_ID_PRACTICE" })
            Assert.Contains(id, output.ToString());
        Assert.DoesNotContain("WINS_10", output.ToString());
        Assert.True(Menu.newCarInstr.activeSelf);
        Assert.True(Menu.mainPanel.activeSelf);
    }

    [Fact]
    public void NewCarHintAndRatePromptFollowTheirMilestones()
    {
        PlayerPrefs.SetInt("SimpleWin", 3);
        PlayerPrefs.SetInt("NewCar", 1);
        Load("Menu");
        // NewCar 1 hides the new-car hint, and three wins do not yet raise the rate prompt.
        Assert.False(Menu.newCarInstr.activeSelf);
        Assert.False(Menu.ratePanel.activeSelf);
        PlayerPrefs.SetInt("SimpleWin", 4);
        Load("Menu");
        // At four wins NewCar is reset to 0, and the rate panel replaces the main panel until
        // Rated is 1.
        Assert.Equal(0, Pref("NewCar"));
        Assert.True(Menu.ratePanel.activeSelf);
        Assert.False(Menu.mainPanel.activeSelf);
        PlayerPrefs.SetInt("Rated", 1);
        Load("Menu");
        Assert.False(Menu.ratePanel.activeSelf);
        Assert.True(Menu.mainPanel.activeSelf);
    }

    [Fact]
    public void M2_FriendlyChoicesAreSavedAndLoadTheGame()
    {
        Load("Menu");
        // Status 7 opens the friendly setup and status 3 the map select; Loading then saves the
        // choices and opens build index 1.
        Click("MenuManager", "SwitchStatus", "7");
        Click("MenuManager", "SelectHomeTeam", "3");
        Click("MenuManager", "SelectAwayTeam", "7");
        Click("MenuManager", "NextOpponents");
        Click("MenuManager", "NextScoreMode");
        Click("MenuManager", "SwitchStatus", "3");
        Assert.True(Menu.mapSelectPanel.activeSelf);
        Assert.True(Menu.maps[0].activeSelf);
        Click("MenuManager", "Loading");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Opponents 2 and ScoreMode 4 are one step past the defaults of 1v1 and 3 goals that the
        // next test shows, and Map 0 is the map the select opens on.
        Assert.Equal(new[] { 3, 7, 1, 2, 4, 0 }, new[] { "FriendlyHome", "FriendlyAway", "Mode", "Opponents", "ScoreMode", "Map" }.Select(Pref));
        Assert.Equal("SCORE 4 GOALS TO WIN MATCH", Canvas.hintText.text);
    }

    [Fact]
    public void FriendlyOptionsStepAndWrapWithTheirLabels()
    {
        Load("Menu");
        Click("MenuManager", "SwitchStatus", "7");
        // Score modes run from 1 to 5 and wrap both ways. From the default 3, Prev gives 2, then
        // Next steps through 3, 4 and 5 and wraps to 1, labelled in the singular. Prev from 1
        // wraps to 5; team sizes wrap the same way between 1v1 and 3v3.
        Click("MenuManager", "PrevScoreMode");
        Assert.Equal("2 goals", Menu.modeText.text);
        Click("MenuManager", "NextScoreMode");
        Assert.Equal("3 goals", Menu.modeText.text);
        Click("MenuManager", "NextScoreMode");
        Click("MenuManager", "NextScoreMode");
        Click("MenuManager", "NextScoreMode");
        Assert.Equal("1 goal", Menu.modeText.text);
        Click("MenuManager", "PrevScoreMode");
        Assert.Equal("5 goals", Menu.modeText.text);
        Click("MenuManager", "PrevOpponents");
        Assert.Equal("3v3", Menu.opponentsText.text);
        Click("MenuManager", "NextOpponents");
        Assert.Equal("1v1", Menu.opponentsText.text);
        Click("MenuManager", "SwitchStatus", "0");
        // When status 0 is opened, the two friendly flag images do not show the same sprite.
        Assert.NotEqual(SpriteOf(Menu.homeFriendlyFlag), SpriteOf(Menu.awayFriendlyFlag));
    }

    [Fact]
    public void MapsOpenOnePerTournamentWin()
    {
        // One tournament win unlocks maps 0 and 1. Map 2 shows its lock panel and disables play,
        // and PrevMap from map 0 wraps to map 3, which is locked too.
        PlayerPrefs.SetInt("TournamentWins", 1);
        Load("Menu");
        Click("MenuManager", "SwitchStatus", "3");
        Click("MenuManager", "NextMap");
        Assert.False(PanelOf(Menu.maps[1]).activeSelf);
        Assert.True(PlayButton.interactable);
        Click("MenuManager", "NextMap");
        Assert.True(PanelOf(Menu.maps[2]).activeSelf);
        Assert.False(PlayButton.interactable);
        Click("MenuManager", "PrevMap");
        Click("MenuManager", "PrevMap");
        Click("MenuManager", "PrevMap");
        Assert.True(Menu.maps[3].activeSelf);
        Assert.False(PlayButton.interactable);
        // The seeded random draw lands on map 0 and hides the others.
        Click("MenuManager", "RandomMap");
        Assert.Equal(new[] { true, false, false, false }, Menu.maps.Select(m => m.activeSelf));
    }

    [Fact]
    public void M3_TournamentRoundWonAdvancesTheBracket()
    {
        Load("Menu");
        // Status 8 opens the tournament. Choosing team 5 puts flag5 in seat 0 and draws seven
        // different other teams into seats 1 to 7, and the first of these is the first opponent.
        Click("MenuManager", "SwitchStatus", "8");
        Click("MenuManager", "SelectTeam", "5");
        var opponents = Menu.flagPos.Skip(1).Take(7).Select(SpriteOf).ToList();
        Assert.Equal("flag5", SpriteOf(Menu.flagPos[0]));
        Assert.Equal(7, opponents.Distinct().Count());
        Assert.DoesNotContain("flag5", opponents);
        Assert.Equal(1, Pref("Round"));
        Click("MenuManager", "LoadingTournament");
        Assert.Equal("SCORE 3 GOALS TO WIN MATCH", Canvas.hintText.text);
        Assert.Equal(opponents[0], Canvas.awayFlag.sprite.name);
        Click("CanvasController", "ResumeGame");
        for (int i = 0; i < 3; i++)
        {
            Hit("HomeGoal");
            FrameLoop.Run(2);
        }
        // Continue after three home goals returns to the menu, which moves flag5 into the first
        // winner slot at index 8 and saves Round 2.
        Click("CanvasController", "Continue");
        Assert.True(Menu.euro2016Panel.activeSelf);
        Assert.Equal("flag5", SpriteOf(Menu.flagPos[8]));
        Assert.Equal(2, Pref("Round"));
    }

    [Fact]
    public void WonSemiFinalDrawsTheFinalFromTheSavedRolls()
    {
        Bracket(2, 1);
        // A won semi-final moves to round 3, shows flag14 as the other semi-final winner and the
        // player at index 12, and places the drawn final opponent at index 13, also saved as
        // Opponent.
        Assert.Equal(3, Pref("Round"));
        Assert.Equal("flag14", SpriteOf(Menu.flagPos[9]));
        Assert.Equal("flag0", SpriteOf(Menu.flagPos[12]));
        Assert.Contains(Pref("Opponent"), new[] { 15, 18 });
        Assert.Equal("flag" + Pref("Opponent"), SpriteOf(Menu.flagPos[13]));
    }

    [Fact]
    public void WonFinalCountsTheTitleAndEndsTheBracket()
    {
        Bracket(3, 1);
        // A won final raises TournamentWins to 1 from an unset key, ends the bracket with Round 0
        // and shows the player's flag0 at index 14 with the champions image.
        Assert.Equal(1, Pref("TournamentWins"));
        Assert.Equal("Tournament Wins : 1", Menu.tournamentWinsText.text);
        Assert.Equal(0, Pref("Round"));
        Assert.Equal("flag18", SpriteOf(Menu.flagPos[13]));
        Assert.Equal("flag0", SpriteOf(Menu.flagPos[14]));
        Assert.True(Menu.championsImage.activeSelf);
    }

    [Fact]
    public void LostRoundPlaysOutTheRestOfTheBracket()
    {
        Bracket(1, 2);
        // A loss in round 1 ends the run with Round 0 and puts team 12 through at index 8. It
        // still fills the champion slot at index 14 with another team, and TournamentWins stays
        // unset.
        Assert.Equal(0, Pref("Round"));
        Assert.Equal("flag12", SpriteOf(Menu.flagPos[8]));
        Assert.True(Menu.flagPos[14].activeSelf);
        Assert.NotEqual("flag0", SpriteOf(Menu.flagPos[14]));
        Assert.True(Menu.championsImage.activeSelf);
        Assert.Equal(-1, Pref("TournamentWins"));
    }

    [Fact]
    public void ForfeitEndsARunningBracket()
    {
        Bracket(2, 0);
        // Win 0 leaves round 2 open, so status 8 shows the saved bracket; forfeiting clears Round,
        // returns to the main panel and hides every flag slot.
        Click("MenuManager", "SwitchStatus", "8");
        Assert.True(Menu.euro2016Panel.activeSelf);
        Assert.Equal("flag14", SpriteOf(Menu.flagPos[9]));
        Click("MenuManager", "ForfeitTournament");
        Assert.Equal(0, Pref("Round"));
        Assert.True(Menu.mainPanel.activeSelf);
        Assert.DoesNotContain(Menu.flagPos, f => f.activeSelf);
        // Four brackets forfeited in one menu: the draw must not run out of free teams.
        var brackets = System.Threading.Tasks.Task.Run(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                Click("MenuManager", "SwitchStatus", "8");
                Click("MenuManager", "SelectTeam", "0");
                Click("MenuManager", "ForfeitTournament");
            }
        });
        // Wait returns false if the four rounds have not finished within five seconds, so a draw
        // that never ends fails the test instead of blocking it.
        Assert.True(brackets.Wait(5000));
    }

    [Fact]
    public void M4_CarSelectOpensOneMoreCarPerThreeWins()
    {
        PlayerPrefs.SetInt("SimpleWin", 6);
        PlayerPrefs.SetInt("SelectedCar", 2);
        Load("Menu");
        Click("MenuManager", "ToSelectCar");
        // Six wins open the first four of nine cars. The saved car shows its Select marker and the
        // first closed car its Lock marker, and opening car select sets NewCar to 1.
        Assert.Equal(new[] { true, true, true, true, false, false, false, false, false }, Menu.carButtons.Select(b => b.interactable));
        Assert.True(Menu.carButtons[2].transform.FindChild("Select").gameObject.activeSelf);
        Assert.True(Menu.carButtons[4].transform.FindChild("Lock").gameObject.activeSelf);
        Assert.Equal("GET 3 WINS TO UNLOCK ONE MORE CAR", Menu.carSelectUnlockText.text);
        Assert.Equal(1, Pref("NewCar"));
        // Choosing a car saves it as SelectedCar and returns to the main panel.
        Click("MenuManager", "SelectCar", "3");
        Assert.Equal(3, Pref("SelectedCar"));
        Assert.True(Menu.mainPanel.activeSelf);
    }

    [Fact]
    public void AllCarsOpenAfterTwentyTwoWins()
    {
        PlayerPrefs.SetInt("SimpleWin", 22);
        Load("Menu");
        Click("MenuManager", "ToSelectCar");
        Assert.All(Menu.carButtons, b => Assert.True(b.interactable));
        Assert.Equal("ALL CARS ARE UNLOCKED", Menu.carSelectUnlockText.text);
    }

    [Fact]
    public void M5_MenuSettingsShowAndStoreTheChoices()
    {
        PlayerPrefs.SetInt("Quality", 2);
        PlayerPrefs.SetInt("Control", 2);
        PlayerPrefs.SetInt("Music", 0);
        Load("Menu");
        Click("MenuManager", "ToSettings");
        var s = Menu.settingsPanel;
        Assert.True(s.settingPanelPrefab.activeSelf);
        // Quality 2 shows MEDIUM and Control 2 shows TILT; an unset Sound shows the sound toggle
        // on, and Music 0 shows music off.
        Assert.Equal(("MEDIUM", "TILT", true, false), (s.qualityText.text, s.controlText.text, s.soundToggle.isOn, s.musicToggle.isOn));
        Click("MenuManager", "Sound", "false");
        Assert.Equal((0, 0f), (Pref("Sound"), AudioListener.volume));
        Click("MenuManager", "Music", "true");
        Assert.False(Camera.main.GetComponent<AudioSource>().mute);
        // Quality steps up to HIGH and 3, and NextControl from 2 wraps to ARROW and 1.
        Click("MenuManager", "NextQualityText");
        Assert.Equal(("HIGH", 3), (s.qualityText.text, Pref("Quality")));
        Click("MenuManager", "NextControl");
        Assert.Equal(("ARROW", 1), (s.controlText.text, Pref("Control")));
        Click("MenuManager", "SelectControl2");
        Assert.Equal((false, true, 2), (s.control1.isOn, s.control2.isOn, Pref("Control")));
        Click("MenuManager", "AutoGas", "true");
        Assert.Equal(1, Pref("AutoGas"));
        // Leaving and reopening settings shows the AutoGas toggle from the saved 1.
        Click("MenuManager", "BackToMain");
        Click("MenuManager", "ToSettings");
        Assert.True(s.autoGas.isOn);
    }

    [Fact]
    public void QualityStepsStopAtBothEnds()
    {
        PlayerPrefs.SetInt("Quality", 4);
        Load("Menu");
        Click("MenuManager", "ToSettings");
        // The menu clamps Quality to 1 through 4, labelled LOW to FANTASTIC. The game scene's
        // SettingsManager keeps the same range and key under the labels Easy to Fantastic.
        Click("MenuManager", "NextQualityText");
        Assert.Equal(("FANTASTIC", 4), (Menu.settingsPanel.qualityText.text, Pref("Quality")));
        for (int i = 0; i < 4; i++)
            Click("MenuManager", "PrevQualityText");
        Assert.Equal(("LOW", 1), (Menu.settingsPanel.qualityText.text, Pref("Quality")));
        // Quality is still 1 from the menu steps, so PrevQualityText here stays at 1.
        Load("Game");
        var s = Find<SettingsManager>("SettingsManager").settingsPanel;
        Click("SettingsManager", "PrevQualityText");
        Assert.Equal(("Easy", 1), (s.qualityText.text, Pref("Quality")));
        for (int i = 0; i < 4; i++)
            Click("SettingsManager", "NextQualityText");
        Assert.Equal(("Fantastic", 4), (s.qualityText.text, Pref("Quality")));
    }

    [Fact]
    public void M6_PlayGamesScreensOpen()
    {
        Load("Menu");
        Click("MenuManager", "ToLeaderboards");
        Click("MenuManager", "ToAchievements");
        Assert.Contains("leaderboard screen shown", output.ToString());
        Assert.Contains("achievements screen shown", output.ToString());
    }

    [Fact]
    public void M7_PracticeOpensThePracticeScene()
    {
        Load("Menu");
        Click("MenuManager", "ToPractice");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Practice);
    }

    [Fact]
    public void M8_RateUsAndMoreGamesOpenTheStore()
    {
        PlayerPrefs.SetInt("SimpleWin", 1);
        Load("Menu");
        // Rate us logs the store page, sets Rated to 1 and swaps the rate panel for the main
        // panel; More games logs a store search.
        Click("MenuManager", "RateUs");
        Assert.Contains("market://details?id=com.example.carfootball", output.ToString());
        Assert.Equal(1, Pref("Rated"));
        Assert.False(Menu.ratePanel.activeSelf);
        Assert.True(Menu.mainPanel.activeSelf);
        Click("MenuManager", "MoreGames");
        Assert.Contains("market://search?q=pub:ExamplePublisher", output.ToString());
    }

    [Fact]
    public void M9_EscapeQuitsFromTheMainPanelOnly()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is removed in finally to keep it out of
        // later tests.
        Application.quitting += onQuit;
        try
        {
            Load("Menu");
            Click("MenuManager", "SwitchStatus", "7");
            // From the friendly setup Escape does nothing; the frame after each press gives the
            // menu an update in which to react.
            FrameLoop.Press(KeyCode.Escape);
            FrameLoop.Frame();
            Assert.False(quit);
            Click("MenuManager", "BackToMain");
            FrameLoop.Press(KeyCode.Escape);
            FrameLoop.Frame();
            Assert.True(quit);
        }
        finally
        {
            Application.quitting -= onQuit;
        }
    }
}
