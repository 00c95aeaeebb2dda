/*
 * Runs one match scene. Awake reads PlayerPrefs for the car, sound, controls and map, picks an
 * enemy car, spawns both teams through SetupPositions, and freezes time until ResumeGame dismisses
 * the tap-to-start screen. The goal triggers call Goal to show the banner, then HomeGoal or
 * AwayGoal. These either end the match on the win or lose panel, or fade out and, 1.5 seconds
 * later, respawn the ball and rebuild every car. The championship flag, set by SetupPositions when
 * Mode is not 1, switches the target from ScoreMode to 3. player and playerRigidbody point at the
 * human car for FixedUpdate and Jump.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.SceneManagement;



public class CanvasController : MonoBehaviour {

	public GameObject[] maps;

	public GameObject tapToStart;



	public GameObject[] cars;

	GameObject player;



	public GameObject dynamicsPanel;



	public GameObject controlPanel;

	public GameObject arrowcontrolPanel;

	public GameObject tiltcontrolPanel;



	public Text pauseMatchTypeText;

	public Text loseMatchTypeText;

	public Text winMatchTypeText;

	public Text hintText;



	Rigidbody playerRigidbody;



	public GameObject pausePanel;

	public GameObject WinPanel;

	public GameObject losePanel;

	public GameObject goalPanel;



	public GameObject gasButtonArrow;

	public GameObject brakeButtonArrow;

	public GameObject leftButtonArrow;

	public GameObject rightButtonArrow;

	public GameObject boostButtonArrow;



	public GameObject gasButtonTilt;

	public GameObject brakeButtonTilt;

	public GameObject boostButtonTilt;



	public Material flagMaterial;



	public Image homeFlag;

	public Image awayFlag;

	public Text homePauseScoreText;

	public Text homeWinScoreText;

	public Text homeLoseScoreText;

	public Text homeScoreText;

	public Text awayPauseScoreText;

	public Text awayWinScoreText;

	public Text awayLoseScoreText;

	public Text awayScoreText;



	public GameObject roundWonText;

	public GameObject roundLostText;



	public Text WinButton;

	public Text LoseButton;



	public Animator fadeAnim;



	public Material homeFlagGround;

	public Material enemyFlagGround;

	/// <summary>
	/// Indexed by the same country numbers as flags and flagsStadium; SetupPositions puts these
	/// textures on the two ground materials.
	/// </summary>
	public Texture[] flagsAtlatszo;

	public Texture[] flagsStadium;



	/// <summary>
	/// Set only in the tournament branch of SetupPositions and never cleared within the scene.
	/// </summary>
	bool championship;

	/// <summary>
	/// Not tied to real ground contact: Jump clears it and JumpReset sets it again two seconds
	/// later, so it works as a cooldown.
	/// </summary>
	bool isGrounded = true;



	public GameObject enemy1Prefab;

	public GameObject enemy2Prefab;

	public GameObject enemy3Prefab;

	public GameObject mePrefab;

	public GameObject teamMate1Prefab;

	public GameObject teamMate2Prefab;

	VehicleCamera vehicleCamera;



	public string[] playerNames;

	public GameObject[] playerCarsPrefab;

	public GameObject[] enemyCarsPrefab;



	public Transform myTeam1;

	public Transform myTeam2;

	public Transform myTeam3;

	public Transform enemyTeam1;

	public Transform enemyTeam2;

	public Transform enemyTeam3;



	/// <summary>
	/// Starts at 0 without touching the camera, so the first ChangeCamera call moves to setting 1.
	/// </summary>
	int currentCamera;



	bool nitro;

	/// <summary>
	/// Friendly-match goal target. HomeGoal and AwayGoal test it with ==, so a score must land on
	/// it exactly.
	/// </summary>
	int scoremode;

	int opponents;

	/// <summary>
	/// Index into playerCarsPrefab, enemyCarsPrefab and playerNames; the value 8 picks the tank
	/// controller in Awake.
	/// </summary>
	public int playerCar;



	int homeScore;

	int awayScore;



	public GameObject ballPrefab;



	public Sprite[] flags;



	private void Awake()

	{

		homeScore = 0;

		homeScoreText.text = "0";



		awayScore = 0;

		awayScoreText.text = "0";



		playerCar = PlayerPrefs.GetInt("SelectedCar", 0);

		mePrefab = playerCarsPrefab[playerCar];



		if (PlayerPrefs.GetInt("Sound", 1) == 1)

		{

			AudioListener.volume = 1f;

		} else

		{

			AudioListener.volume = 0f;

		}



		if (PlayerPrefs.GetInt("Music", 1) == 1)

		{

			Camera.main.GetComponent<AudioSource>().mute = false;

		} else

		{

			Camera.main.GetComponent<AudioSource>().mute = true;

		}



		foreach (GameObject map in maps)

		{

			map.SetActive(false);

		}



		// A Control value of 1 turns accelerometer steering off. The flag is set on the prefab, so
		// every car instantiated from it afterwards carries the setting.
		if (PlayerPrefs.GetInt("Control", 1) == 1)

		{

			if (playerCar != 8)

			{

				mePrefab.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;

			} else

			{

				mePrefab.GetComponent<RTCTankController>().useAccelerometerForSteer = false;

			}

		} else

		{

			if (playerCar != 8)

			{

				mePrefab.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;

			} else

			{

				mePrefab.GetComponent<RTCTankController>().useAccelerometerForSteer = true;

			}

		}





		maps[PlayerPrefs.GetInt("Map")].SetActive(true);



		// Integer Random.Range excludes its upper bound, so enemyCar is 0–3. The loop redraws
		// until it differs from the player's car; with playerCar 8 the first draw always passes.
		int enemyCar = Random.Range(0, 4);

		while (enemyCar == playerCar)

		{

			enemyCar = Random.Range(0, 4);

		}



		vehicleCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<VehicleCamera>();



		enemy1Prefab = enemyCarsPrefab[enemyCar];

		enemy2Prefab = enemyCarsPrefab[enemyCar];

		enemy3Prefab = enemyCarsPrefab[enemyCar];



		// Teammates use the enemy-side prefab at the player's index, so playerCar must also be a
		// valid index into enemyCarsPrefab.
		teamMate1Prefab = enemyCarsPrefab[playerCar];

		teamMate2Prefab = enemyCarsPrefab[playerCar];



		SetupPositions();



		// Runs after SetupPositions, so the human car already exists and can be found by the name
		// stored for playerCar.
		playerRigidbody = GameObject.Find(playerNames[playerCar]).GetComponent<Rigidbody>();



		dynamicsPanel.SetActive(true);

		controlPanel.SetActive(true);

		tapToStart.SetActive(true);



		// Freezes physics and scaled time. The ball spawned in Start also waits frozen until
		// ResumeGame sets the scale back to 1.
		Time.timeScale = 0f;

	}



	private void Start()

	{

		SpawnBall();

	}

	private void Update()

	{

		// ResetPos destroys the player's car and spawns a new one. Unity's == reports a destroyed
		// object as null, which triggers this lookup of the replacement.
		if (playerRigidbody == null)

		{

			playerRigidbody = GameObject.Find(playerNames[playerCar]).GetComponent<Rigidbody>();

		}

	}



	void FixedUpdate()

	{

		if (nitro)

		{

			// While nitro is held, velocity grows by 0.25 units/s along the car's facing every
			// physics step. At the default 50 steps per second that adds 12.5 units/s for each
			// second held.
			Vector3 force = player.transform.forward;

			playerRigidbody.velocity += force * 0.25f;

		}

	}





	public void Jump()

	{

		if (isGrounded == true)

		{

			// Uses the default force mode, so the resulting lift depends on the rigidbody's mass.
			playerRigidbody.AddForce(Vector3.up * 300000);

			isGrounded = false;

			// Invoke runs on scaled time, so the cooldown does not advance while the game is
			// paused.
			Invoke("JumpReset", 2f);

		}

	}



	public void Nitro()

	{

		nitro = true;

	}



	public void NitroOff()

	{

		nitro = false;

	}



	void JumpReset()

	{

		isGrounded = true;

	}



	public void ChangeCamera()

	{

		// Cycles the distance 4 → 6 → 2 → 4; the height stays 1.5 throughout.
		if (currentCamera == 0)

		{

			vehicleCamera.distance = 6f;

			vehicleCamera.height = 1.5f;

			currentCamera = 1;

		} else if (currentCamera == 1)

		{

			vehicleCamera.distance = 2f;

			vehicleCamera.height = 1.5f;

			currentCamera = 2;

		} else if (currentCamera == 2)

		{

			vehicleCamera.distance = 4f;

			vehicleCamera.height = 1.5f;

			currentCamera = 0;

		}

	}



	/// <summary>
	/// Called by the home goal trigger half a second after the banner. Because the check is ==, a
	/// target of 0 never ends a friendly match.
	/// </summary>
	public void HomeGoal()

	{

		homeScore++;

		homeScoreText.text = homeScore.ToString();



		if (championship == true)

		{

			if (homeScore == 3)

			{

				Time.timeScale = 0f;

				AudioListener.volume = 0f;

				controlPanel.SetActive(false);

				roundWonText.SetActive(true);

				homeWinScoreText.text = homeScore.ToString();

				awayWinScoreText.text = awayScore.ToString();

				WinPanel.SetActive(true);

				// Win is 1 here and 2 in AwayGoal, recording the tournament round result under the
				// same key.
				PlayerPrefs.SetInt("Win", 1);

				WinButton.text = "Continue";

				winMatchTypeText.text = "Tournament";

			} else

			{

				// The fade and both 1.5-second invokes run on scaled time. SpawnBall and ResetPos
				// fire together, so the new ball appears as the cars are rebuilt.
				fadeAnim.SetTrigger("start");

				Invoke("SpawnBall", 1.5f);

				Invoke("ResetPos", 1.5f);

			}



		} else

		{

			if (homeScore == scoremode)

			{

				Time.timeScale = 0f;

				AudioListener.volume = 0f;

				controlPanel.SetActive(false);

				roundWonText.SetActive(false);

				WinPanel.SetActive(true);

				WinButton.text = "Menu";

				homeWinScoreText.text = homeScore.ToString();

				awayWinScoreText.text = awayScore.ToString();

				winMatchTypeText.text = "Friendly Match";



				Debug.LogWarning("LEADERBOARD SIMA WINEK száma / /");



				// Adds one to a friendly-win count that persists across sessions.
				PlayerPrefs.SetInt("SimpleWin", PlayerPrefs.GetInt("SimpleWin", 0) + 1);

			} else

			{

				

				fadeAnim.SetTrigger("start");

				Invoke("SpawnBall", 1.5f);

				Invoke("ResetPos", 1.5f);

			}

		}

	}



	public void AwayGoal()

	{

		awayScore++;

		awayScoreText.text = awayScore.ToString();



		if (championship == true)

		{

			if (awayScore == 3)

			{

				Time.timeScale = 0f;

				AudioListener.volume = 0f;

				homeLoseScoreText.text = homeScore.ToString();

				awayLoseScoreText.text = awayScore.ToString();

				controlPanel.SetActive(false);

				AudioListener.volume = 0f;

				losePanel.SetActive(true);

				roundLostText.SetActive(true);

				PlayerPrefs.SetInt("Win", 2);

				LoseButton.text = "Continue";

				loseMatchTypeText.text = "Tournament";

			} else

			{

				fadeAnim.SetTrigger("start");

				Invoke("SpawnBall", 1.5f);

				Invoke("ResetPos", 1.5f);

			}

			

		} else

		{

			if (awayScore == scoremode)

			{

				Time.timeScale = 0f;

				AudioListener.volume = 0f;

				homeLoseScoreText.text = homeScore.ToString();

				awayLoseScoreText.text = awayScore.ToString();

				losePanel.SetActive(true);

				controlPanel.SetActive(false);

				roundLostText.SetActive(false);

				loseMatchTypeText.text = "Friendly Match";

				LoseButton.text = "Menu"; 

			} else

			{



				fadeAnim.SetTrigger("start");

				Invoke("SpawnBall", 1.5f);

				Invoke("ResetPos", 1.5f);

			}

		}

	}



	public void Goal()

	{

		// The banner stays up for two seconds of scaled time; any pause extends it.
		goalPanel.SetActive(true);

		Invoke("GoalSetDeactive", 2f);

	}



	void GoalSetDeactive()

	{

		goalPanel.SetActive(false);

	}



	public void Restart()

	{

		// timeScale is global and survives scene loads, so it is restored before reloading.
		Time.timeScale = 1f;

		Ads.GetInstance().ShowInterstitialFirst();



		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

	}



	public void BackToMenu()

	{

		Time.timeScale = 1f;

		Ads.GetInstance().ShowVideoFirst();



		SceneManager.LoadScene("Menu");

	}



	public void PauseGame()

	{

		AudioListener.volume = 0f;

		Time.timeScale = 0f;

		controlPanel.SetActive(false);

		pausePanel.SetActive(true);



		if (championship)

		{

			pauseMatchTypeText.text = "Tournament";

		} else

		{

			pauseMatchTypeText.text = "Friendly Match";

		}



		homePauseScoreText.text = homeScore.ToString();

		awayPauseScoreText.text = awayScore.ToString();

	}



	public void ResumeGame()

	{

		tapToStart.SetActive(false);

		if (PlayerPrefs.GetInt("Sound", 1) == 1)

		{

			AudioListener.volume = 1f;

		} else

		{

			AudioListener.volume = 0f;

		}



		if (PlayerPrefs.GetInt("Music", 1) == 1)

		{

			Camera.main.GetComponent<AudioSource>().mute = false;

		} else

		{

			Camera.main.GetComponent<AudioSource>().mute = true;

		}



		Time.timeScale = 1f;

		controlPanel.SetActive(true);

		pausePanel.SetActive(false);

	}



	public void Continue()

	{

		Ads.GetInstance().ShowVideoFirst();

		SceneManager.LoadScene("Menu");

	}



	void ResetPos()

	{

		// Overwrites the inspector-assigned cars array with every Car-tagged object in the scene.
		cars = GameObject.FindGameObjectsWithTag("Car");

		foreach (var item in cars)

		{

			Destroy(item);

		}



		// Destroy takes effect at the end of the frame, so the old and new cars exist together for
		// that frame.
		SetupPositions();

	}



	public void SpawnBall()

	{

		var ball = GameObject.Instantiate(ballPrefab, new Vector3(-66,12,0), Quaternion.identity) as GameObject;

		// An integer from -60 to 59 that pushes the ball sideways along z. Example: -60 gives a
		// push of (0, 0, -60).
		int sidePush = Random.Range(-60, 60);

		ball.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, sidePush));

	}



	public void SetupPositions()

	{

		// Mode 1 builds a friendly match from the Friendly* and ScoreMode/Opponents prefs; any
		// other value builds a two-a-side tournament match against Opponent. Each call
		// instantiates a fresh set of cars and reassigns player.
		if (PlayerPrefs.GetInt("Mode", 0) == 1)

		{

			

			awayFlag.sprite = flags[PlayerPrefs.GetInt("FriendlyAway")];

			homeFlag.sprite = flags[PlayerPrefs.GetInt("FriendlyHome")];



			flagMaterial.mainTexture = flagsStadium[PlayerPrefs.GetInt("FriendlyHome")];

			enemyFlagGround.mainTexture = flagsAtlatszo[PlayerPrefs.GetInt("FriendlyAway")];

			homeFlagGround.mainTexture = flagsAtlatszo[PlayerPrefs.GetInt("FriendlyHome")];



			scoremode = PlayerPrefs.GetInt("ScoreMode");

			opponents = PlayerPrefs.GetInt("Opponents");





			hintText.text = "SCORE " + scoremode.ToString() +" GOALS TO WIN MATCH";



			// With 1, the human plays alone from the myTeam2 spot against one striker. Values 2
			// and 3 add AI teammates. Any other value spawns no cars and leaves player unchanged.
			if (opponents == 1)

			{

				var enemystriker = GameObject.Instantiate(enemy1Prefab, enemyTeam2.position, enemyTeam2.rotation) as GameObject;

				var mygoalkeeper = GameObject.Instantiate(mePrefab, myTeam2.position, myTeam2.rotation) as GameObject;



				enemystriker.GetComponent<ForwardAi>().enemystriker = true;



				player = mygoalkeeper;

			}

			else if (opponents == 2)

			{

				var enemystriker = GameObject.Instantiate(enemy1Prefab, enemyTeam1.position, enemyTeam1.rotation) as GameObject;

				var enemygoalkeeper = GameObject.Instantiate(enemy2Prefab, enemyTeam2.position, enemyTeam2.rotation) as GameObject;



				var mystriker = GameObject.Instantiate(mePrefab, myTeam1.position, myTeam1.rotation) as GameObject;

				var mygoalkeeper = GameObject.Instantiate(teamMate1Prefab, myTeam2.position, myTeam2.rotation) as GameObject;



				enemystriker.GetComponent<ForwardAi>().enemystriker = true;

				enemygoalkeeper.GetComponent<ForwardAi>().enemygoalkeeper = true;



				mygoalkeeper.GetComponent<ForwardAi>().mygoalkeeper = true;



				player = mystriker;

			} else if (opponents == 3)

			{

				var enemystriker = GameObject.Instantiate(enemy1Prefab, enemyTeam1.position, enemyTeam1.rotation) as GameObject;

				var enemygoalkeeper = GameObject.Instantiate(enemy2Prefab, enemyTeam2.position, enemyTeam2.rotation) as GameObject;

				var enemystriker2 = GameObject.Instantiate(enemy3Prefab, enemyTeam3.position, enemyTeam3.rotation) as GameObject;



				var me = GameObject.Instantiate(mePrefab, myTeam1.position, myTeam1.rotation) as GameObject;

				var mygoalkeeper = GameObject.Instantiate(teamMate1Prefab, myTeam2.position, myTeam2.rotation) as GameObject;

				var mystriker = GameObject.Instantiate(teamMate2Prefab, myTeam3.position, myTeam3.rotation) as GameObject;



				enemystriker.GetComponent<ForwardAi>().enemystriker = true;

				enemygoalkeeper.GetComponent<ForwardAi>().enemygoalkeeper = true;

				enemystriker2.GetComponent<ForwardAi>().enemystriker = true;



				mygoalkeeper.GetComponent<ForwardAi>().mygoalkeeper = true;

				mystriker.GetComponent<ForwardAi>().mystriker = true;



				player = me;

			}



		} else

		{

			awayFlag.sprite = flags[PlayerPrefs.GetInt("Opponent")];

			homeFlag.sprite = flags[PlayerPrefs.GetInt("MyCountry")];



			enemyFlagGround.mainTexture = flagsAtlatszo[PlayerPrefs.GetInt("Opponent")];

			homeFlagGround.mainTexture = flagsAtlatszo[PlayerPrefs.GetInt("MyCountry")];



			flagMaterial.mainTexture = flagsStadium[PlayerPrefs.GetInt("MyCountry")];



			hintText.text = "SCORE 3 GOALS TO WIN MATCH";



			// This flag makes HomeGoal and AwayGoal end the match at 3 instead of scoremode.
			championship = true;



			var enemystriker = GameObject.Instantiate(enemy1Prefab, enemyTeam1.position, enemyTeam1.rotation) as GameObject;

			var enemygoalkeeper = GameObject.Instantiate(enemy2Prefab, enemyTeam2.position, enemyTeam2.rotation) as GameObject;



			var mystriker = GameObject.Instantiate(mePrefab, myTeam1.position, myTeam1.rotation) as GameObject;

			var mygoalkeeper = GameObject.Instantiate(teamMate1Prefab, myTeam2.position, myTeam2.rotation) as GameObject;



			enemystriker.GetComponent<ForwardAi>().enemystriker = true;

			enemygoalkeeper.GetComponent<ForwardAi>().enemygoalkeeper = true;



			mygoalkeeper.GetComponent<ForwardAi>().mygoalkeeper = true;



			player = mystriker;

		}

	}





}
