/*
 * Drives the player ball: each physics step it turns touch or axis input into a force, and the
 * chosen camera and a shadow follow it. Each frame it checks for a fall, for the timer running out
 * and for reaching the end tile. Road contacts record the last tile as the respawn point and count
 * passes. An end-tile contact finishes the level only when every collectible on the map was picked
 * up, then glides the ball onto the tile centre before showing the next-area UI. State is shared
 * with Gui, GameManager, Map and Share mostly through their public flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{

    /// <summary>
    /// Input direction of the last physics step, never longer than 1.
    /// </summary>
    public Vector3 MoveVector { get; set; }

    [SerializeField]
    private float moveSpeed = 7f;

    public float ballStartPosY;

    /// <summary>
    /// drag is the normal rolling drag; Update swaps it for 100 whenever play is stopped.
    /// </summary>
    [SerializeField]
    private float drag = 0.5f, terminalRotationSpeed = 25f;

    /// <summary>
    /// Road and EndRoad contacts count only while the ball centre is above this height.
    /// </summary>
    [HideInInspector]
    public float ballYfix = 0.51f;

    private Rigidbody thisRigidbody;

    public Camera gameCam;

    private GameManager gameManager;
    private Share shareManager;
    private Gui guiManager;
    private Map mapManager;
    private Skin skinManager;

    /// <summary>
    /// Set on a fall or timeout and cleared by FreezeAllNone one second later, so Death cannot fire
    /// again in between.
    /// </summary>
    private bool deathControl;
    /// <summary>
    /// Set once the level is finished; it blocks further road handling and keeps drag high.
    /// </summary>
    private bool endControl;

    private Vector3 targetVector;
    private float ballDistance;
    /// <summary>
    /// True while the ball is being glided to the end tile centre at xTarget, zTarget.
    /// </summary>
    private bool distanceState;
    private float xTarget;
    private float zTarget;

    /// <summary>
    /// Position of the last counted Road tile, used as the respawn point.
    /// </summary>
    public float lastRoadPosX;
    public float lastRoadPosZ;

    private float passTime;
    /// <summary>
    /// Elapsed-time threshold for offering a continue; passBox is the matching road-pass threshold.
    /// </summary>
    private float passActive = 10;

    private int passBox = 10;

    //Shadow
    public Transform shadowTransform;
    private float shadowYpos;
    private Transform shadowObject;

    //Camera back offset
    public float gamecamBackpos;

    // count collected
    public int countcollect = 0;
    private bool collectMsg;

    void Start()
    {
        // Gui, Map, Skin and Share are taken from the GameManager's own object, and Update uses
        // them from the first frame.
        gameManager = GameObject.FindObjectOfType<GameManager>();
        guiManager = GameObject.FindObjectOfType<GameManager>().GetComponent<Gui>();
        mapManager = GameObject.FindObjectOfType<GameManager>().GetComponent<Map>();
        skinManager = GameObject.FindObjectOfType<GameManager>().GetComponent<Skin>();
        shareManager = GameObject.FindObjectOfType<GameManager>().GetComponent<Share>();

        //Set Game Camera
        gameCam = gameManager.cameraManager.GameCameras[Prefs.GameCamera];
        // The back offset uses the same saved camera index, so the follow distance matches that
        // camera.
        gamecamBackpos = gameManager.cameraManager.CameraBackPos[Prefs.GameCamera];

        //Shadow
        Instantiate(shadowTransform, new Vector3(0, shadowYpos, 0), Quaternion.Euler(new Vector3(90, 0, 0)));


        // The Rigidbody is created here, so it carries only the settings applied below.
        thisRigidbody = gameObject.AddComponent<Rigidbody>();
        thisRigidbody.maxAngularVelocity = terminalRotationSpeed;
        thisRigidbody.drag = drag;

        // The starting height doubles as the respawn height; the shadow is held 0.7 above it.
        ballStartPosY = transform.position.y;
        shadowYpos = ballStartPosY + 0.7f;

        shadowObject = GameObject.FindGameObjectWithTag("Shadow").GetComponent<Transform>();

        GetComponent<Renderer>().material = skinManager.BallMaterials[Prefs.GameSelectedBall];

    }

    /// <summary>
    /// Force is applied in the physics step, while the checks in Update run once per rendered
    /// frame.
    /// </summary>
    void FixedUpdate()
    {
        Move();
    }

    void Update()
    {
        Death();
        GetBallDistance();
        ContinueCheck();

        // TimeDeath runs once per timeout because it sets deathTimeControl.
        if (guiManager.timeEnd)
        {
            if (!guiManager.deathTimeControl)
            {
                TimeDeath();
            }

        }

        if (gameManager.playGame && !endControl)
        {
            thisRigidbody.drag = drag;
        }
        else
        {
            // While play is stopped or the level is over, heavy drag halts the ball, and a ball
            // that has sunk below 0.6 is put back on the last road tile.
            thisRigidbody.drag = 100;

            if (gameObject.transform.position.y < 0.6f)
            {
                gameObject.transform.position = new Vector3(lastRoadPosX, ballStartPosY, lastRoadPosZ);
            }
        }
    }

    void Move()
    {
        MoveVector = PollInput();
        thisRigidbody.AddForce(MoveVector * moveSpeed);
        // The camera keeps its height and follows x, sitting gamecamBackpos behind on z: ball at z
        // 10 with offset 4 puts it at z 6.
        gameCam.transform.position = new Vector3(transform.position.x, gameCam.transform.position.y, transform.position.z - gamecamBackpos);

        //Shadow
        shadowObject.position = new Vector3(transform.position.x, shadowYpos, transform.position.z);
    }

    void ContinueCheck()
    {
        // Elapsed time is maxTime minus timeLeft; with maxTime 60 and timeLeft 45 it is 15, past
        // passActive, so if more than passBox passes are counted the continue option is enabled,
        // and passTimeEnable keeps this to one time.
        passTime = guiManager.maxTime - guiManager.timeLeft;

        if (passTime > passActive && guiManager.passCount > passBox && !guiManager.passTimeEnable)
        {
            guiManager.passTimeEnable = true;
            guiManager.continueEnable = true;
        }
    }

    void Death()
    {
        // A fall below zero ends play: the ball is moved to the last road tile and frozen, then
        // one second later FreezeAllNone unfreezes it and DeathContinue may offer a continue.
        if (gameObject.transform.position.y < 0f && !deathControl)
        {
            shareManager.shareLevel = Prefs.GameLevel;
            guiManager.CallTitleText(5);
            guiManager.PlayDeathAudio();
            deathControl = true;
            gameManager.playGame = false;

            gameObject.transform.position = new Vector3(lastRoadPosX, ballStartPosY, lastRoadPosZ);
            Invoke("FreezeAllNone", 1f);
            thisRigidbody.constraints = RigidbodyConstraints.FreezeAll;

            guiManager.TimeStopBallDeath();

            Invoke("DeathContinue", 1f);
            guiManager.StopTimerAudio();
            guiManager.ShowInterstitialAd();
        }
    }

    public void DeathContinue()
    {
        // The button appears only if ContinueCheck enabled it, Map's countineMapBool is false and
        // a rewarded video is available.
        if (guiManager.continueEnable && !mapManager.countineMapBool && Advertisements.Instance.IsRewardVideoAvailable())
        {
            guiManager.continueActiveButton.SetActive(true);
        }
    }

    void TimeDeath()
    {
        deathControl = true;
        gameManager.playGame = false;
        thisRigidbody.constraints = RigidbodyConstraints.FreezeAll;
        Invoke("FreezeAllNone", 1f);

        guiManager.deathTimeControl = true;
        shareManager.shareLevel = Prefs.GameLevel;
    }

    void FreezeAllNone()
    {
        // Clearing deathControl with the freeze lets the next fall be handled.
        deathControl = false;
        thisRigidbody.constraints = RigidbodyConstraints.None;
    }

    void GetBallDistance()
    {
        // Each frame after a finish, the ball moves toward the end tile centre at its own height;
        // within 0.1 it is frozen and the finish sound, confetti and next-area UI appear once.
        if (distanceState)
        {
            targetVector = new Vector3(xTarget, transform.position.y, zTarget);
            ballDistance = Vector3.Distance(transform.position, targetVector);

            if (ballDistance > 0.1f)
            {
                DistanceBall();
            }
            else
            {
                distanceState = false;
                thisRigidbody.constraints = RigidbodyConstraints.FreezeAll;
                guiManager.audioManager.SoundPlay("Finish");
                Instantiate(guiManager.confettiPrefab, new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), Quaternion.identity);

                guiManager.gameNextAreaObj.SetActive(true);
                // GameLevel was already raised on the finishing collision, so this names the newly
                // reached level.
                guiManager.newLevelUnlockedText.text = "Level " + Prefs.GameLevel + " Unlocked!";
                guiManager.newLevelUnlocked.SetActive(true);
                guiManager.gameNextArea.Play("GameNextStart");
                GetTitleText();

                //RATE : Call Rate Panel
                if (Prefs.GameLevel == 16)
                {
                    // The rate panel opens when the newly reached level is 16.
                    guiManager.OpenRatePanel();
                }
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "EndRoad(Clone)")
        {
            if (!endControl)
            {
                // Finishing needs the ball above ballYfix and countcollect equal to
                // Map.collectCount; endControl makes it happen one time.
                if (transform.position.y > ballYfix && countcollect == mapManager.collectCount)
                {
                    shareManager.shareLevel = Prefs.GameLevel;
                    xTarget = col.gameObject.transform.position.x;
                    zTarget = col.gameObject.transform.position.z;
                    endControl = true;
                    distanceState = true;
                    gameManager.playGame = false;
                    StopBall();
                    // The level is raised before the submit, so the leaderboard receives the new
                    // level.
                    Prefs.GameLevel++;
                    //Leaderboard
                    GameServices.Instance.SubmitScore(Prefs.GameLevel, LeaderboardNames.HighLevels, null);
                    guiManager.timeAnimator.Play("TimeIconReset");
                    guiManager.timeStart = false;
                    guiManager.GameFooterAnim(0);
                    guiManager.StopTimerAudio();
                    guiManager.ShowInterstitialAd();
                }
            }
        }

        // Runs after the block above, so a successful finish has already set endControl and skips
        // this; otherwise the crystal title shows once, until the next Road contact clears
        // collectMsg.
        if (col.gameObject.name == "EndRoad(Clone)")
        {
            if (!endControl)
            {
                if (!collectMsg)
                {
                    guiManager.CallCrystalTitle();
                    collectMsg = true;
                }
            }
        }

        if (col.gameObject.name == "Road(Clone)")
        {
            if (!endControl)
            {
                // Each counted Road contact adds a pass and moves the respawn point to that tile.
                if (transform.position.y > ballYfix)
                {
                    guiManager.passCount++;
                    lastRoadPosX = col.gameObject.transform.position.x;
                    lastRoadPosZ = col.gameObject.transform.position.z;
                    collectMsg = false;
                }
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Pickups count only while playing; totalCollect is how many remain, so with collectCount
        // 5 the second pickup sets it to 3.
        if (other.gameObject.name == ("Collect(Clone)") && gameManager.playGame)
        {
            guiManager.ScoreEffect();
            countcollect++;
            guiManager.totalCollect = mapManager.collectCount - countcollect;
            guiManager.PlayCoinAudio();

            Instantiate(mapManager.collectEffect, new Vector3(other.gameObject.transform.position.x, 0.55f, other.gameObject.transform.position.z), Quaternion.identity);
            Destroy(other.gameObject);
            Prefs.GameScore++;
            guiManager.textAddScore.text = countcollect.ToString();
            guiManager.textTotalScore.text = Prefs.GameScore.ToString() + " SCORE";
        }
    }

    public void GetTitleText()
    {
        // Chooses the title by time left: with maxTime 60, timeLeft 40 gives 2, 10 gives 3 and 2
        // gives 1.
        float partOne = guiManager.maxTime / 2;

        if (guiManager.timeLeft > partOne)
        {
            guiManager.CallTitleText(2);
        }
        else if (guiManager.timeLeft < 3)
        {
            guiManager.CallTitleText(1);
        }
        else
        {
            guiManager.CallTitleText(3);
        }
    }

    void StopBall()
    {
        // With zero speed, later input adds no force.
        moveSpeed = 0;
        thisRigidbody.drag = 10;
    }

    void DistanceBall()
    {
        // Each frame covers 3 × deltaTime of the remaining offset, about 5% at 60 fps, so the ball
        // slows as it nears the target.
        Vector3 newDir = targetVector - transform.position;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(newDir), 2 * Time.deltaTime);
        transform.Translate(newDir * 3 * Time.deltaTime, Space.World);
    }

    Vector3 PollInput()
    {
        // Input is clamped to unit length so diagonals are not faster: (1,0,1) becomes about
        // (0.707,0,0.707), while (0.5,0,0.5) stays as it is.
        Vector3 dt = Vector3.zero;
        dt.x = Horizontal();
        dt.z = Vertical();
        if (dt.magnitude > 1)
        {
            dt.Normalize();
        }
        return dt;
    }

    public float Horizontal()
    {
        // A nonzero touch value takes priority over the input axis.
        if (TouchControl.instance.dt2.x != 0) return TouchControl.instance.dt2.x;
        return Input.GetAxis("Horizontal");
    }

    public float Vertical()
    {
        if (TouchControl.instance.dt2.y != 0) return TouchControl.instance.dt2.y;
        return Input.GetAxis("Vertical");
    }

}
