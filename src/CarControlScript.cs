/*
 * Drives a touch-controlled wheeled vehicle and its level HUD. Start loads the on-screen button
 * prefab, textures and sounds, sizes fonts from the screen width and freezes the Rigidbody. Each
 * Update recomputes speed from wheel rpm, counts down the level timer and turns touches into motor
 * and brake torque on four WheelColliders. It also animates a gear lever that flips the reverse
 * flag and updates an on-screen steering wheel that OnGUI draws. Collision and trigger callbacks
 * lower health and raise timed off-road and traffic-light flags. addMarks, adjustMarks and
 * level_complete feed a marks total that Grade turns into a letter grade.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CarControlScript : MonoBehaviour
{
    /// <summary>
    /// Minutes, seconds and hundredths split out of GoalTimer each frame to build levelTime.
    /// </summary>
    private int mins, secs, frac;

    const int EngineSound = 0;
    const int BrakeSound = 1;
    const int Horn = 2;
    const int EngineStart = 3;

    public GUISkin skin;
    public GUIStyle marksStyle, timerStyle, speedStyle, pauseStyle, cameraStyle, gamePauseStyle, textStyle, writingStyle, gradeStyle;

	public GameObject halo1, halo2; //lights
    public ParticleEmitter smoke, rearSmoke; //Smoke
    
    public WheelCollider FL, FR, RL, RR;//Wheel colliders
    
    //Text Fields
    public Text marksDisplay;
    public GameObject mainCanvas; //To display texts related to the game

    /// <summary>
    /// Counts down only after the car is started and until levelClear is set; nothing stops it at
    /// zero.
    /// </summary>
    public float GoalTimer; //Time allocated to complete the level

    //Wheels (Mesh)
    public Transform FL_Transform, FR_Transform;
    /// <summary>
    /// All rear meshes spin at the RR collider's rpm; RL's rpm is never read for visuals.
    /// </summary>
    public Transform[] RearWheel_Transforms;
    [HideInInspector]
    public bool seatBelt, carON;
    public float steerAngle; //Angle of wheel

    /// <summary>
    /// CurrentSpeed is signed, so the reverse branch compares it with ReverseTopSpeed directly, and
    /// forward driving compares it with TopSpeed.
    /// </summary>
    public float TopSpeed, ReverseTopSpeed;
    public float CurrentSpeed; //Holds vehicle speed
    public float BrakeTorque; //Torque to be applied at time of braking
    public float AccelerationTorque; //Torque to be applied at time of acceleration

    //Buttons required in game
    GUITexture AccTexture, AccTouchedTexture, BrakeTexture, BrakeTouchedTexture, PauseT, gearT, seatBeltOFF_T, seatBeltON_T, carOFF_T, carON_T;
    GUITexture dashBoard_T, Camera_T, Horn_T, Power_T, PowerOn_T;

    Texture2D truckHealthTex, gearHandleTex;

    float truckHealthTexWidth; //Indicates maximum truck health

    [HideInInspector]
    public bool allowSeatBelt, allowPause;

    [HideInInspector]
    public bool trafficLightCrossed, offRoad;

    /// <summary>
    /// Set only by the gear animation in Update, when the lever reaches one end of its travel.
    /// </summary>
    public bool reverse = false;
    private Texture GPBG, LCBG;
    /// <summary>
    /// Blocks the accelerator and gear lever, but not the brake.
    /// </summary>
    public bool DisableButtons;

    /// <summary>
    /// Static, so every instance shares it; Start clears it and the CarON button sets it, which
    /// starts the timer.
    /// </summary>
    public static bool started = false;
    private int marks = 0;

    //Audio
    private AudioClip click, back, CarCrash, carEngineFX, brakeFX, startUpFX, marksAddFX, marksSubFX;
    private GameObject playerAudio;

    private Behaviour haloLight1, haloLight2; //Car halo lights
    /// <summary>
    /// gearValPositive picks the direction of the next lever move, and moveGear marks that the move
    /// is under way.
    /// </summary>
    private bool positive = false, truckHealthLerp = false, gearValPositive =false, levelClearAd = false, gameOverAd = false, moveGear = false;
    private bool zeroHealth = false;

    //On Screen Steering Wheel
    public float SteerMaxAngle = 500;
    /// <summary>
    /// Offset from the drawn rect's center used as the rotation pivot in OnGUI.
    /// </summary>
    public Vector2 steeringWheelPivotPos = Vector2.zero;

    /// <summary>
    /// Degrees per second the wheel returns toward centre once released; Start overwrites the
    /// inspector value with 600.
    /// </summary>
    public float WheelBackSpeed = 200;
    public float SteerWheelSize;
    public bool WheelTouched = false;

    public Texture2D steeringWheelTexture;

    /// <summary>
    /// On-screen wheel rotation in degrees, clamped to ±SteerMaxAngle; divided by 20 to get the
    /// collider steer angle.
    /// </summary>
    float SteerWheelAngle = 0;
    /// <summary>
    /// SteerWheelRect is where the wheel is drawn; SteerWheelRect2 is a slightly larger, higher
    /// grab area, both in GUI coordinates with y pointing down.
    /// </summary>
    Rect SteerWheelRect, SteerWheelRect2;
    Vector2 SteerWheelCenter;
    /// <summary>
    /// Unsigned angle of the steering finger in the previous frame, so each frame adds only the
    /// change.
    /// </summary>
    float SteerWheelTempAngle;
    float offRoadTimer = 0;

    Vector2 touchPos;
    /// <summary>
    /// fingerId of the finger holding the steering wheel; other fingers are ignored while
    /// WheelTouched is set.
    /// </summary>
    int touchId = -1;

    string levelTime;
    private bool LevelCompleted = false, GameOver = false, levelClear = false;
    private bool nextLevelUnlocked = false;
    GameObject Buttons;
    private string carSpeed;
    private string levelGrade;
    private bool powerMode = false;

    /// <summary>
    /// truckHealth runs from 100 down to 0. gearVal is 1 in forward gear and 0 in reverse, with
    /// values in between while the lever moves.
    /// </summary>
    float truckHealth = 100, val = 1, gearVal;
    float initialWheelSteerAngleFL, initialWheelSteerAngleFR;
    /// <summary>
    /// Goes from 0 back to 1 after a hit and sets the green and blue channels of
    /// truckHealthTexColor, fading it from red to white.
    /// </summary>
    float truckHealthVal = 0;
    Color truckHealthTexColor, normalColor;
    
    bool GamePaused = false;
	// Use this for initialization
	void Start ()
	{
        powerMode = false;
        levelClearAd = false;
        gameOverAd = false;        
        // The car can't move until EngineStartSound removes these constraints after the CarON
        // button is pressed.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

        mainCanvas = GameObject.Find("Canvas");
        // The child lookups below depend on the prefab having children with exactly these names.
        Buttons = Instantiate(Resources.Load("Buttons", typeof(GameObject))) as GameObject;
        if(Buttons == null)
        {
            Debug.Log("No Button");
        }

        AccTexture = Buttons.transform.FindChild("Acc").GetComponent<GUITexture>();
        AccTouchedTexture = Buttons.transform.FindChild("AccTouched").GetComponent<GUITexture>();

        BrakeTexture = Buttons.transform.FindChild("Brake").GetComponent<GUITexture>();
        BrakeTouchedTexture = Buttons.transform.FindChild("BrakeTouched").GetComponent<GUITexture>();

        PauseT = Buttons.transform.FindChild("Pause").GetComponent<GUITexture>();
        gearT = Buttons.transform.FindChild("Gear").GetComponent<GUITexture>();

        seatBeltON_T = Buttons.transform.FindChild("SeatBeltON").GetComponent<GUITexture>();
        seatBeltOFF_T = Buttons.transform.FindChild("SeatBeltOFF").GetComponent<GUITexture>();

            Camera_T = Buttons.transform.FindChild("Camera").GetComponent<GUITexture>();

        carON_T = Buttons.transform.FindChild("CarON").GetComponent<GUITexture>();

        Horn_T = Buttons.transform.FindChild("Horn").GetComponent<GUITexture>();
        Power_T = Buttons.transform.FindChild("PowerModeOff").GetComponent<GUITexture>();
        PowerOn_T = Buttons.transform.FindChild("PowerModeOn").GetComponent<GUITexture>();

        GPBG = Resources.Load("bgGP", typeof(Texture)) as Texture;
        LCBG = Resources.Load("bgLC", typeof(Texture)) as Texture;
        truckHealthTex = Resources.Load("redcolor", typeof(Texture2D)) as Texture2D;
        gearHandleTex = Resources.Load("GearHandleTex", typeof(Texture2D)) as Texture2D;

        click = Resources.Load("Sounds/Click", typeof(AudioClip)) as AudioClip;
        back = Resources.Load("Sounds/Back", typeof(AudioClip)) as AudioClip;

        carEngineFX = Resources.Load("Evnolor Sounds/Cat_EngineSound", typeof(AudioClip)) as AudioClip;
        brakeFX = Resources.Load("Evnolor Sounds/brakes", typeof(AudioClip)) as AudioClip;
        startUpFX = Resources.Load("Evnolor Sounds/EngineStart", typeof(AudioClip)) as AudioClip;

        marksAddFX = Resources.Load("Sounds/MarksAdd", typeof(AudioClip)) as AudioClip;
        marksSubFX = Resources.Load("Sounds/MarksSubtract", typeof(AudioClip)) as AudioClip;
        CarCrash = Resources.Load("Sounds/CarCrash", typeof(AudioClip)) as AudioClip;

        offRoad = false;
        trafficLightCrossed = false;
        nextLevelUnlocked = false;
        allowSeatBelt = false;
        allowPause = false;
        gearValPositive = false;
        moveGear = false;

        seatBelt = false;
        carON = false;
        LevelCompleted = false;

        // Halo is fetched by its type name and switched through Behaviour.enabled to turn the
        // brake glow on and off.
        haloLight1 = halo1.GetComponent("Halo") as Behaviour;
        haloLight2 = halo2.GetComponent("Halo") as Behaviour;

        seatBeltON_T.gameObject.SetActive(seatBelt);
        seatBeltOFF_T.gameObject.SetActive(!seatBelt);
        carON_T.gameObject.SetActive(true);


        // Integer arithmetic, so at a width of 1920 this gives 1920*25/1000 = 48 and the remainder
        // is dropped.
        marksStyle.fontSize = Screen.width * 25 / 1000;
        timerStyle.fontSize = Screen.width * 40 / 1000;
        speedStyle.fontSize = Screen.width * 50 / 1000;
        pauseStyle.fontSize = Screen.width * 50 / 1000;
        cameraStyle.fontSize = Screen.width * 65 / 1000;
        gamePauseStyle.fontSize = Screen.width * 100 / 1000;
        textStyle.fontSize = Screen.width * 35 / 1000;
        writingStyle.fontSize = Screen.width * 35 / 1000;
        gradeStyle.fontSize = Screen.width * 75 / 1000;
        
        reverse = false;
        marks = 0;
        gearVal = 1;
        WheelBackSpeed = 600;

        // Mesh steering is applied as an offset from these rest angles, so wheel models that start
        // rotated keep their orientation.
        initialWheelSteerAngleFL = FL_Transform.localEulerAngles.y;
        initialWheelSteerAngleFR = FR_Transform.localEulerAngles.y;
        val = 1;
        zeroHealth = false;
        DisableButtons = false;
        truckHealthTexWidth = 1;
        started = false;
        offRoadTimer = 0;
        levelClear = false;

        positive = false;
        truckHealthLerp = false;

        Time.timeScale = 1;
        
        truckHealth = 100;
        truckHealthVal = 0;

        truckHealthTexColor = new Color(1, 1, 1, 0.5f);
        normalColor = new Color(1, 1, 1, 1);

        carSpeed = "000";
        Time.timeScale = 1;

        Buttons.SetActive(true);
        DisableButtons = false;
        // Moves the centre of mass to 0.5 units up in local space and overrides the value computed
        // from the colliders.
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0.5f, 0);
        WheelTouched = false;
        // At 1920x1080 this is a 480 px square at (38.4, 594), sized from the width on both axes
        // so it stays square.
        SteerWheelRect = new Rect(Screen.width * 0.02f, Screen.height * 0.55f, Screen.width * 0.25f, Screen.width * 0.25f);
        SteerWheelRect2 = new Rect(0, Screen.height * 0.53f, Screen.width * 0.29f, Screen.width * 0.29f);

        // Touch positions have y pointing up, so the center's y is flipped; at 1920x1080 it comes
        // to (278.4, 246).
        SteerWheelCenter = new Vector2(SteerWheelRect.x + SteerWheelRect.width * 0.5f, Screen.height - SteerWheelRect.y - SteerWheelRect.height * 0.5f);
        SteerWheelAngle = 0;

        //Sound
        if (PlayerPrefs.GetString("Sound") == "FALSE")
        {
            AudioListener.volume = 0.0f;
        }
        else
        {
            AudioListener.volume = 1.0f;
        }
    }

    public void DestoryButtons ()
    {
        // Removes the button set instantiated in Start.
        Destroy(Buttons);
    }
    void Awake()
    {
        
    }
    void CheckNextLevel()
    {
        
    }

	// Update is called once per frame
	void Update ()
	{
        if(moveGear)
        {
            // Lerping toward 1.2 (or -0.2 below) overshoots the end stop, so the value crosses 1
            // (or 0) in a finite number of frames and is snapped there. From 1 the first step is 1
            // + (-0.2 - 1) * 0.06 = 0.928.
            if(gearValPositive)
            {
                gearVal = Mathf.Lerp(gearVal, 1.2f, 0.06f);
                if (gearVal >= 1)
                {
                    gearVal = 1;
                    gearValPositive = false;
                    reverse = false;
                    moveGear = false;
                }
            }
            else
            {
                gearVal = Mathf.Lerp(gearVal, -0.2f, 0.06f);
                if (gearVal <= 0)
                {
                    gearVal = 0;
                    // Reaching 0 selects reverse and arms the next tap to move back to forward.
                    gearValPositive = true;
                    reverse = true;
                    moveGear = false;
                }
            }
            
        }
  
        if (truckHealthLerp)
        {
            // Eases toward 1.2 by 1% of the gap per frame and snaps at 1, the same overshoot idea
            // as the gear lever.
            truckHealthVal = Mathf.Lerp(truckHealthVal, 1.2f, 0.01f);
            if (truckHealthVal >= 1)
            {
                truckHealthLerp = false;
                truckHealthVal = 1;
            }
            truckHealthTexColor = new Color(1, truckHealthVal, truckHealthVal, 0.5f);
        }

        // Whenever the button set is found inactive it is switched back on here.
        if(Buttons.activeInHierarchy == false)
        {
            Buttons.SetActive(true);
        }
        if (CurrentSpeed < 0)
        {
            CurrentSpeed *= -1;
        }

        // The timer starts when the engine starts and freezes after level_complete sets
        // levelClear.
        if (!levelClear && started == true)
        {
            GoalTimer -= Time.deltaTime;
        }

        mins = (int)(GoalTimer / 60);
        secs = (int)(GoalTimer % 60);
        // With GoalTimer = 125.37 this gives mins 2, secs 5, frac about 37, shown as "02:05:37";
        // (int) truncates toward zero.
        frac = (int)(GoalTimer * 100 % 100);
        levelTime = string.Format("{0:00}:{1:00}:{2:00}", mins, secs, frac);

        #region truckStuff
        // Recomputed from the front-left wheel's rpm and keeps its sign, negative when rolling
        // backward; the Abs above doesn't carry into this value. With radius 0.5 and rpm 300:
        // 6*0.5*300*60/1000 = 54.
        CurrentSpeed = 6 * FL.radius * FL.rpm * 60 / 1000;
        CurrentSpeed = Mathf.Round(CurrentSpeed);
        carSpeed = Mathf.Abs(CurrentSpeed).ToString("000");
        // With the default SteerMaxAngle of 500 the colliders steer at most 25 degrees. The meshes
        // turn 1.75 times as far, up to 43.75.
        steerAngle = SteerWheelAngle / 20;
        FL.steerAngle = steerAngle;
        FR.steerAngle = steerAngle;

        // rpm/60*360 is degrees per second; at 120 rpm and a 0.02 s frame the mesh turns 14.4
        // degrees.
        FR_Transform.Rotate((FR.rpm / 60f * 360f) * Time.deltaTime, 0, 0);
        FL_Transform.Rotate((FL.rpm / 60f * 360f) * Time.deltaTime, 0, 0);
        
        for (int i = 0, iLength = RearWheel_Transforms.Length; i < iLength; i++)
        {
            RearWheel_Transforms[i].Rotate((RR.rpm / 60f * 360f) * Time.deltaTime, 0, 0);

        }


        // Only y is replaced, so the rolling rotation on x from the lines above is kept.
        FR_Transform.localEulerAngles = new Vector3(FR_Transform.localEulerAngles.x, initialWheelSteerAngleFR + steerAngle * 1.75f, FR_Transform.localEulerAngles.z);
        FL_Transform.localEulerAngles = new Vector3(FL_Transform.localEulerAngles.x, initialWheelSteerAngleFL + steerAngle * 1.75f, FL_Transform.localEulerAngles.z);

        #endregion truckStuff

        /*Check to see what button is being touched*/
        #region Buttons Check

        if (Input.touchCount == 0)
        {
            // With no finger on screen the car coasts against light drag: with BrakeTorque 1000
            // that is 100 below TopSpeed and 500 above, which pulls it back under the limit.
            FL.motorTorque = 0;
            FR.motorTorque = 0;
            RL.motorTorque = 0;
            RR.motorTorque = 0;
            if (CurrentSpeed < TopSpeed)
            {
                FL.brakeTorque = BrakeTorque / 10;
                FR.brakeTorque = BrakeTorque / 10;
                RL.brakeTorque = BrakeTorque / 10;
                RR.brakeTorque = BrakeTorque / 10;
            }
            else
            {
                FL.brakeTorque = BrakeTorque / 2;
                FR.brakeTorque = BrakeTorque / 2;
                RL.brakeTorque = BrakeTorque / 2;
                RR.brakeTorque = BrakeTorque / 2;
            }

            haloLight1.enabled = false;
            haloLight2.enabled = false;
        }

        // Every active touch is tested against every button, so several fingers can press
        // different controls in the same frame.
        foreach (var touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (PauseT.HitTest(touch.position))
                {
                    Buttons.SetActive(false);
                }

                if (Horn_T.HitTest(touch.position))
                {
                }

                if (gearT.HitTest(touch.position) && !DisableButtons)
                {
                    // Taps are accepted only when the lever rests exactly at an end, because the
                    // animation snaps to 1 or 0, so a tap mid-move is ignored.
                    if(gearVal == 1 || gearVal == 0)
                    {
                        moveGear = true;
                    }
                }
            }

            // Throttle acts only while the finger is held still; a sliding finger neither
            // accelerates nor resets the drag.
            if (touch.phase == TouchPhase.Stationary)
            {
                if (AccTexture.HitTest(touch.position) || AccTouchedTexture.HitTest(touch.position))
                {
                    if (!DisableButtons && carON)
                    {
                        if(AccTexture.gameObject.activeInHierarchy)
                        {
                            AccTexture.gameObject.SetActive(false);
                            AccTouchedTexture.gameObject.SetActive(true);
                        }
                        if (CurrentSpeed <= TopSpeed && !reverse)
                        {
                            // Torque grows with the gap to TopSpeed. With TopSpeed 80, speed 30,
                            // AccelerationTorque 5000 and fixedDeltaTime 0.02 each wheel gets
                            // (50/10 + 1) * 5000 * 0.02 = 600. powerMode multiplies this by 10 at
                            // 20 or below.
                            float powerFactor = (Mathf.Abs((TopSpeed - CurrentSpeed) / 10) + 1);
                            int Multi = 1;
                            if(CurrentSpeed <= 20f && powerMode)
                            {
                                Multi = 10;
                            }
                            float Throttle = 1;
                            FL.motorTorque = Multi * powerFactor * Throttle * AccelerationTorque * Time.fixedDeltaTime;
                            FR.motorTorque = Multi * powerFactor * Throttle * AccelerationTorque * Time.fixedDeltaTime;
                            RL.motorTorque = Multi * powerFactor * Throttle * AccelerationTorque * Time.fixedDeltaTime;
                            RR.motorTorque = Multi * powerFactor * Throttle * AccelerationTorque * Time.fixedDeltaTime;
                            FL.brakeTorque = 0;
                            FR.brakeTorque = 0;
                            RL.brakeTorque = 0;
                            RR.brakeTorque = 0;


                        }
                        else if ((CurrentSpeed - TopSpeed) > 0 && !reverse)
                        {
                            FL.brakeTorque = BrakeTorque;
                            FR.brakeTorque = BrakeTorque;
                            RL.brakeTorque = BrakeTorque;
                            RR.brakeTorque = BrakeTorque;
                        }
                        else if (CurrentSpeed >= ReverseTopSpeed && reverse)
                        {
                            // Works out to |CurrentSpeed - ReverseTopSpeed|/10 + 1. If
                            // ReverseTopSpeed is set to -20 and the speed is -5, this gives 2.5,
                            // and the torque is negated to drive backward.
                            float powerFactor = (Mathf.Abs((-1 * ReverseTopSpeed - -1*CurrentSpeed) / 10) + 1);
                            int Multi = 1;
                            // A negative speed always satisfies the 20 limit, so powerMode gives
                            // the ×3 boost throughout reverse.
                            if (CurrentSpeed <= 20f && powerMode)
                            {
                                Multi = 3;
                            }
                            float Throttle = 1;
                            FL.motorTorque = -Multi * powerFactor * Throttle * (AccelerationTorque) * Time.fixedDeltaTime;
                            FR.motorTorque = -Multi * powerFactor * Throttle * (AccelerationTorque) * Time.fixedDeltaTime;
                            RL.motorTorque = -Multi * powerFactor * Throttle * (AccelerationTorque) * Time.fixedDeltaTime;
                            RR.motorTorque = -Multi * powerFactor * Throttle * (AccelerationTorque) * Time.fixedDeltaTime;

                        FL.brakeTorque = 0;
                            FR.brakeTorque = 0;
                            RL.brakeTorque = 0;
                            RR.brakeTorque = 0;
                        }
                        else
                        {
                            // Motor torque is removed but brake torque keeps whatever it last
                            // held.
                            FL.motorTorque = 0;
                            FR.motorTorque = 0;
                            RL.motorTorque = 0;
                            RR.motorTorque = 0;
                        }
                        // Rolling against the selected gear gets full brake, which overrides the
                        // zero set just above in the same frame.
                        if(CurrentSpeed < 0 && !reverse)
                        {
                            FL.brakeTorque = BrakeTorque;
                            FR.brakeTorque = BrakeTorque;
                            RL.brakeTorque = BrakeTorque;
                            RR.brakeTorque = BrakeTorque;
                        }
                        else if(CurrentSpeed > 0 && reverse)
                        {
                            FL.brakeTorque = BrakeTorque;
                            FR.brakeTorque = BrakeTorque;
                            RL.brakeTorque = BrakeTorque;
                            RR.brakeTorque = BrakeTorque;
                        }
                    }
                }
            }

            if (touch.phase == TouchPhase.Ended)
            {
                if (AccTexture.HitTest(touch.position) || AccTouchedTexture.HitTest(touch.position))
                {
                    if(AccTouchedTexture.gameObject.activeInHierarchy)
                    {
                        AccTouchedTexture.gameObject.SetActive(false);
                        AccTexture.gameObject.SetActive(true);
                    }
                    // Releasing the accelerator leaves a drag of one fifth of BrakeTorque until
                    // another control changes it.
                    FL.motorTorque = 0;
                    FR.motorTorque = 0;
                    RL.motorTorque = 0;
                    RR.motorTorque = 0;
                    FL.brakeTorque = BrakeTorque/5;
                    FR.brakeTorque = BrakeTorque/5;
                    RL.brakeTorque = BrakeTorque/5;
                    RR.brakeTorque = BrakeTorque/5;
                }
            }

            // Evaluated after the accelerator, so with both held the brake torque wins but the
            // motor torque set above stays.
            if (touch.phase == TouchPhase.Stationary)
            {
                if (BrakeTexture.HitTest(touch.position) || BrakeTouchedTexture.HitTest(touch.position))
                {
                    if (carON)
                    {
                        if(BrakeTexture.gameObject.activeInHierarchy)
                        {
                            BrakeTexture.gameObject.SetActive(false);
                            BrakeTouchedTexture.gameObject.SetActive(true);
                        }
                        // Unlike the accelerator this ignores DisableButtons and only requires the
                        // engine to be on.
                        FL.brakeTorque = BrakeTorque;
                        FR.brakeTorque = BrakeTorque;
                        RL.brakeTorque = BrakeTorque;
                        RR.brakeTorque = BrakeTorque;

                        haloLight1.enabled = true;
                        haloLight2.enabled = true;
                    }
                }
                
            }

            if (touch.phase == TouchPhase.Ended)
            {
                if (BrakeTexture.HitTest(touch.position) || BrakeTouchedTexture.HitTest(touch.position))
                {
                    if(BrakeTouchedTexture.gameObject.activeInHierarchy)
                    {
                        BrakeTouchedTexture.gameObject.SetActive(false);
                        BrakeTexture.gameObject.SetActive(true);
                    }
                    // Releasing the brake clears all brake torque, including any coasting drag set
                    // earlier in the frame.
                    FL.brakeTorque = 0;
                    FR.brakeTorque = 0;
                    RL.brakeTorque = 0;
                    RR.brakeTorque = 0;

                    haloLight1.enabled = false;
                    haloLight2.enabled = false;
                }
            }

            if (touch.phase == TouchPhase.Ended && carON_T.HitTest(touch.position))
            {
                // Runs once per engine start: sets started and unfreezes the Rigidbody before
                // carON becomes true.
                if(carON == false)
                {
                    started = true;
                    EngineStartSound();
                }
                carON = true;
                carON_T.gameObject.SetActive(false);

            }

            if (touch.phase == TouchPhase.Ended && Camera_T.HitTest(touch.position))
            {

            }

            // Branching on the current mode means one touch end toggles powerMode once, swapping
            // which of the two textures is visible.
            if(!powerMode)
            {
                if (touch.phase == TouchPhase.Ended && Power_T.HitTest(touch.position))
                {
                    powerMode = !powerMode;
                    Power_T.gameObject.SetActive(false);
                    PowerOn_T.gameObject.SetActive(true);
                }
            }
            else
            {
                if (touch.phase == TouchPhase.Ended && PowerOn_T.HitTest(touch.position))
                {
                    powerMode = !powerMode;
                    Power_T.gameObject.SetActive(true);
                    PowerOn_T.gameObject.SetActive(false);
                }
            }
        }

        #endregion Buttons Check

        #region OnScreenSteerWheel
        if (WheelTouched)
        {
            // Tracks only the finger that grabbed the wheel; when it lifts or is cancelled, the
            // return-to-centre branch takes over next frame.
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    touchPos = touch.position;
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        WheelTouched = false;
                }

            }
            // Vector2.Angle is unsigned (0 to 180 from straight up), so the left/right test below
            // gives the sign. Moving a right-side finger from 30 to 50 degrees adds 20.
            float TargetAngle = Vector2.Angle(Vector2.up, touchPos - SteerWheelCenter);

            // A 20 px dead zone around the centre, where the angle changes sharply.
            if (Vector2.Distance(touchPos, SteerWheelCenter) > 20)
            {
                if (touchPos.x > SteerWheelCenter.x)
                {
                    SteerWheelAngle += TargetAngle - SteerWheelTempAngle;
                }
                else
                {
                    SteerWheelAngle -= TargetAngle - SteerWheelTempAngle;
                }
            }

            if (SteerWheelAngle > SteerMaxAngle)
            {
                SteerWheelAngle = SteerMaxAngle;
            }
            else if (SteerWheelAngle < -SteerMaxAngle)
            {
                SteerWheelAngle = -SteerMaxAngle;
            }

            // Saved even inside the dead zone, so steering resumes from the new angle without a
            // jump.
            SteerWheelTempAngle = TargetAngle;
        }

        /*Normal Wheel Movement*/
            else
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
                {
                    // Touch y is flipped into GUI coordinates to test the grab rect, but the start
                    // angle is measured in touch coordinates against SteerWheelCenter.
                    if (SteerWheelRect2.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    {
                        WheelTouched = true;

                        SteerWheelTempAngle = Vector2.Angle(Vector2.up, touch.position - SteerWheelCenter);
                        touchId = touch.fingerId;
                    }
                }

            }

            if (!Mathf.Approximately(0, SteerWheelAngle))
            {
                // At 600 degrees/s and 60 fps each frame removes 10; a remaining angle of 5 snaps
                // straight to 0 instead of overshooting.
                float deltaAngle = WheelBackSpeed * Time.deltaTime;

                if (Mathf.Abs(deltaAngle) > Mathf.Abs(SteerWheelAngle))
                {
                    SteerWheelAngle = 0;
                }
                else if (SteerWheelAngle > 0)
                {
                    SteerWheelAngle -= deltaAngle;
                }
                else
                {
                    SteerWheelAngle += deltaAngle;
                }
            }
        }
        #endregion OnScreenSteerWheel
	}

    void CallGameOver()
    {
        
    }

    void EngineStartSound()
    {
        if (carON)
        {
        }
        // Removes the FreezeAll set in Start so physics can move the car.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }

	void OnCollisionEnter (Collision box)
	{
        if (box.gameObject.tag != "IgnoreCollision")
        {
            // Every hit not tagged IgnoreCollision costs 15 health: six hits leave 10 and the
            // seventh is clamped from -5 to 0.
            truckHealth -= 15f;
            if (box.gameObject.tag == "trafficCar")
            {
            }
            else if ((box.gameObject.tag == "RoadBarrier"))
            {
            }
            else
            {
                // The red fade restarts only for untagged-class hits, yet truckHealthVal is reset
                // for every counted hit.
                truckHealthLerp = true;
            }
            truckHealthVal = 0;

            if (truckHealth < 0)
            {
                truckHealth = 0;
            }

        }
    }

    void OnTriggerExit(Collider other)
    {
        // The message isn't raised while the off-road flag is up, so only one of the two shows at
        // a time, and each lasts 3 seconds.
        if (other.gameObject.tag == "TrafficLight" && !trafficLightCrossed && !offRoad)
        {
            trafficLightCrossed = true;
            Invoke("DisableTrafficMsg", 3f);
        }
    }

    void DisableTrafficMsg()
    {
        trafficLightCrossed = false;
    }

    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.name == "Sidewalk2_TurnA" || other.gameObject.name == "Terrain")
        {
            // Runs in the physics step, where Time.deltaTime is the fixed step. The timer isn't
            // cleared on leaving, so separate contacts add up toward 5 s.
            offRoadTimer += Time.deltaTime;
            if (offRoadTimer >= 5)
            {
                if (!trafficLightCrossed && !offRoad)
                {
                    offRoad = true;
                    Invoke("DisableOffRoadTexture", 3f);
                }
                // Reset every 5 s even when the flag is already raised, so a long stay raises it
                // again after it clears.
                offRoadTimer = 0;
            }
        }
    }

    void DisableOffRoadTexture()
    {
        offRoad = false;
    }

    public void addMarks(int mks)
    {
        marks += mks;

        //Assigning position to marks (Since it will be displayed in worldspace)
        Vector3 pos = new Vector3(mainCanvas.transform.position.x + marksDisplay.GetComponent<RectTransform>().rect.width / 2,
            mainCanvas.transform.position.y + (marksDisplay.GetComponent<RectTransform>().rect.height * 1.5f), mainCanvas.transform.position.z);
        Text newText = Instantiate(marksDisplay, pos, mainCanvas.transform.rotation) as Text;
        newText.text = "+" + mks;
        newText.color = Color.green;
        newText.transform.parent = mainCanvas.transform;
        // The popup removes itself after 2 seconds; the total in marks is kept.
        Destroy(newText.gameObject, 2);
    }

    public void adjustMarks(int mks)
    {
        // Changes the total with no popup.
        marks += mks;
    }
    void OnGUI()
    {
        GUI.color = normalColor;
        // The lever's top is at 0.375 of the screen height when gearVal is 1 and 0.45 when 0, so
        // it drops while shifting to reverse.
        GUI.DrawTexture(new Rect(Screen.width * 0.907f, Screen.height * 0.45f - Screen.height * 0.075f * gearVal, Screen.width * 0.0375f, Screen.height * 0.075f), gearHandleTex);
        GUI.depth = -2;
        GUI.skin = skin;
        

        // The matrix is saved and restored so the rotation applies only to the steering wheel
        // texture.
        Matrix4x4 matrix = GUI.matrix;

        GUIUtility.RotateAroundPivot(SteerWheelAngle, SteerWheelRect.center + steeringWheelPivotPos);
        GUI.DrawTexture(SteerWheelRect, steeringWheelTexture);
        GUI.matrix = matrix;

    }

    /*==Scene Changes==*/
    public void level_complete()
    {         
        levelClear = true;
        CheckNextLevel();
        // On Level_10, 50 or more marks stores GameComplete as "TRUE" in PlayerPrefs.
        if (Application.loadedLevelName == "Level_10")
        {
            if (marks >= 50)
            {
                PlayerPrefs.SetString("GameComplete", "TRUE");
            }            
        }
        completeLevel();
    }

    void completeLevel()
    {
        // Skipped when zeroHealth is set, so no grade is computed then.
        if (!zeroHealth)
        {
            LevelCompleted = true;
            levelGrade = Grade();
            // 50 marks is the pass line: green from D upward, red for F.
            if (marks >= 50)
            {
                gradeStyle.normal.textColor = Color.green;
            }
            else
            {                
                gradeStyle.normal.textColor = Color.red;                
            }           
            if(levelClearAd)
            {
                
            }
        }
    }
    void ActivateButtons()
    {
        Buttons.SetActive(true);
    }
    String Grade()
    {
        String grade = String.Empty;

        // The bands cover every integer, negatives included, so the result is never empty; 75
        // marks gives "B".
        if(marks >= 90)
        {
            grade = "A1";
        }
        else if(marks >= 80 && marks < 90)
        {
            grade = "A";
        }
        else if (marks >= 70 && marks < 80)
        {
            grade = "B";
        }
        else if (marks >= 60 && marks < 70)
        {
            grade = "C";
        }
        else if (marks >= 50 && marks < 60)
        {
            grade = "D";
        }
        else if (marks < 50)
        {
            grade = "F";
        }

        return grade;
    }
}
