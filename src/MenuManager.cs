/*
 * Runs the game's main menu: it switches UI panels, keeps player choices and settings in
 * PlayerPrefs, and loads the "Game" or "Practice" scene. Friendly matches take home and away
 * teams, team size, goal target and map from the panel controls and save them before loading.
 * Tournaments seat the player against seven drawn teams. The "Round" and "Win" prefs found at
 * Start decide which bracket stage is rebuilt and simulated: CheckChampionship must restore the
 * numbers array and the stored random picks before any Simulate method reads them. Win and
 * leaderboard totals are reported through the Social API once Play Games is activated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//Play Games
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Holds menu state for one scene load. Most of the tournament state lives in PlayerPrefs, so the
/// fields here are rebuilt from those keys in Awake, Start and CheckChampionship.
/// </summary>
public class MenuManager : MonoBehaviour 
{
	/// <summary>
	/// Groups the settings widgets so they can be assigned in the inspector as one block.
	/// SettingWarmUp copies the stored prefs into them each time the settings panel opens.
	/// </summary>
	[System.Serializable]
	public class SettingsPanel
	{
		public GameObject settingPanelPrefab;
		public Toggle soundToggle;
		public Toggle musicToggle;
		public Text qualityText;
        public Text controlText;
        public Toggle control1;
        public Toggle control2;
        public Toggle autoGas;
	}
	public SettingsPanel settingsPanel;
    /// <summary>
    /// Bracket seats by index. Slot 0 is the player, whose flag comes from selectedCountry. Slots
    /// 1..7 hold flags indices of drawn opponents, mirrored in prefs Team2..Team8.
    /// </summary>
    public int[] numbers = new int[8];
    /// <summary>
    /// One entry per team index 0..23, the range the random team draws use. True marks a team
    /// already seated in the current bracket.
    /// </summary>
    private bool[] takenTeams = new bool[24];
    /// <summary>
    /// Team size: 1, 2 or 3, shown as "1v1".."3v3" and saved as "Opponents".
    /// </summary>
    private int opponents = 1;
    /// <summary>
    /// Goals needed to win, 1..5, saved as "ScoreMode".
    /// </summary>
    private int mode = 3;
	/// <summary>
	/// Index into maps. Awake overwrites this initial 1 with the "Map" pref, which defaults to 0.
	/// </summary>
	private int currentMap = 1;

    public Text tournamentWinsText;
    public Text winsText;

	public GameObject loadingPanel;
    public GameObject loadingPanel1;
    public GameObject mainPanel;
    public GameObject euro2016Panel;
    public GameObject friendlyPanel;
    public GameObject friendlyPanelMiddle;
    public GameObject selectTeamPanel;
    public GameObject selectHomeTeamPanel;
	public GameObject selectAwayTeamPanel;
    public GameObject mapSelectPanel;
	public GameObject carSelectPanel;
    public GameObject ratePanel;

	public GameObject playButtonAtMapSelect;
	public GameObject homeFriendlyFlag;
	public GameObject awayFriendlyFlag;
	public GameObject firstLinks;
	public GameObject firstLinksRight;
	public GameObject secondLinks;
	public GameObject secondLinksRight;
	public GameObject championsImage;
	public GameObject forfeitButton;
	public GameObject tournamentGoButton;
    /// <summary>
    /// Each map object must have a direct child named "Panel". It is shown as an overlay while the
    /// map is locked.
    /// </summary>
    public GameObject[] maps;
    public GameObject[] countryPrefabs;
	/// <summary>
	/// Bracket flag slots: 0..7 are the first-round seats (pairs 0-1, 2-3, 4-5, 6-7), 8..11 the
	/// second round, 12..13 the final and 14 the champion.
	/// </summary>
	public GameObject[] flagPos;
	/// <summary>
	/// Team sprites indexed by team number. The draws in this class use indices 0..23.
	/// </summary>
	public Sprite[] flags;
	private Sprite selectedCountry;
	private Sprite currentOpponent;
	/// <summary>
	/// Each button needs children named "Lock", "Simple" and "Select"; ToSelectCar toggles them.
	/// </summary>
	public Button[] carButtons;
    public Text opponentsText;
    public Text modeText;
	public Text carSelectUnlockText;
	public GameObject newCarInstr;
    /// <summary>
    /// Static, but Start reloads it from "SimpleWin" on every menu load.
    /// </summary>
    private static int simpleWins;
    private int practiceScore;
	/// <summary>
	/// Static like simpleWins. SimulateWinTournament increments it and writes it back to
	/// "TournamentWins".
	/// </summary>
	private static int tournamentWins = 0;
	/// <summary>
	/// Highest map index the player may start. Set from tournamentWins in Start, and capped at 3 by
	/// RandomMap.
	/// </summary>
	private int unlockedMaps;
    /// <summary>
    /// Highest car button index that is usable. UnlockedCarChecker sets it to 1 + simpleWins / 3.
    /// </summary>
    private int unlockedcars = 1;
    private int currentCar = 1;

    public GameObject homeFlag;
    public GameObject awayFlag;

    /// <summary>
    /// flags index of the player's tournament team, saved as "SelectedTeam".
    /// </summary>
    private int selectedTeam ;
    /// <summary>
    /// flags index of the player's next tournament opponent, saved as "Opponent" for the game
    /// scene.
    /// </summary>
    private int opponent;

    /// <summary>
    /// flags indices picked for a friendly, read by StartFriendlyMatch and Loading.
    /// </summary>
    private int selectedFriendlyHome;
    private int selectedFriendlyAway;

    /// <summary>
    /// True once a "Rated" pref exists; it stops the rate prompt in Start.
    /// </summary>
    private bool rated;

    /// <summary>
    /// Bracket picks. random2 is 2 or 3 (winner of seats 2-3), random3 is 4 or 5, random4 is 6 or
    /// 7, random5 (0/1) chooses which of random3 or random4 reaches the final, and random6 does the
    /// same for numbers[1] against random2 on the loss path.
    /// </summary>
    private int random1;
    private int random2;
    private int random3;
    private int random4;
    private int random5;
    private int random6;

    /// <summary>
    /// Applies saved audio settings and fills the win counters before Start runs, so the first
    /// frame already reflects them.
    /// </summary>
    private void Awake()
    {
        // Only a "Sound" value of 1 (the default) gives full volume. Any other value silences all
        // audio through the global listener.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        // Music is the AudioSource on the main camera. Only an explicit 0 mutes it, so a missing
        // key leaves music on.
        if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            Camera.main.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().mute = false;
        }
		winsText.text = "Wins : " + PlayerPrefs.GetInt("SimpleWin", 0).ToString();
		tournamentWinsText.text = "Tournament Wins : " + PlayerPrefs.GetInt("TournamentWins", 0).ToString();
		currentMap = PlayerPrefs.GetInt("Map", 0);
        // HasKey means any stored value, even 0, counts as rated.
        rated = PlayerPrefs.HasKey("Rated");

    }

	/// <summary>
	/// The order here matters. Wins must be loaded before UnlockedCarChecker and the Social
	/// reports. The player team must be marked taken before any bracket draw. "Win" is cleared last
	/// so the next menu load does not replay the same result.
	/// </summary>
	private void Start () 
	{
		// Puts time back to normal speed, whatever scale was set when this scene was entered.
		Time.timeScale = 1f;

		Ads.GetInstance ().ChangeBannerPosition (1);

		// Makes Play Games the active Social platform, so the Social calls below and in the
		// leaderboard and achievement methods go to it.
		PlayGamesPlatform.Activate ();
		if (!Social.localUser.authenticated) {
			// This call needs to be made before we can proceed to other calls in the Social API
			Social.localUser.Authenticate ((bool success) => {
			});
		}

		selectedTeam = PlayerPrefs.GetInt ("SelectedTeam", 0);
		tournamentWins = PlayerPrefs.GetInt ("TournamentWins", 0);
		simpleWins = PlayerPrefs.GetInt ("SimpleWin", 0);
		practiceScore = PlayerPrefs.GetInt ("BestPracticeScore",0);

        // Must follow the simpleWins load; otherwise unlockedcars would be computed from the
        // previous static value.
        UnlockedCarChecker();

        // Shows the new-car hint at every multiple of three wins from 3 through 24, unless
        // "NewCar" is already 1. For example, 6 wins with NewCar 0 shows it, while 27 wins hides
        // it.
        if (simpleWins % 3 == 0 && (simpleWins != 0 && simpleWins < 25) && PlayerPrefs.GetInt("NewCar", 0) == 0)
        {
            newCarInstr.SetActive(true);
        }
        else
        {
            newCarInstr.SetActive(false);
        }

        // One win past a threshold (4, 7, 10...) clears "NewCar", so the hint can show again at
        // the next multiple of three.
        if (simpleWins % 3 == 1)
        {
            PlayerPrefs.SetInt("NewCar", 0);
        }

		// Both reports run only if the user is already authenticated at this moment. The
		// Authenticate call above does not block, so a first sign-in may finish after them.
		CheckAchievement ();
		CheckLeaderBoard ();

		// One map opens per tournament win. With no wins only map 0 passes the currentMap <=
		// unlockedMaps check.
		unlockedMaps = tournamentWins;

		// Marking the player's team taken keeps CalculateLadder from drawing it as an opponent.
		selectedCountry = flags [selectedTeam];
		takenTeams [selectedTeam] = true;

        // Without a default, a missing key gives 0.
        opponent = PlayerPrefs.GetInt("Opponent");
        currentOpponent = flags[opponent];
		 
		// Win 0 means no match result is pending, so the main screen shows whatever Round says.
		// Otherwise Win 1 is a won match and Win 2 a lost one. Round gives the bracket stage the
		// result belongs to, and each stage first restores the bracket through CheckChampionship
		// and then simulates.
		if (PlayerPrefs.GetInt ("Win",0) == 0) {
			SwitchStatus (6);
		} else
		if (PlayerPrefs.GetInt ("Round", 0) == 0) {
			mainPanel.SetActive (true);
			firstLinks.SetActive (false);
			firstLinksRight.SetActive (false);
			secondLinks.SetActive (false);
			secondLinksRight.SetActive (false);
		} else
		if (PlayerPrefs.GetInt ("Round", 0) == 1) {
			// At Round 1, CheckChampionship reloads Team2..Team8 into numbers.
			// SimulateFirstRoundAfterWin then draws the other first-round winners and moves Round
			// to 2.
			if (PlayerPrefs.GetInt ("Win", 0) == 1){
				CheckChampionship ();
				SimulateFirstRoundAfterWin ();
			} else if (PlayerPrefs.GetInt ("Win", 0) == 2){
				CheckChampionship ();
				SimulateAllAfterLose ();
			}
			mainPanel.SetActive (false);
			euro2016Panel.SetActive (true);
		} else
		if (PlayerPrefs.GetInt ("Round", 0) == 2) {
			// At Round 2, CheckChampionship already replays the first round, which reloads
			// random2..random4 from prefs. That leaves random3 and random4 set for the finalist
			// pick that follows.
			if (PlayerPrefs.GetInt ("Win", 0) == 1){
				CheckChampionship ();
				SimulateSecondRoundAfterWin ();
			} else if (PlayerPrefs.GetInt ("Win", 0) == 2){
				CheckChampionship ();
				SimulateAllAfterLose ();
			}
			mainPanel.SetActive (false);
			euro2016Panel.SetActive (true);
		} else
		if (PlayerPrefs.GetInt ("Round", 0) == 3) {
			// At Round 3 both earlier rounds are replayed from stored picks. SimulateWinTournament
			// then counts the title and sets Round back to 0.
			if (PlayerPrefs.GetInt ("Win", 0) == 1){
				CheckChampionship ();
				SimulateWinTournament ();
			} else if (PlayerPrefs.GetInt ("Win", 0) == 2){
				CheckChampionship ();
				SimulateAllAfterLose ();
			}
			mainPanel.SetActive (false);
			euro2016Panel.SetActive (true);
		}
		// Clearing "Mode" means Loading treats the next match as a tournament match unless
		// StartFriendlyMatch sets it to 1 again.
		PlayerPrefs.SetInt ("Win", 0);
		PlayerPrefs.SetInt ("Mode", 0);

        // At 1, 4, 7... wins with no rating recorded, case 11 hides every panel, including a
        // bracket just shown above, so only the rate panel is visible.
        if (simpleWins % 3 == 1 && rated == false)
        {
            SwitchStatus(11);
            ratePanel.SetActive(true);
        }

    }

    /// <summary>
    /// Escape, which is also the Android back button in Unity, quits only from the main panel, so
    /// sub-panels ignore it.
    /// </summary>
    private void Update()
    {
        if (mainPanel.activeSelf == true && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

	/// <summary>
	/// Each case puts the menu into one screen by setting the shared panels' active states.
	/// friendlyPanelMiddle, ratePanel and carSelectPanel are touched only by some cases. A number
	/// with no case changes nothing.
	/// </summary>
	public void SwitchStatus(int num)
	{
		switch (num) {
            case 0:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(true);
            friendlyPanelMiddle.SetActive(true);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            // Randomize calls SelectHomeTeam and SelectAwayTeam, and each calls SwitchStatus(7),
            // so the layout this case leaves behind is case 7's.
            Randomize();
            break;
        }
            case 1:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(true);
            friendlyPanelMiddle.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(true);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 2:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(true);
            friendlyPanelMiddle.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(true);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 3:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(true);
            // ToMapSelect shows the stored map with its lock overlay hidden. StartFriendlyMatch
            // saves the friendly choices and sets Mode to 1 here, before Loading reads Mode.
            ToMapSelect();
            StartFriendlyMatch();
            break;
        }
            case 4:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 5:
        {
            settingsPanel.settingPanelPrefab.SetActive(true);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 6:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(true);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            // Re-evaluates the new-car hint each time the main screen is reached this way, with
            // the same rule as Start.
            if (simpleWins % 3 == 0 && (simpleWins != 0 && simpleWins < 25) && PlayerPrefs.GetInt("NewCar", 0) == 0)
            {
                newCarInstr.SetActive(true);
            }
            else
            {
                newCarInstr.SetActive(false);
            }

            if (simpleWins % 3 == 1)
            {
                PlayerPrefs.SetInt("NewCar", 0);
            }
            break;
        }
            case 7:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(true);
            friendlyPanelMiddle.SetActive(true);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 8:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            // All panels are hidden first. ToSelectTeam then opens either the team picker or the
            // bracket, depending on Round.
            ToSelectTeam();
            break;
        }
            case 9:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(true);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 10:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(true);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 11:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
            case 12:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(true);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(false);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            // This case is the one that closes the rate panel.
            ratePanel.SetActive(false);
            break;
        }
            case 13:
        {
            settingsPanel.settingPanelPrefab.SetActive(false);
            loadingPanel.SetActive(false);
            mainPanel.SetActive(false);
            euro2016Panel.SetActive(false);
            friendlyPanel.SetActive(true);
            selectTeamPanel.SetActive(false);
            selectHomeTeamPanel.SetActive(false);
            selectAwayTeamPanel.SetActive(false);
            mapSelectPanel.SetActive(false);
            break;
        }
    }
	}

	/// <summary>
	/// With Play Games activated in Start, these open its leaderboard and achievement screens.
	/// </summary>
	public void ToLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}

	public void ToAchievements()
	{
		Social.ShowAchievementsUI();
	}
	/// <summary>
	/// Returns to the main screen from any sub-panel. Bracket flags are hidden only when no
	/// tournament is in progress, so an active bracket keeps its flags for the next visit.
	/// </summary>
	public void BackToMain()
	{
		if (PlayerPrefs.GetInt ("Round", 0) == 0) {
			foreach (GameObject flag in flagPos) {
				flag.SetActive (false);
			}
		}
        // Cars unlock by simple wins, as in Start; this block marks the hint as seen as soon as it
        // is shown.
        if (simpleWins % 3 == 0 && (simpleWins != 0 && simpleWins < 25) && PlayerPrefs.GetInt("NewCar", 0) == 0)
        {
            newCarInstr.SetActive(true);
            PlayerPrefs.SetInt("NewCar", 1);
        }
        else
        {
            newCarInstr.SetActive(false);
        }
        if (simpleWins % 3 == 1)
        {
            PlayerPrefs.SetInt("NewCar", 0);
        }
		// Hides each panel that can be opened from the main screen, then shows the main panel.
		settingsPanel.settingPanelPrefab.SetActive(false);
        friendlyPanel.SetActive(false);
		euro2016Panel.SetActive(false);
		ratePanel.SetActive(false);
		carSelectPanel.SetActive(false);
		mainPanel.SetActive(true);

	}

    public void BackToFriendly()
    {
        mapSelectPanel.SetActive(false);
        friendlyPanel.SetActive(true);
    }

    /// <summary>
    /// Each visit starts from a fresh random matchup rather than the previous choice.
    /// </summary>
    public void ToFriendlyMatch()
	{
        mainPanel.SetActive(false);
        friendlyPanel.SetActive(true);
        Randomize();
    }

    public void ToSelectHomeTeam()
    {
        selectHomeTeamPanel.SetActive(true);
    }

    public void ToSelectAwayTeam()
    {
        selectAwayTeamPanel.SetActive(true);
    }

    /// <summary>
    /// num indexes flags and is kept for StartFriendlyMatch and Loading. SwitchStatus(7) returns to
    /// the friendly screen.
    /// </summary>
    public void SelectHomeTeam(int num)
    {
        homeFriendlyFlag.GetComponent<Image>().sprite = flags[num];
        selectHomeTeamPanel.SetActive(false);
        selectedFriendlyHome = num;
		SwitchStatus (7);
    }

    public void SelectAwayTeam(int num)
    {
        awayFriendlyFlag.GetComponent<Image>().sprite = flags[num];
        selectAwayTeamPanel.SetActive(false);
        selectedFriendlyAway = num;
		SwitchStatus (7);
    }

    /// <summary>
    /// Writes the friendly setup for the game scene. Mode 1 also makes Loading use the friendly
    /// flags instead of the tournament pair.
    /// </summary>
    public void StartFriendlyMatch()
    {
        PlayerPrefs.SetInt("FriendlyHome", selectedFriendlyHome);
        PlayerPrefs.SetInt("FriendlyAway", selectedFriendlyAway);
        PlayerPrefs.SetInt("Mode", 1);
        PlayerPrefs.SetInt("Opponents", opponents);
        PlayerPrefs.SetInt("ScoreMode", mode);
    }

    /// <summary>
    /// Hides every map, then shows the stored one. Transform.FindChild looks up a direct child by
    /// name.
    /// </summary>
    public void ToMapSelect()
    {
        foreach (GameObject map in maps)
        {
            map.SetActive(false);
        }
		// currentMap comes from the "Map" pref and must be a valid index into maps.
		maps[currentMap].SetActive(true);
		maps [currentMap].transform.FindChild ("Panel").gameObject.SetActive (false);

    }
	/// <summary>
	/// Audio is muted for the transition; Awake restores it from the "Sound" pref when the menu
	/// loads again.
	/// </summary>
	public void ToPractice()
	{
        AudioListener.volume = 0;
		Ads.GetInstance ().ShowInterstitialFirst();
        loadingPanel1.SetActive(true);
        SceneManager.LoadScene("Practice");
	}

	#region SelectOpponents
    /// <summary>
    /// Cycles 1 → 2 → 3 → 1 and updates the label. Any other value is left unchanged.
    /// </summary>
    public void NextOpponents()
    {
        if (opponents == 1)
        {
            opponents++;
            opponentsText.text = "2v2";
        }
        else
        if (opponents == 2)
        {
            opponents++;
            opponentsText.text = "3v3";
        }
        else
        if (opponents == 3)
        {
            opponents = 1;
            opponentsText.text = "1v1";
        }
    }

    /// <summary>
    /// Cycles 3 → 2 → 1 → 3, the reverse of NextOpponents.
    /// </summary>
    public void PrevOpponents()
    {
        if (opponents == 2)
        {
            opponents--;
            opponentsText.text = "1v1";
        }
        else
        if (opponents == 3)
        {
            opponents--;
            opponentsText.text = "2v2";
        }
        else
        if (opponents == 1)
        {
            opponents = 3;
            opponentsText.text = "3v3";
        }
    }
	#endregion
	#region SelectMode
    /// <summary>
    /// Steps the goal target down and wraps 1 to 5, keeping the label text in step with mode.
    /// </summary>
    public void PrevScoreMode()
    {
        if (mode == 1)
        {
            mode = 5;
            modeText.text = "5 goals";
        }
        else
        if (mode == 2)
        {
            mode--;
            modeText.text = "1 goal";
        }
        else
        if (mode == 3)
        {
            mode--;
            modeText.text = "2 goals";
        }
        else
        if (mode == 4)
        {
            mode--;
            modeText.text = "3 goals";
        }
        else
        if (mode == 5)
        {
            mode--;
            modeText.text = "4 goals";
        }
    }

    /// <summary>
    /// Steps the goal target up and wraps 5 to 1.
    /// </summary>
    public void NextScoreMode()
    {
        if (mode == 1)
        {
            mode = 2;
            modeText.text = "2 goals";
        }
        else
        if (mode == 2)
        {
            mode++;
            modeText.text = "3 goals";
        }
        else
        if (mode == 3)
        {
            mode++;
            modeText.text = "4 goals";
        }
        else
        if (mode == 4)
        {
            mode++;
            modeText.text = "5 goals";
        }
        else
        if (mode == 5)
        {
            mode = 1;
            modeText.text = "1 goal";
        }
    }
	#endregion
	#region SelectMap

	/// <summary>
	/// Advances with wraparound and then applies the lock rule. For example, with 1 tournament win,
	/// maps 0 and 1 play; moving to map 2 shows its "Panel" overlay and disables the play button.
	/// </summary>
	public void NextMap()
	{
		maps[currentMap].SetActive(false);
		if (currentMap < maps.Length - 1) {
			currentMap++;
		} else {
			currentMap = 0;
		}
		maps [currentMap].SetActive (true);

		if (currentMap <= unlockedMaps) {
			maps [currentMap].transform.FindChild ("Panel").gameObject.SetActive (false);
			playButtonAtMapSelect.GetComponent<Button> ().interactable = true;
		} else {
			maps [currentMap].transform.FindChild ("Panel").gameObject.SetActive (true);
			playButtonAtMapSelect.GetComponent<Button> ().interactable = false;
		}
	}

	/// <summary>
	/// Mirror of NextMap: moving back from map 0 wraps to the last map.
	/// </summary>
	public void PrevMap()
	{
		maps[currentMap].SetActive(false);
		if (currentMap > 0) {
			currentMap--;
		} else {
			currentMap = maps.Length - 1;
		}
		maps [currentMap].SetActive (true);

		if (currentMap <= unlockedMaps) {
			maps [currentMap].transform.FindChild ("Panel").gameObject.SetActive (false);
			playButtonAtMapSelect.GetComponent<Button> ().interactable = true;
		} else {
			maps [currentMap].transform.FindChild ("Panel").gameObject.SetActive (true);
			playButtonAtMapSelect.GetComponent<Button> ().interactable = false;
		}
	}

	/// <summary>
	/// The cap is written to the field, so later NextMap and PrevMap calls also use it. For
	/// example, 7 tournament wins cap at 3 and draw from 0..3; 0 wins always draw map 0.
	/// </summary>
	public void RandomMap()
	{
		foreach (var map in maps) {
			map.SetActive (false);
		}
		if (unlockedMaps > 3)
			unlockedMaps = 3;
		// The upper bound is excluded, so the + 1 keeps the highest open map in the draw.
		currentMap = Random.Range (0, unlockedMaps + 1);
		maps [currentMap].SetActive (true);
		maps [currentMap].transform.FindChild ("Panel").gameObject.SetActive (false);
	}
	#endregion
#region SelectTeam
	/// <summary>
	/// Prepares the loading screen and starts the game scene. Mode 1 shows the friendly flags;
	/// otherwise the tournament pair is shown and also saved as "Opponent" and "MyCountry". The
	/// chosen map is saved as "Map".
	/// </summary>
	public void Loading()
	{
		loadingPanel.SetActive (true);
		if (PlayerPrefs.GetInt ("Mode", 0) == 1) {
			homeFlag.GetComponent<Image> ().sprite = flags[selectedFriendlyHome];
			awayFlag.GetComponent<Image> ().sprite = flags[selectedFriendlyAway];
		} else {
			homeFlag.GetComponent<Image>().sprite = selectedCountry;
			awayFlag.GetComponent<Image>().sprite = currentOpponent;
			PlayerPrefs.SetInt("Opponent", opponent);
			PlayerPrefs.SetInt("MyCountry", selectedTeam);
		}
		AudioListener.volume = 0;
		PlayerPrefs.SetInt ("Map", currentMap);
		Ads.GetInstance ().ShowInterstitialFirst();
		SceneManager.LoadScene ("Game");
	}

	/// <summary>
	/// Same as Loading, except the map is drawn from 0..3 whatever unlockedMaps is.
	/// </summary>
	public void LoadingTournament()
	{
		loadingPanel.SetActive (true);
		if (PlayerPrefs.GetInt ("Mode", 0) == 1) {
			homeFlag.GetComponent<Image> ().sprite = flags[selectedFriendlyHome];
			awayFlag.GetComponent<Image> ().sprite = flags[selectedFriendlyAway];
		} else {
			homeFlag.GetComponent<Image>().sprite = selectedCountry;
			awayFlag.GetComponent<Image>().sprite = currentOpponent;
			PlayerPrefs.SetInt("Opponent", opponent);
			PlayerPrefs.SetInt("MyCountry", selectedTeam);
		}
		int mapSelect = Random.Range (0, 4);
		AudioListener.volume = 0;
		PlayerPrefs.SetInt ("Map", mapSelect);
		Ads.GetInstance ().ShowInterstitialFirst();
		SceneManager.LoadScene ("Game");
	}

    /// <summary>
    /// Picks a random friendly setup: two teams from 0..23, team size 1..3 and goal target 1..5.
    /// The labels are set to match the drawn values.
    /// </summary>
    public void Randomize()
    {
		int country1 = Random.Range (0, 24);
		int country2 = Random.Range (0, 24);
        int opponentsRandom = Random.Range(1, 4);
        int scoreMode = Random.Range(1, 6);
		// Redraws until the away team differs from the home team, so a match never pits a team
		// against itself.
		while (country2 == country1)
			country2 = Random.Range (0, 24);
		SelectHomeTeam (country1);
		SelectAwayTeam (country2);
        opponents = opponentsRandom;
        if (opponents == 1)
        {
            opponentsText.text = "1v1";
        }
        else
        if (opponents == 2)
        {
            opponentsText.text = "2v2";
        }
        else if (opponents ==3)
        {
            opponentsText.text = "3v3";
        }

        mode = scoreMode;

        if (mode == 1)
        {
            modeText.text = "1 goal";
        }
        else
        if (mode == 2)
        {
            modeText.text = "2 goals";
        }
        else
        if (mode == 3)
        {
            modeText.text = "3 goals";
        }
        else
        if (mode == 4)
        {
            modeText.text = "4 goals";
        }
        else
        if (mode == 5)
        {
            modeText.text = "5 goals";
        }
    }

    /// <summary>
    /// At Round 0, CheckChampionship draws a new bracket; otherwise it rebuilds the saved one.
    /// </summary>
    public void StartEuro2016()
	{
		mainPanel.SetActive (false);
		euro2016Panel.SetActive (true);
		CheckChampionship ();
	}

	/// <summary>
	/// Ends the tournament early. After the reset the player's team is marked again when SelectTeam
	/// runs from the picker, which ToSelectTeam opens while Round is 0.
	/// </summary>
	public void ForfeitTournament()
	{
		PlayerPrefs.SetInt ("Round", 0);
		// The next bracket draws from every team again, or the taken flags would run out.
		takenTeams = new bool[takenTeams.Length];
		BackToMain ();
	}

	/// <summary>
	/// A new tournament asks for a team first; one in progress goes straight to the bracket.
	/// </summary>
	public void ToSelectTeam()
	{
		if (PlayerPrefs.GetInt ("Round", 0) == 0) {
			mainPanel.SetActive (false);
			selectTeamPanel.SetActive (true);
		} else {
			StartEuro2016 ();
		}
	}

	/// <summary>
	/// The team must be marked taken before StartEuro2016 reaches CalculateLadder. Team 0 can be
	/// chosen here even though the opponent draw never yields it.
	/// </summary>
	public void SelectTeam(int num)
	{
		selectedCountry = flags [num];
		selectedTeam = num;
		takenTeams [num] = true;
		PlayerPrefs.SetInt ("SelectedTeam", selectedTeam);
		selectTeamPanel.SetActive (false);
		StartEuro2016 ();
	}
#endregion
	/// <summary>
	/// Opens car selection. Buttons up to unlockedcars are usable and the rest show their lock. For
	/// example, 7 wins give unlockedcars 3, so buttons 0..3 open.
	/// </summary>
	public void ToSelectCar()
	{
        // At a multiple of three wins, visiting this panel marks the new-car hint as seen.
        if (simpleWins % 3 == 0)
        {
            PlayerPrefs.SetInt("NewCar", 1);
        }
        SwitchStatus (4);
        newCarInstr.SetActive(false);
		carSelectPanel.SetActive (true);
		// From 22 wins, unlockedcars is at least 8, and this label is shown instead of the
		// progress hint.
		if (simpleWins > 21) {
			carSelectUnlockText.text = "ALL CARS ARE UNLOCKED";
		} else {
			carSelectUnlockText.text = "GET 3 WINS TO UNLOCK ONE MORE CAR";
		}
		for (int i = 0; i < carButtons.Length; i++) {
			if (i <= unlockedcars) {
				carButtons [i].transform.FindChild ("Lock").gameObject.SetActive (false);
				carButtons [i].transform.FindChild ("Simple").gameObject.SetActive (true);
				carButtons [i].transform.FindChild ("Select").gameObject.SetActive (false);
				carButtons [i].interactable = true;
			} else {
				carButtons [i].transform.FindChild ("Lock").gameObject.SetActive (true);
				carButtons [i].transform.FindChild ("Select").gameObject.SetActive (false);
				carButtons [i].transform.FindChild ("Simple").gameObject.SetActive (false);
				carButtons [i].interactable = false;
			}
		}
		// Highlights the stored choice, which defaults to button 0. The stored index must be
		// within carButtons.
		carButtons[PlayerPrefs.GetInt ("SelectedCar",0)].transform.FindChild ("Select").gameObject.SetActive (true);
	}

	public void SelectCar(int num)
	{
		PlayerPrefs.SetInt ("SelectedCar", num);
		carSelectPanel.SetActive (false);
		SwitchStatus (6);
	}

	/// <summary>
	/// SettingWarmUp runs on each open, so the widgets show the saved prefs. Assigning Toggle.isOn
	/// raises its onValueChanged event, so any handler wired to it runs with the saved value.
	/// </summary>
	public void ToSettings()
	{
		settingsPanel.settingPanelPrefab.SetActive(true);
        mainPanel.SetActive(false);
		SettingWarmUp ();
	}

//TournamentMethods
#region TournamentMethods
#region CalculateLadder
    private void CalculateLadder()
	{
		// Draws a new bracket. Opponents fill numbers[1..7] and are saved as Team2..Team8, Round
		// moves from 0 to 1, flag slots 0..7 are filled, and the player's first opponent is set.
		// The champions image is hidden and the go button shown.
		championsImage.SetActive (false);
		tournamentGoButton.SetActive (true);

		for (int i = 1; i < numbers.Length; i++)
		{
			// Random.Range with ints excludes the upper bound, so draws are 1..23 and team 0 is
			// never picked as an opponent. takenTeams holds every seated team, including the player,
			// so the seven opponents are distinct and differ from the player.
			int num = Random.Range(1, 24);
			while (takenTeams[num] == true)
			{
				num = Random.Range(1, 24);
			}
			numbers[i] = num;
			takenTeams[num] = true;
		}
		// numbers itself is not saved, so these keys are what CheckChampionship reads back on
		// later menu loads.
		PlayerPrefs.SetInt("Team2", numbers[1]);
		PlayerPrefs.SetInt("Team3", numbers[2]);
		PlayerPrefs.SetInt("Team4", numbers[3]);
		PlayerPrefs.SetInt("Team5", numbers[4]);
		PlayerPrefs.SetInt("Team6", numbers[5]);
		PlayerPrefs.SetInt("Team7", numbers[6]);
		PlayerPrefs.SetInt("Team8", numbers[7]);

		// Only a fresh tournament is moved to Round 1; a bracket already under way keeps its
		// stage.
		if (PlayerPrefs.GetInt ("Round", 0) == 0) {
			
			PlayerPrefs.SetInt ("Round", 1);
		}
		for (int i = 1; i < numbers.Length; i++)
		{
			flagPos[i].SetActive(true);
			flagPos[i].GetComponent<Image>().sprite = flags[numbers[i]];
		}
		flagPos[0].SetActive(true);
		flagPos[0].GetComponent<Image>().sprite = selectedCountry;
        // Seats pair as neighbours (0-1, 2-3...), so the player in slot 0 first meets numbers[1].
        currentOpponent = flags[numbers[1]];

        opponent = numbers[1];
        PlayerPrefs.SetInt("Opponent", opponent);
    }

#endregion
#region SimulateFirstRoundAfterWin

    /// <summary>
    /// Shows the second round after the player wins the first. random2, random3 and random4 pick
    /// the winner of each other first-round pair.
    /// </summary>
    private void SimulateFirstRoundAfterWin()
	{
		firstLinks.SetActive (true);
		firstLinksRight.SetActive (true);
		secondLinks.SetActive (false);
		secondLinksRight.SetActive (false);
		championsImage.SetActive (false);
		// Picks are drawn only once, at Round 1, and saved, and Round becomes 2. Later loads
		// reload the same picks so the bracket does not change. For example, random2 = 3 makes
		// numbers[3] the next opponent.
		if (PlayerPrefs.GetInt ("Round") == 1) {
			random2 = Random.Range (2, 4);
			random3 = Random.Range (4, 6);
			random4 = Random.Range (6, 8);
			PlayerPrefs.SetInt ("Random2", random2);
			PlayerPrefs.SetInt ("Random3", random3);
			PlayerPrefs.SetInt ("Random4", random4);
			PlayerPrefs.SetInt ("Round", 2);
		} else {
			random2 = PlayerPrefs.GetInt ("Random2");
			random3 = PlayerPrefs.GetInt ("Random3");
			random4 = PlayerPrefs.GetInt ("Random4");
		}
		// Slot 8 is the player, and slot 9 the winner of seats 2-3, who becomes the next opponent.
		// Slots 10 and 11 are the other two winners.
		flagPos [8].SetActive (true);
		flagPos [8].GetComponent<Image> ().sprite = selectedCountry;
		flagPos [9].SetActive (true);
		flagPos [9].GetComponent<Image> ().sprite = flags [numbers [random2]];
        currentOpponent = flags[numbers[random2]];
		opponent = numbers [random2];
        PlayerPrefs.SetInt("Opponent", opponent);
		flagPos [10].SetActive (true);
		flagPos [10].GetComponent<Image> ().sprite = flags [numbers [random3]];
		flagPos [11].SetActive (true);
		flagPos [11].GetComponent<Image> ().sprite = flags [numbers [random4]];
    }
#endregion
#region SimulateSecondRoundAfterWin

    /// <summary>
    /// Shows the final after the player wins the second round. random5 decides which other
    /// semifinalist, random3 or random4, meets the player.
    /// </summary>
    private void SimulateSecondRoundAfterWin()
	{
		firstLinks.SetActive (true);
		firstLinksRight.SetActive (true);
		secondLinks.SetActive (true);
		secondLinksRight.SetActive (true);
		championsImage.SetActive (false);
		// The finalist is drawn and saved only at Round 2; later loads reuse the saved "Random5".
		if (PlayerPrefs.GetInt ("Round") == 2) {
			random5 = Random.Range (0, 2);
			PlayerPrefs.SetInt ("Random5", random5);
		} else {
			random5 = PlayerPrefs.GetInt ("Random5");
		}
		flagPos [12].SetActive (true);
		flagPos [12].GetComponent<Image> ().sprite = selectedCountry;
		// 0 sends the winner of seats 4-5 to the final; 1 sends the winner of seats 6-7.
		if (random5 == 0) {
			flagPos [13].SetActive (true);
			// This branch depends on random3 and random4 already being set by
			// SimulateFirstRoundAfterWin in the same menu load.
			flagPos [13].GetComponent<Image> ().sprite = flags [numbers [random3]];
            currentOpponent = flags[numbers[random3]];
            opponent = numbers[random3];
            PlayerPrefs.SetInt("Opponent", opponent);
        } else {
			flagPos [13].SetActive (true);
			flagPos [13].GetComponent<Image> ().sprite = flags [numbers [random4]];
            currentOpponent = flags[numbers[random4]];
            opponent = numbers[random4];
            PlayerPrefs.SetInt("Opponent", opponent);
        }
		PlayerPrefs.SetInt ("Round", 3);
    }
#endregion
#region SimulateWinTournament
    /// <summary>
    /// Records a tournament title. It hides forfeit and go, increments and saves the win count,
    /// puts the player in the champion slot, resets Round to 0 and reports the new totals.
    /// unlockedMaps keeps its Start value until the menu loads again.
    /// </summary>
    private void SimulateWinTournament()
	{
		forfeitButton.SetActive(false);
		tournamentWins++;
        Debug.LogWarning("LEADERBOARD HERE  / tournamentWins / ");
        PlayerPrefs.SetInt("TournamentWins", tournamentWins);
		tournamentWinsText.text = "Tournament Wins : " + PlayerPrefs.GetInt("TournamentWins", 0).ToString();
        UnlockedCarChecker();
        tournamentGoButton.SetActive(false);
		firstLinks.SetActive (true);
		firstLinksRight.SetActive (true);
		secondLinks.SetActive (true);
		secondLinksRight.SetActive (true);
		championsImage.SetActive (true);
		flagPos [14].SetActive (true);
		flagPos [14].GetComponent<Image> ().sprite = selectedCountry;
		PlayerPrefs.SetInt ("Round", 0);
		CheckAchievement ();
		CheckLeaderBoard ();
    }
#endregion
#region SimulateAllAfterLose
    /// <summary>
    /// Completes the bracket after a loss by deciding every match the player did not play at
    /// random, down to a champion in slot 14. The branch depends on the round in which the player
    /// lost, and Round returns to 0 at the end.
    /// </summary>
    private void SimulateAllAfterLose()
	{
		forfeitButton.SetActive(false);
		firstLinks.SetActive (true);
		firstLinksRight.SetActive (true);
		secondLinks.SetActive (true);
		secondLinksRight.SetActive (true);
		championsImage.SetActive (true);
		// Lost the first match, so numbers[1] takes slot 8. Every later pick is drawn fresh here
		// and not saved.
		if (PlayerPrefs.GetInt ("Round",0) == 1) {
			flagPos [8].SetActive (true);
			flagPos [8].GetComponent<Image> ().sprite = flags [numbers [1]];
			random2 = Random.Range (2, 4);
			flagPos [9].SetActive (true);
			flagPos [9].GetComponent<Image> ().sprite = flags [numbers [random2]];
			random3 = Random.Range (4, 6);
			flagPos [10].SetActive (true);
			flagPos [10].GetComponent<Image> ().sprite = flags [numbers [random3]];
			random4 = Random.Range (6, 8);
			flagPos [11].SetActive (true);
			flagPos [11].GetComponent<Image> ().sprite = flags [numbers [random4]];
			// random6 picks the upper semifinal winner, between numbers[1] and the random2 team.
			random6 = Random.Range (0, 2);
			if (random6 == 0) {
				flagPos [12].SetActive (true);
				flagPos [12].GetComponent<Image> ().sprite = flags [numbers [1]];
			} else {
				flagPos [12].SetActive (true);
				flagPos [12].GetComponent<Image> ().sprite = flags [numbers [random2]];
			}
			random5 = Random.Range (0, 2);
			if (random5 == 0) {
				flagPos [13].SetActive (true);
				flagPos [13].GetComponent<Image> ().sprite = flags [numbers [random3]];
			} else {
				flagPos [13].SetActive (true);
				flagPos [13].GetComponent<Image> ().sprite = flags [numbers [random4]];
			}
			// random7 crowns either the upper finalist (0) or the lower one (1).
			int random7 = Random.Range (0, 2);
			if (random7 == 0) {
				if (random6 == 0) {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [1]];
				} else {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random2]];
				}
			} else {
				if (random5 == 0) {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random3]];
				} else {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random4]];
				}
			}
		} else 
		if (PlayerPrefs.GetInt ("Round", 0) == 2) {
			// Lost in the second round to the random2 team, which therefore takes final slot 12.
			// random3 and random4 were loaded by the first-round replay in CheckChampionship.
			random2 = PlayerPrefs.GetInt ("Random2");
			Debug.Log (random3);
			flagPos [12].SetActive (true);
			flagPos [12].GetComponent<Image> ().sprite = flags [numbers [random2]];
			random5 = Random.Range (0, 2);
			if (random5 == 0) {
				flagPos [13].SetActive (true);
				flagPos [13].GetComponent<Image> ().sprite = flags [numbers [random3]];
			} else {
				flagPos [13].SetActive (true);
				flagPos [13].GetComponent<Image> ().sprite = flags [numbers [random4]];
			}
			int random7 = Random.Range (0, 2);
			if (random7 == 0) {
				if (random6 == 0) {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random2]];
				} else {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random2]];
				}
			} else {
				if (random5 == 0) {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random3]];
				} else {
					flagPos [14].SetActive (true);
					flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random4]];
				}
			}
		} else 
		if (PlayerPrefs.GetInt ("Round", 0) == 3) {
			// Lost the final, so the champion is the final opponent, chosen by the saved random5.
			random5 = PlayerPrefs.GetInt ("Random5");
			if (random5 == 0) {
				flagPos [14].SetActive (true);
				flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random3]];
			} else {
				flagPos [14].SetActive (true);
				flagPos [14].GetComponent<Image> ().sprite = flags [numbers [random4]];
			}
		}
		// Round 0 makes the next tournament start with a new draw.
		PlayerPrefs.SetInt ("Round", 0);
	}
#endregion
#region CheckChampionship
	/// <summary>
	/// Rebuilds the bracket for the saved stage. Round 0 draws a new one. Rounds 1..3 reload
	/// Team2..Team8 into numbers and fill slots 0..7, and rounds 2 and 3 also replay the later
	/// rounds from saved picks.
	/// </summary>
	private void CheckChampionship()
	{
		if (PlayerPrefs.GetInt ("Round",0) == 0) {
			CalculateLadder ();
		} else
		if (PlayerPrefs.GetInt ("Round",0) == 1) {
			flagPos [0].SetActive (true);
			flagPos [0].GetComponent<Image> ().sprite = selectedCountry;
			flagPos [1].SetActive (true);
			flagPos [1].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team2")];
			numbers [1] = PlayerPrefs.GetInt ("Team2");
			flagPos [2].SetActive (true);
			flagPos [2].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team3")];
			numbers [2] = PlayerPrefs.GetInt ("Team3");
			flagPos [3].SetActive (true);
			flagPos [3].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team4")];
			numbers [3] = PlayerPrefs.GetInt ("Team4");
			flagPos [4].SetActive (true);
			flagPos [4].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team5")];
			numbers [4] = PlayerPrefs.GetInt ("Team5");
			flagPos [5].SetActive (true);
			flagPos [5].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team6")];
			numbers [5] = PlayerPrefs.GetInt ("Team6");
			flagPos [6].SetActive (true);
			flagPos [6].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team7")];
			numbers [6] = PlayerPrefs.GetInt ("Team7");
			flagPos [7].SetActive (true);
			flagPos [7].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team8")];
			numbers [7] = PlayerPrefs.GetInt ("Team8");
            // Restores the opponent saved by the last Loading or simulation step.
            opponent = PlayerPrefs.GetInt("Opponent");
        } else
		if (PlayerPrefs.GetInt ("Round",0) == 2) {
			flagPos [0].SetActive (true);
			flagPos [0].GetComponent<Image> ().sprite = selectedCountry;
			flagPos [1].SetActive (true);
			flagPos [1].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team2")];
			numbers [1] = PlayerPrefs.GetInt ("Team2");
			flagPos [2].SetActive (true);
			flagPos[2].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team3")];
			numbers[2] = PlayerPrefs.GetInt("Team3");
			flagPos[3].SetActive(true);
			flagPos[3].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team4")];
			numbers[3] = PlayerPrefs.GetInt("Team4");
			flagPos[4].SetActive(true);
			flagPos[4].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team5")];
			numbers[4] = PlayerPrefs.GetInt("Team5");
			flagPos[5].SetActive(true);
			flagPos[5].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team6")];
			numbers[5] = PlayerPrefs.GetInt("Team6");
			flagPos[6].SetActive(true);
			flagPos[6].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team7")];
			numbers[6] = PlayerPrefs.GetInt("Team7");
			flagPos[7].SetActive(true);
			flagPos[7].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team8")];
			numbers[7] = PlayerPrefs.GetInt("Team8");

            opponent = PlayerPrefs.GetInt("Opponent");
            // Because Round is 2, SimulateFirstRoundAfterWin takes its reload branch, so this only
            // redraws slots 8..11 and restores random2..random4.
            SimulateFirstRoundAfterWin ();
		} else
		if (PlayerPrefs.GetInt ("Round",0) == 3) {
			flagPos [0].SetActive (true);
			flagPos [0].GetComponent<Image> ().sprite = selectedCountry;
			flagPos [1].SetActive (true);
			flagPos [1].GetComponent<Image> ().sprite = flags [PlayerPrefs.GetInt ("Team2")];
			numbers [1] = PlayerPrefs.GetInt ("Team2");
			flagPos [2].SetActive (true);
			flagPos[2].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team3")];
			numbers[2] = PlayerPrefs.GetInt("Team3");
			flagPos[3].SetActive(true);
			flagPos[3].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team4")];
			numbers[3] = PlayerPrefs.GetInt("Team4");
			flagPos[4].SetActive(true);
			flagPos[4].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team5")];
			numbers[4] = PlayerPrefs.GetInt("Team5");
			flagPos[5].SetActive(true);
			flagPos[5].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team6")];
			numbers[5] = PlayerPrefs.GetInt("Team6");
			flagPos[6].SetActive(true);
			flagPos[6].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team7")];
			numbers[6] = PlayerPrefs.GetInt("Team7");
			flagPos[7].SetActive(true);
			flagPos[7].GetComponent<Image>().sprite = flags[PlayerPrefs.GetInt("Team8")];
			numbers[7] = PlayerPrefs.GetInt("Team8");

            opponent = PlayerPrefs.GetInt("Opponent");
            SimulateFirstRoundAfterWin ();
			// Because Round is 3, the second-round replay reloads "Random5" and writes Round 3
			// back, leaving the stage unchanged.
			SimulateSecondRoundAfterWin ();
		}
	}
#endregion
#endregion
//END OF TournamentMethods
//SELECT CAR
	private void UnlockedCarChecker()
	{
        // The starting pair of cars plus one per three wins. For example, 0 wins give 1 (buttons 0
        // and 1 open), 5 give 2 and 9 give 4.
        unlockedcars = 1 + simpleWins / 3;
    }

//SETTING PANEL
	private void SettingWarmUp()
	{
		// Copies the saved sound, music, quality, control and auto-gas prefs into the settings
		// widgets and reapplies sound and music.
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			settingsPanel.soundToggle.isOn = true;
			AudioListener.volume = 1;
		} else {
			settingsPanel.soundToggle.isOn = false;
			AudioListener.volume = 0;
		}
		if (PlayerPrefs.GetInt ("Music",1) == 0) {
			settingsPanel.musicToggle.isOn = false;
			Camera.main.GetComponent<AudioSource>().mute = true;
		} else {
			settingsPanel.musicToggle.isOn = true;
			Camera.main.GetComponent<AudioSource>().mute = false;
		}
		// Quality 1..4 maps to a label, defaulting to LOW. Any other value leaves the label as it
		// was. Only the label changes here; the engine level is set in NextQualityText and
		// PrevQualityText.
		if (PlayerPrefs.GetInt ("Quality",1) == 1) {
			settingsPanel.qualityText.text = "LOW";
		} else if (PlayerPrefs.GetInt ("Quality",1) == 2) {
			settingsPanel.qualityText.text = "MEDIUM";
		} else if (PlayerPrefs.GetInt ("Quality",1) == 3) {
			settingsPanel.qualityText.text = "HIGH";
		} else if (PlayerPrefs.GetInt ("Quality",1) == 4) {
			settingsPanel.qualityText.text = "FANTASTIC";
		}

		if (PlayerPrefs.GetInt ("Control",1) == 1) {
			settingsPanel.controlText.text = "ARROW";
		} else {
			settingsPanel.controlText.text = "TILT";
		}

		if (PlayerPrefs.GetInt ("AutoGas",0) == 0) {
			settingsPanel.autoGas.isOn = false;
		} else {
			settingsPanel.autoGas.isOn = true;
		}
}

	/// <summary>
	/// Saves the choice and applies it to global volume at once, with the same 1/0 values Awake
	/// reads.
	/// </summary>
	public void Sound(bool toggle)
	{
		if (toggle)
		{
			PlayerPrefs.SetInt("Sound", 1);
			AudioListener.volume = 1;
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 0);
			AudioListener.volume = 0;
		}
	}

	/// <summary>
	/// Saves the choice and mutes or unmutes the main camera's music source at once.
	/// </summary>
	public void Music(bool toggle)
	{
		if (toggle)
		{
			PlayerPrefs.SetInt("Music", 1);
			Camera.main.GetComponent<AudioSource>().mute = false;
		}
		else
		{
			PlayerPrefs.SetInt("Music", 0);
			Camera.main.GetComponent<AudioSource>().mute = true;
		}
	}

	/// <summary>
	/// Steps by the current label text, not the pref, so the label must already be set by
	/// SettingWarmUp. The pref is one above the engine level, for example "Quality" 2 with level 1.
	/// FANTASTIC does not wrap.
	/// </summary>
	public void NextQualityText()
	{
		if (settingsPanel.qualityText.text == "LOW") {
			settingsPanel.qualityText.text = "MEDIUM";
			PlayerPrefs.SetInt ("Quality", 2);
			QualitySettings.SetQualityLevel (1);
            Debug.Log("Quality : 2");
		} else if (settingsPanel.qualityText.text == "MEDIUM") {
			settingsPanel.qualityText.text = "HIGH";
			PlayerPrefs.SetInt ("Quality", 3);
			QualitySettings.SetQualityLevel (2);
            Debug.Log("Quality : 3");
		} else if (settingsPanel.qualityText.text == "HIGH") {
			settingsPanel.qualityText.text = "FANTASTIC";
			QualitySettings.SetQualityLevel (3);
			PlayerPrefs.SetInt ("Quality", 4);
            Debug.Log("Quality : 4");
		}
	}

	/// <summary>
	/// Reverse of NextQualityText; LOW stays LOW.
	/// </summary>
	public void PrevQualityText()
	{
		if (settingsPanel.qualityText.text == "MEDIUM") {
			settingsPanel.qualityText.text = "LOW";
			PlayerPrefs.SetInt ("Quality", 1);
			QualitySettings.SetQualityLevel (0);
            Debug.Log("Quality : 1");
        } else if (settingsPanel.qualityText.text == "HIGH") {
			settingsPanel.qualityText.text = "MEDIUM";
			PlayerPrefs.SetInt ("Quality", 2);
			QualitySettings.SetQualityLevel (1);
            Debug.Log("Quality : 2");
        } else if (settingsPanel.qualityText.text == "FANTASTIC") {
			settingsPanel.qualityText.text = "HIGH";
			PlayerPrefs.SetInt ("Quality", 3);
			QualitySettings.SetQualityLevel (2);
            Debug.Log("Quality : 3");
		}
	}

	/// <summary>
	/// Treats the two control toggles as an exclusive pair. Control 1 is the choice SettingWarmUp
	/// labels ARROW.
	/// </summary>
	public void SelectControl1()
	{
		settingsPanel.control1.isOn = true;
		settingsPanel.control2.isOn = false;
		PlayerPrefs.SetInt ("Control", 1);
        Debug.Log("Control : 1");
    } 

    public void SelectControl2()
	{
		settingsPanel.control1.isOn = false;
		settingsPanel.control2.isOn = true;
		PlayerPrefs.SetInt ("Control", 2);
        Debug.Log("Control : 2");
    }
	
	/// <summary>
	/// Flips between the two control schemes by label text; any label other than "ARROW" switches
	/// to ARROW.
	/// </summary>
	public void NextControl()
	{
		if (settingsPanel.controlText.text == "ARROW") {
			settingsPanel.controlText.text = "TILT";
			PlayerPrefs.SetInt ("Control", 2);
			Debug.Log ("Control : 2");
		} else {
			settingsPanel.controlText.text = "ARROW";
			PlayerPrefs.SetInt ("Control", 1);
			Debug.Log ("Control : 1");
		}
	}

	/// <summary>
	/// Saves auto-gas as 1 or 0; SettingWarmUp reads 0 as off.
	/// </summary>
	public void AutoGas(bool toggle)
	{
		if (toggle)
		{
			PlayerPrefs.SetInt("AutoGas", 1);
            Debug.Log("AutoGas : On");
		}
		else
		{
			PlayerPrefs.SetInt("AutoGas", 0);
            Debug.Log("AutoGas : Off");
        }
	}

	/// <summary>
	/// Reports nothing unless signed in. Each threshold met is reported as fully complete on every
	/// call, and completion callbacks are ignored.
	/// </summary>
	private void CheckAchievement()
	{
		if (Social.localUser.authenticated) {
			// Thresholds add up: for example, 12 wins report both the 3-win and the 10-win
			// achievement.
			if (simpleWins >= 3) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_WINS_3",100.0, (bool success) => {
				});
			}
			if (simpleWins >= 10) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_WINS_10",100.0, (bool success) => {
				});
			}
			if (simpleWins >= 50) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_WINS_50",100.0, (bool success) => {
				});
			}
			if (tournamentWins >= 1) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_TOURNAMENT_1",100.0, (bool success) => {
				});
			}
			if (tournamentWins >= 5) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_TOURNAMENT_5",100.0, (bool success) => {
				});
			}
			if (tournamentWins >= 10) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_TOURNAMENT_10",100.0, (bool success) => {
				});
			}
			if (practiceScore >= 3000) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_PRACTICE_3000",100.0, (bool success) => {
				});
			}
			if (practiceScore >= 10000) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_PRACTICE_10000",100.0, (bool success) => {
				});
			}
			if (practiceScore >= 20000) {
				Social.ReportProgress ("YOUR_ACHIEVEMENT_ID_PRACTICE_20000",100.0, (bool success) => {
				});
			}
		}
	}

	/// <summary>
	/// Submits the current totals to three leaderboards when signed in, skipping any total that is
	/// 0, and ignores the result callbacks.
	/// </summary>
	private void CheckLeaderBoard()
	{
		if (Social.localUser.authenticated) {
			if (simpleWins != 0) {
				Social.ReportScore (simpleWins, "YOUR_LEADERBOARD_ID_WINS", (bool success) => {
				});
			}
			if (tournamentWins != 0) {
				Social.ReportScore (tournamentWins, "YOUR_LEADERBOARD_ID_TOURNAMENT", (bool success) => {
				});
			}
			if (practiceScore != 0) {
				Social.ReportScore (practiceScore, "YOUR_LEADERBOARD_ID_PRACTICE", (bool success) => {
				});
			}
		}
	}
}
