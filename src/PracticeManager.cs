/*
 * Runs a practice round in which the saved car spawns at spawnPos and balls spawn one at a time at
 * ballTransform until the shots run out. Awake freezes time behind the tap-to-start panel, and
 * Resume unfreezes it. ShotScript reports shots through Shot, while NoobTrigger and WallCollider
 * call Animation, which fades the screen and later respawns the car. Once no shots remain, the
 * next spawn shows the end panel instead and stores the best score in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PracticeManager : MonoBehaviour
{

    
    
    /// <summary>
    /// Filled in Awake by a name lookup, then replaced by DelayedInstantiate on every respawn.
    /// </summary>
    GameObject player;
    Rigidbody playerRigidbody;
    public Transform ballTransform;
    public GameObject ballPrefab;
    public GameObject endPanel;
    public GameObject tapToStartPanel;
    public GameObject controlPanel;
    public GameObject pausePanel;
    public GameObject newBest;
    public GameObject practicePanel;

    

    public GameObject arrowcontrolPanel;
    public GameObject tiltcontrolPanel;

    public Text pausePanelTypeText;
    public Text pausePanelScoreText;

    public Animator fadeAnim;

    public GameObject goalPanel;
    public Text goalPanelText;




    public int score;
    bool isGrounded = true;
    /// <summary>
    /// Starts at 10 and only Shot lowers it, stopping at 0. At 0, Animation does nothing and the
    /// next SpawnBall ends the round.
    /// </summary>
    int shotsLeft = 10;
    public Text shotsText;
    public Text shotsRemainingText;
    public Text scoreText;
    public Text finalScoreText;
    public Text bestScoreText;
   
    /// <summary>
    /// Parallel to playerCarsPrefab by index. Each entry must equal the spawned instance's name, or
    /// the Find calls in Awake return null.
    /// </summary>
    public string[] playerNames;
    public int playerCar;
    public GameObject[] playerCarsPrefab;

    public GameObject ball;
    public Transform spawnPos;

    public bool nitro;
    public bool animationisOn;



    bool goal;


    VehicleCamera vehicleCamera;

    int currentCamera;


    void Awake()
    {



        playerCar = PlayerPrefs.GetInt("SelectedCar", 0);

        // This local shadows the field. The controller setup below goes to this instance, while
        // the field is set by the name lookup.
        GameObject player = Instantiate(playerCarsPrefab[playerCar], spawnPos.position, spawnPos.rotation) as GameObject;

        this.player = GameObject.Find(playerNames[playerCar]);
        this.playerRigidbody = GameObject.Find(playerNames[playerCar]).GetComponent<Rigidbody>();

        vehicleCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponentInParent<VehicleCamera>();

        tapToStartPanel.SetActive(true);

        practicePanel.SetActive(false);

        // Only Control 1, the default, turns accelerometer steering off. Car index 8 is set up
        // through its tank controller, and any other index through the car controller.
        if (PlayerPrefs.GetInt("Control", 1) == 1)
        {
            if (this.playerCar == 8)
            {
                player.GetComponent<RTCTankController>().useAccelerometerForSteer = false;
            }
            else
            {
                player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            }
        }
        else
        {
            if (this.playerCar == 8)
            {
                player.GetComponent<RTCTankController>().useAccelerometerForSteer = true;
            }
            else
            {
                player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            }
        }

        // With timeScale at 0, FixedUpdate does not run, so no ball spawns until Resume sets the
        // scale back to 1.
        Time.timeScale = 0;


    }

    void Start()
    {

        


       


    }

    void FixedUpdate()
    {

        // A ball destroyed by NoobTrigger or WallCollider compares equal to null, so a new one
        // spawns on the next fixed step.
        if (ball == null)
        {
            SpawnBall();

        }

        if (nitro)
        {
            Vector3 fwdmove = player.transform.forward;
            // Adds 0.25 per fixed step along the car's facing, which is about 12.5 per second at
            // 50 fixed steps per second.
            playerRigidbody.velocity += fwdmove * 0.25f;
           
        }


    }

    public void Jump()
    {
        if (isGrounded)
        {
            // isGrounded is a cooldown, not a ground test. Further jumps are ignored until
            // JumpReset runs 2 scaled seconds later, and pausing delays that.
            playerRigidbody.AddForce(Vector3.up * 300000);
            isGrounded = false;
            Invoke("JumpReset", 2);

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

    public void Pause()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
        controlPanel.SetActive(false);
        practicePanel.SetActive(false);
        pausePanel.SetActive(true);
        pausePanelTypeText.text = "Score";

        pausePanelScoreText.text = score.ToString();

    }


    public void Resume()
    {
        Time.timeScale = 1;

        

        if(PlayerPrefs.GetInt("Sound", 1) == 1)
            AudioListener.volume = 1;
        else
            AudioListener.volume = 0;

      

       

        if (PlayerPrefs.GetInt("Music", 1) == 1)
            Camera.main.GetComponent<AudioSource>().mute = false;
        else
            Camera.main.GetComponent<AudioSource>().mute = true;

        
        // Resume also hides the tap-to-start panel that Awake shows, so the same call starts the
        // round.
        tapToStartPanel.SetActive(false);
        controlPanel.SetActive(true);
        pausePanel.SetActive(false);
        practicePanel.SetActive(true);

    }

    void JumpReset()
    {

        isGrounded = true;

    }

    public void Shot()
    {
        if (this.shotsLeft > 0)
        {
            shotsLeft--;
            shotsRemainingText.text = shotsLeft.ToString();

           
        }
    }

    public void ScoreGained()
    {

        scoreText.text = score.ToString();

    }

    public void ChangeCamera()
    {

        // Starting from 0, three calls set the distance to 6, then 2, then 4, and the index
        // returns to 0; the height stays 1.5.
        if (currentCamera == 0)
        {

            vehicleCamera.distance = 6;
            vehicleCamera.height = 1.5f;
            currentCamera = 1;

        }

        else if(currentCamera == 1)
        {
            vehicleCamera.distance = 2;
            vehicleCamera.height = 1.5f;
            currentCamera = 2;

        }

        else if (currentCamera == 2)
        {
            vehicleCamera.distance = 4;
            vehicleCamera.height = 1.5f;
            currentCamera = 0;

        }




    }

    public void Animation()
    {

        // animationisOn blocks overlapping calls from the wall and the trigger until
        // DelayedInstantiate clears it. The respawn waits 1.1 scaled seconds after the fade
        // starts.
        if (!animationisOn && this.shotsLeft > 0)
        {
            fadeAnim.SetTrigger("start");
            Invoke("DelayedInstantiate", 1.1f);
            animationisOn = true;
        }
        else
            return;


    }


    void DelayedInstantiate()
    {
        Destroy(player);
        player = Instantiate(playerCarsPrefab[playerCar], spawnPos.position, spawnPos.rotation) as GameObject;
        // The new car needs its own Rigidbody reference, or Jump and nitro would keep targeting
        // the destroyed one.
        playerRigidbody = player.GetComponent<Rigidbody>();
        // The new car comes from the prefab, so the control mode set in Awake is set again.
        if (playerCar == 8)
            player.GetComponent<RTCTankController>().useAccelerometerForSteer = PlayerPrefs.GetInt("Control", 1) != 1;
        else
            player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = PlayerPrefs.GetInt("Control", 1) != 1;
        animationisOn = false;
    }


    public void SpawnBall()
    {

        if (shotsLeft > 0)
        {

            ball = Instantiate(ballPrefab, ballTransform.position, Quaternion.identity) as GameObject;
        }
        else
        {
            // Freezing time also halts FixedUpdate, which would otherwise come back to this branch
            // on every step while the end panel is shown.
            Time.timeScale = 0;
            AudioListener.volume = 0;

            endPanel.SetActive(true);
            finalScoreText.text = score.ToString();

            // Only a strictly higher score is saved. With 5 stored and a score of 7, it saves and
            // shows 7; with 7 stored and a score of 5, it shows the stored 7.
            if (PlayerPrefs.GetInt("BestPracticeScore", 0) < score)
            {
                PlayerPrefs.SetInt("BestPracticeScore", (score));
                Debug.LogWarning("PRACTICE LEADERBOARD SCORE : /score/");
                bestScoreText.text = score.ToString();
                
            }
            else
            {

                bestScoreText.text = PlayerPrefs.GetInt("BestPracticeScore", 0).ToString();
               

            }
        }
            
    }

    public void Restart()
    {
        Time.timeScale = 1;

       

        Ads.GetInstance().ShowInterstitialFirst();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void BackToMenu()
    {
        // timeScale is global and persists across scene loads, so it is reset before leaving the
        // frozen round.
        Time.timeScale = 1;

        Ads.GetInstance().ShowVideoFirst();
        SceneManager.LoadScene("Menu");
    }



}
