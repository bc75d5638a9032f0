/*
 * Drives a player vehicle through one timed level. It reads keyboard, mouse and touch input for
 * throttle, brake, gear, ignition, horn, pause and an on-screen steering wheel, and turns that
 * input into WheelCollider motor torque, brake torque and steer angles. Awake instantiates the
 * "Buttons" prefab and loads textures and sounds from Resources; Start relies on those references
 * when it resets state and sizes fonts and wheel rectangles from the screen size. Each Update
 * derives speed from the front-left wheel's rpm, counts down GoalTimer and sets GameOver on
 * timeout or five seconds after health reaches zero. OnGUI draws the HUD and the pause, game over
 * and level complete menus, and these menus stop time through Time.timeScale. Flags are shared
 * with other scripts through PlayerPrefs keys and public static fields, and level_complete is the
 * public call that ends a level successfully.
 */
using UnityEngine;
using UnityEngine.UI;

public class bachate : MonoBehaviour
{	
	/// <summary>
	/// Set by level_complete. Once true, GoalTimer stops counting down and the timeout game over
	/// can no longer fire.
	/// </summary>
	private bool levelClear;
	/// <summary>
	/// Limit for SteerWheelAngle in degrees of on-screen wheel rotation. Because steerAngle is
	/// SteerWheelAngle/20, the value 500 caps touch steering at 25 degrees of wheel steer.
	/// </summary>
	public float SteerMaxAngle = 500f;
	/// <summary>
	/// Offset added to SteerWheelRect.center to form the pivot that OnGUI rotates the wheel texture
	/// around.
	/// </summary>
	public Vector2 steeringWheelPivotPos = Vector2.zero;
	public GUISkin skin;
	public GUIStyle marksStyle;
	public GUIStyle timerStyle;
	public GUIStyle speedStyle;
	public GUIStyle pauseStyle;
	public GUIStyle cameraStyle;
	public GUIStyle gamePauseStyle;
	public GUIStyle textStyle;
	public GUIStyle writingStyle;
	public GUIStyle gradeStyle;

	/// <summary>
	/// The Halo components on these two objects are switched on while braking and off on release.
	/// </summary>
	public GameObject halo1;
	public GameObject halo2;
	Behaviour haloLight1;
	Behaviour haloLight2;

	/// <summary>
	/// smoke starts emitting once health reaches zero; rearSmoke emits while the engine is on and
	/// speed is in range.
	/// </summary>
	public ParticleEmitter smoke;
	public ParticleEmitter rearSmoke;
	/// <summary>
	/// FL also supplies the rpm that CurrentSpeed is computed from each frame.
	/// </summary>
	public WheelCollider FL;
	public WheelCollider FR;
	public WheelCollider RL;
	public WheelCollider RR;
	public Text marksDisplay;
	public GameObject mainCanvas;

	/// <summary>
	/// Split out of GoalTimer every Update to build the levelTime string.
	/// </summary>
	private int mins;
	private int secs;
	private int frac;

	/// <summary>
	/// Seconds left in the level. It decreases only after started is set and before levelClear is
	/// set, and reaching zero or below triggers game over.
	/// </summary>
	public float GoalTimer;


	/// <summary>
	/// Allows the air brake sound to play once per brake press. Braking clears it, and releasing or
	/// touching the throttle sets it again.
	/// </summary>
	bool brake_bool=true;
	/// <summary>
	/// fingerId of the touch that grabbed the steering wheel. It stays -1 until a touch lands
	/// inside SteerWheelRect2.
	/// </summary>
	int touchId=-1;
	public Transform FL_Transform;
	public Transform FR_Transform;
	public Transform RL_Transform;
	public Transform RR_Transform;
	/// <summary>
	/// Applied to both front WheelColliders and, scaled by 1.75, to the front wheel meshes' yaw.
	/// </summary>
	public float steerAngle;
	Texture horn_texture;	
	public float ReverseTopSpeed;
	/// <summary>
	/// Recomputed and rounded from FL.rpm each Update. Its sign follows the wheel's rolling
	/// direction.
	/// </summary>
	public float CurrentSpeed;
	/// <summary>
	/// Static, so other scripts read the same value. Start sets it to 60.
	/// </summary>
	public static float TopSpeed;	
	/// <summary>
	/// These GUITextures point at children of the Buttons instance created in Awake.
	/// </summary>
	GUITexture AccTexture;
	GUITexture AccTouchedTexture;
	GUITexture BrakeTexture;
	GUITexture BrakeTouchedTexture;
	GUITexture PauseT;
	GUITexture gearT;
	GUITexture seatBeltOFF_T;
	GUITexture seatBeltON_T;
	GUITexture carOFF_T;
	GUITexture carON_T;
	GUITexture dashBoard_T;
	GUITexture horn_button;
	Texture2D truckHealthTex;
	Texture2D gearHandleTex;
	float truckHealthTexWidth;
	/// <summary>
	/// Set only when the gear animation finishes. True selects negative motor torque.
	/// </summary>
	bool reverse;
	bool area_bool;
	AudioClip click;
	AudioClip back;
	AudioClip CarCrash;
	AudioClip carEngineFX;
	AudioClip startUpFX;
	AudioClip marksAddFX;
	AudioClip marksSubFX;
	AudioClip air_brake;
	AudioClip enter_area;
	bool zeroHealth;
	public float SteerWheelSize;
	public Texture2D steeringWheelTexture;
	/// <summary>
	/// Accumulated rotation of the on-screen wheel in degrees. It is clamped to plus or minus
	/// SteerMaxAngle and eased back to zero while untouched.
	/// </summary>
	private float SteerWheelAngle;
	public bool WheelTouched;
	public static bool rotate_wheel_bool=false;
	/// <summary>
	/// Mirrors whether the latest speed is nonzero. The same value is also written to the
	/// "speed_check_bool" PlayerPrefs key.
	/// </summary>
	public static bool speed_check_bool=false;
	/// <summary>
	/// SteerWheelRect is where the wheel is drawn, and SteerWheelRect2 is the larger area that
	/// grabs a touch. Both use GUI coordinates with the origin at the top-left.
	/// </summary>
	private Rect SteerWheelRect;
	private Rect SteerWheelRectnew;
	private Rect SteerWheelRect2;
	
	/// <summary>
	/// Kept in screen coordinates with the origin at the bottom-left, because touch positions
	/// arrive in that space.
	/// </summary>
	private Vector2 SteerWheelCenter;
	/// <summary>
	/// Wheel angle measured in the previous frame. The difference from the current angle gives this
	/// frame's rotation.
	/// </summary>
	private float SteerWheelTempAngle;
	/// <summary>
	/// Counts throttle time while the seat belt is off and wraps back to zero at 10 seconds.
	/// </summary>
	private float offRoadTimer;
	private Vector2 touchPos;
	bool LevelCompleted;
	bool GameOver;
	GameObject Buttons;
	/// <summary>
	/// Health from 0 to 100. Update clamps it at 0 and smooths truckHealthTexWidth toward
	/// health/100.
	/// </summary>
	float truckHealth;	
	float val;
	/// <summary>
	/// Position of the gear handle, where 1 means forward and 0 means reverse. The moveGear
	/// animation moves it, and OnGUI uses it to place the handle texture.
	/// </summary>
	float gearVal;
	float initialWheelSteerAngleFL;
	float initialWheelSteerAngleFR;
	float truckHealthVal;
	Color truckHealthTexColor;
	Color normalColor;
	bool GamePaused,not_assign=false;
	[HideInInspector]
	public bool seatBelt;
	[HideInInspector]
	public bool carON;
	[HideInInspector]
	public bool allowSeatBelt;
	[HideInInspector]
	public bool allowPause;
	[HideInInspector]
	public bool trafficLightCrossed;
	[HideInInspector]
	public bool offRoad;
	Texture GPBG;
	Texture LCBG;
	Texture color_bg;
	public bool DisableButtons;
	public static bool started;	
	bool positive;
	bool truckHealthLerp;
	bool gearValPositive;
	bool levelClearAd;
	bool gameOverAd;
	bool level_clear_bool=false;
    bool level_gameover_bool=false;
	bool moveGear;
	bool nextLevelUnlocked;
	string levelTime;
	string carSpeed;
	string levelGrade;
	/// <summary>
	/// Score used for unlocking the next level and for the grade. Start resets it to 0.
	/// </summary>
	int marks;

	GameObject playerAudio;
		
	void Start () {
		// The cursor is hidden and locked during play. Update releases it when any menu state is
		// active.
		Screen.showCursor = false;
		Screen.lockCursor = true;
		TopSpeed=60.0f;
		not_assign = false;
		// Clears PlayerPrefs flags that other scripts read, so values left by a previous run do
		// not carry over.
		PlayerPrefs.SetInt ("horn_audio", 0);
		level_gameover_bool = false;
		level_clear_bool = false;
		PlayerPrefs.SetInt ("traila_drop", 0);
		speed_check_bool = false;
		PlayerPrefs.SetInt("reverse_bool",0);
		PlayerPrefs.SetInt("speed_check_bool",0);
		rotate_wheel_bool = false;
		levelClearAd=false;
		gameOverAd=false;

		// For scenes named Level_1 to Level_10, even numbers set gameOverAd and odd numbers set
		// levelClearAd. For example, Level_4 sets gameOverAd. Any other scene name leaves both
		// false.
		for(int i=1;i<=10;i++){
			if(Application.loadedLevelName=="Level_"+i.ToString()){
				if(i%2==0){
					gameOverAd=true;
				}
				else{
					levelClearAd=true;
				}
			}
		}
		offRoad=false;
		trafficLightCrossed=false;
		nextLevelUnlocked=false;
		// Awake runs before Start, so carEngineFX is already loaded when it is assigned here.
		audio.clip=carEngineFX;
		allowSeatBelt=false;
		allowPause=false;
		smoke.emit=false;
		gearValPositive=false;
		moveGear=false;
		rearSmoke.emit=false;
		seatBelt=false;
		carON=false;
		LevelCompleted=false;
		// The halo is fetched by its component type name and cast to Behaviour so it can be
		// toggled through enabled.
		haloLight1 = halo1.GetComponent("Halo") as Behaviour;
		haloLight2 = halo2.GetComponent("Halo") as Behaviour;
		haloLight1.enabled = false;
		haloLight2.enabled = false;

		// Shows exactly one icon from each ON/OFF pair, matching the current flag.
		seatBeltON_T.gameObject.SetActive(seatBelt);
		seatBeltOFF_T.gameObject.SetActive(!seatBelt);
		carON_T.gameObject.SetActive(carON);
		carOFF_T.gameObject.SetActive(!carON);
		
		// Font sizes are thousandths of the screen width in integer math. On a 1280-wide screen
		// marksStyle gets 25*1280/1000 = 32 and timerStyle gets 51200/1000 = 51.
		marksStyle.fontSize=Screen.width*25/1000;
		timerStyle.fontSize=Screen.width*40/1000;
		speedStyle.fontSize=Screen.width*50/1000;
		pauseStyle.fontSize=Screen.width*50/1000;
		cameraStyle.fontSize=Screen.width*65/1000;
		skin.customStyles[0].fontSize=Screen.width*45/1000;
		skin.customStyles[1].fontSize=Screen.width*45/1000;
		gamePauseStyle.fontSize=Screen.width*100/1000;
		textStyle.fontSize=Screen.width*35/1000;
		writingStyle.fontSize=Screen.width*35/1000;
		gradeStyle.fontSize=Screen.width*75/1000;
		reverse=false;
		marks=0;
		gearVal=1.0f;
		// Overrides both the field initializer of 200 and any inspector value with 600 degrees per
		// second.
		WheelBackSpeed=600;
		// Records the resting yaw of the front wheel meshes, so each frame sets the yaw to rest
		// plus steer instead of accumulating rotation.
		initialWheelSteerAngleFL=FL_Transform.localEulerAngles.y;
		initialWheelSteerAngleFR=FR_Transform.localEulerAngles.y;
		TopSpeed=60.0f;
		ReverseTopSpeed=-7;
		val=1.0f;
		zeroHealth=false;
		DisableButtons=false;
		truckHealthTexWidth=1.0f;
		started=false;
		offRoadTimer=0.0f;
		levelClear=false;
		positive=false;
		truckHealthLerp=false;
		Time.timeScale=1;
		truckHealth=100.0f;
		truckHealthVal=0.0f;
		truckHealthTexColor=new Color(1.0f,1.0f,1.0f,0.5f);
		normalColor=new Color(1.0f,1.0f,1.0f,1.0f);
		carSpeed="000";
		Time.timeScale=1;
		Buttons.SetActive(true);
		DisableButtons=false;
		// Places the rigidbody's center of mass at a fixed local point half a unit up, replacing
		// the one derived from the colliders.
		rigidbody.centerOfMass=new Vector3(0,0.5f,0);
		WheelTouched=false;
		// Example on a 1280x720 screen: SteerWheelRect is at (25.6, 396) with side 320, so
		// SteerWheelCenter becomes (185.6, 720-396-160) = (185.6, 164).
		SteerWheelRect=new Rect(Screen.width*0.02f,Screen.height*0.55f,Screen.width*0.25f,Screen.width*0.25f);
		SteerWheelRectnew=new Rect(Screen.width*0.12f,Screen.height*0.74f,Screen.width*0.05f,Screen.width*0.05f);
		SteerWheelRect2=new Rect(0,Screen.height*0.53f,Screen.width*0.29f,Screen.width*0.29f);
		// The y axis is flipped from GUI space to screen space so distances and angles can be
		// measured directly against touch positions.
		SteerWheelCenter=new Vector2(SteerWheelRect.x+SteerWheelRect.width*0.5f,Screen.height-SteerWheelRect.y-SteerWheelRect.height*0.5f);
		SteerWheelAngle=0f;
		// PlaySound depends on this child; a missing "CarAudio" child makes gameObject throw here.
		playerAudio = transform.FindChild ("CarAudio").gameObject;
		// A stored "FALSE" mutes all audio globally through AudioListener. Any other value,
		// including no key at all, plays at full volume.
		if (PlayerPrefs.GetString ("Sound") == "FALSE") {
			AudioListener.volume = 0f;
		} else {
			AudioListener.volume = 1f;
		}
	}
	
		/// <summary>
		/// Runs before Start. It creates a fresh copy of the Buttons prefab, so every GUITexture
		/// field refers to this copy and not to the asset.
		/// </summary>
		void Awake () {
		mainCanvas=GameObject.Find("Canvas");
		Buttons=Instantiate(Resources.Load("Buttons",typeof(GameObject))) as GameObject;	
		AccTexture=Buttons.transform.FindChild("Acc").GetComponent<GUITexture>();
		AccTouchedTexture=Buttons.transform.FindChild("AccTouched").GetComponent<GUITexture>();
		BrakeTexture=Buttons.transform.FindChild("Brake").GetComponent<GUITexture>();
		horn_button=Buttons.transform.FindChild("Horn").GetComponent<GUITexture>();
		BrakeTouchedTexture=Buttons.transform.FindChild("BrakeTouched").GetComponent<GUITexture>();
		PauseT=Buttons.transform.FindChild("Pause").GetComponent<GUITexture>();
		gearT=Buttons.transform.FindChild("Gear").GetComponent<GUITexture>();
		seatBeltON_T=Buttons.transform.FindChild("SeatBeltON").GetComponent<GUITexture>();
		seatBeltOFF_T=Buttons.transform.FindChild("SeatBeltOFF").GetComponent<GUITexture>();
		carON_T=Buttons.transform.FindChild("CarON").GetComponent<GUITexture>();
		carOFF_T=Buttons.transform.FindChild("CarOFF").GetComponent<GUITexture>();
		// Both the pause and the level complete backgrounds load the same "background" texture.
		GPBG=Resources.Load("background",typeof(Texture)) as Texture;
		LCBG=Resources.Load("background",typeof(Texture)) as Texture;
		color_bg=Resources.Load("color_bg",typeof(Texture)) as Texture;
		horn_texture = Resources.Load ("hornbutton", typeof(Texture)) as Texture;
		truckHealthTex 	=Resources.Load("redcolor",typeof(Texture2D)) as Texture2D; 
		gearHandleTex=Resources.Load("GearHandleTex",typeof(Texture2D)) as Texture2D;
		click=Resources.Load("Sounds/Click",typeof(AudioClip)) as AudioClip;
		back=Resources.Load("Sounds/Back",typeof(AudioClip)) as AudioClip;
		carEngineFX=Resources.Load("Sounds/Engine",typeof(AudioClip)) as AudioClip;
		startUpFX=Resources.Load("Sounds/EngineStart11",typeof(AudioClip)) as AudioClip;
		marksAddFX=Resources.Load("Sounds/MarksAdd",typeof(AudioClip)) as AudioClip;
		marksSubFX=Resources.Load("Sounds/MarksSubtract",typeof(AudioClip)) as AudioClip;
		CarCrash=Resources.Load("Sounds/truck_crash",typeof(AudioClip)) as AudioClip;
		air_brake=Resources.Load("Sounds/air_brake",typeof(AudioClip)) as AudioClip;
		enter_area=Resources.Load("Sounds/reached",typeof(AudioClip)) as AudioClip;
	}

 /// <summary>
 /// Plays one-shot clips on the CarAudio child's AudioSource, which is separate from this object's
 /// own source that holds the engine clip.
 /// </summary>
 public void PlaySound(AudioClip clip){
		playerAudio.audio.PlayOneShot (clip);
 }

	/// <summary>
	/// Scheduled through Invoke after the start-up sound. It starts the engine clip that Start
	/// assigned to this object's AudioSource.
	/// </summary>
	void PlayMyAudio(){
		audio.Play();
	}
	/// <summary>
	/// Checks only Level_1 to Level_9, because i stops below 10 and Level_10 has no next level. If
	/// the next level is already unlocked it only sets nextLevelUnlocked; otherwise marks above 50
	/// unlock it. For example, Level_3 with 51 marks writes UnlockedLevel4 = "TRUE", while exactly
	/// 50 does not.
	/// </summary>
	void CheckNextLevel(){
		for(int i=1;i<10;i++){
			if(Application.loadedLevelName=="Level_"+i.ToString()){
				if(PlayerPrefs.GetString("UnlockedLevel"+(i+1).ToString())=="TRUE"){
					nextLevelUnlocked=true;
				}
				else if(marks>50){
					PlayerPrefs.SetString("UnlockedLevel"+(i+1).ToString(),"TRUE");
					nextLevelUnlocked=true;
				}
			}
		}

	}
	void Update () {
		if(GameOver || GamePaused || LevelCompleted){
			Screen.showCursor = true;
			Screen.lockCursor = false;
		}

		// Another script raises the "enter_area" flag. The sound plays once and the flag is
		// cleared, so it does not repeat every frame.
		if (PlayerPrefs.GetInt ("enter_area") == 1) {
			audio.PlayOneShot (enter_area);
			PlayerPrefs.SetInt ("enter_area", 0);
		}
		// The handle lerps toward an overshoot target, 1.2 or -0.2, so it actually crosses 1 or 0
		// in a finite number of frames; a plain lerp to the endpoint would only approach it. For
		// example, starting from 1 toward -0.2, the first step reaches 1 + (-1.2)*0.06 = 0.928.
		if(moveGear){
			if(gearValPositive){
				gearVal=Mathf.Lerp(gearVal,1.2f,0.06f);
				// The handle snaps to exactly 1 or 0 because the gear press checks compare gearVal
				// with those values for equality.
				if(gearVal>=1.0f){
					gearVal=1.0f;
					gearValPositive=false;
					reverse=false;
					moveGear=false;
				}
			}
			else{
				gearVal=Mathf.Lerp(gearVal,-0.2f,0.06f);
				if(gearVal<=0.0f){
					gearVal=0.0f;
					gearValPositive=true;
					reverse=true;
					moveGear=false;
				}
			}
		}
		// Fades the health tint from red toward white by lerping truckHealthVal to 1.2 at 1% per
		// frame, then clamping it to 1.
		if(truckHealthLerp){
			truckHealthVal=Mathf.Lerp(truckHealthVal,1.2f,0.01f);
			if(truckHealthVal>=1.0f){
				truckHealthLerp=false;
				truckHealthVal=1.0f;
			}
			truckHealthTexColor=new Color(1.0f,truckHealthVal,truckHealthVal,0.5f);
		}
		
		// Uses the speed from the previous frame, since CurrentSpeed is recomputed further down.
		if(CurrentSpeed<=TopSpeed && CurrentSpeed >=-10 && carON){
			rearSmoke.emit=true;
			
		}
		else if(rearSmoke.emit){
			rearSmoke.emit=false;
		}
		// Hides the on-screen button prefab whenever any menu is showing.
		if(GameOver || GamePaused || LevelCompleted){
			if(Buttons.activeInHierarchy){
				Buttons.SetActive(false);
			}
		}

				if (truckHealth < 0) {
						truckHealth = 0;
				}
				truckHealthTexWidth = Mathf.Lerp (truckHealthTexWidth, truckHealth / 100.0f, 0.099999994f);

				// zeroHealth latches, so the five-second delayed game over is scheduled only once.
				if (truckHealth == 0 && !zeroHealth && !GameOver) {
						zeroHealth = true;
			if(!smoke.emit){
				smoke.emit=true;
			}
						Invoke ("CallGameOver", 5.0f);
				}
		// Publishes the travel direction from last frame's speed sign. CurrentSpeed is then made
		// non-negative for the zero check below, and it is recomputed from wheel rpm further down.
		if (CurrentSpeed < 0) {
			PlayerPrefs.SetInt("reverse_bool",1);
		}
		if (CurrentSpeed > 0) {
			PlayerPrefs.SetInt("reverse_bool",0);
		}
		if (CurrentSpeed < 0) {
			CurrentSpeed = -CurrentSpeed;
				}
		if (CurrentSpeed == 0) {
			PlayerPrefs.SetInt("speed_check_bool",0);
			speed_check_bool = false;
		}
		else {
			PlayerPrefs.SetInt("speed_check_bool",1);
			speed_check_bool = true;
		}

				if (!levelClear && started) {
			GoalTimer -= Time.deltaTime;
				}

		// Example: GoalTimer 75.437 gives mins 1, secs 15 and frac (7543.7 % 100) = 43, so
		// levelTime becomes "01:15:43".
		mins = (int)(GoalTimer / 60);
		secs = (int)(GoalTimer % 60);
		frac = (int)((GoalTimer * 100f) % 100f);
		levelTime=string.Format("{0:00}:{1:00}:{2:00}",mins,secs,frac);
		
				// Skipped when the health game over is already pending, so the two paths do not
				// overlap.
				if (GoalTimer <= 0 && !levelClear && !GameOver && !zeroHealth) {
						CallGameOver ();
				}
		// Example: radius 0.5 and rpm 300 give 6*0.5*300*60/1000 = 54, and rounding keeps 54.
		CurrentSpeed=6f*FL.radius*FL.rpm*60/1000;
		CurrentSpeed=Mathf.Round(CurrentSpeed);
		carSpeed=Mathf.Abs(CurrentSpeed).ToString("000");
		// The pitch is 0.75 at standstill and 1.75 at TopSpeed. For example, 30 of 60 gives 1.25.
		audio.pitch=Mathf.Abs(CurrentSpeed/TopSpeed)+0.75f;
		// The touch wheel maps at 20:1, so a SteerWheelAngle of 200 gives 10 degrees of steer.
		steerAngle=SteerWheelAngle/20.0f;
		// With no touches, the keyboard axis replaces touch steering. Full axis at 60 fps gives
		// about 500/60, roughly 8.3 degrees, so the result depends on frame rate.
		if(Input.touchCount==0)
		 {
			steerAngle=Input.GetAxis("Horizontal")*Time.deltaTime*500.0f;
		}
		// A gear press is accepted only while gearVal is at rest at 1 or 0, so a press during the
		// animation is ignored.
		if (Input.GetKeyDown(KeyCode.R) || (Input.GetMouseButtonDown (0) && gearT.HitTest (Input.mousePosition)) )
		{
			if(!DisableButtons){
				if(gearVal==1.0f || gearVal==0.0f){
					moveGear=true;
				}
			}
		}
		// Sets the "horn_audio" flag that another script reads. R triggers both this and the gear
		// toggle above.
		if ((Input.GetKeyDown(KeyCode.R) || (Input.GetMouseButton (0) && horn_button.HitTest (Input.mousePosition))) && !DisableButtons && carON) {
				PlayerPrefs.SetInt ("horn_audio", 1);
		}
		else if (Input.GetMouseButtonUp (0) && horn_button.HitTest (Input.mousePosition) ) {
			PlayerPrefs.SetInt ("horn_audio", 0);
		}
		// Throttle comes from the mouse held over either accelerator texture or from the W or Up
		// Arrow key. It acts only when buttons are enabled and the engine is on.
		if((Input.GetMouseButton(0)&& (AccTexture.HitTest(Input.mousePosition) || AccTouchedTexture.HitTest(Input.mousePosition) ) ) || (Input.GetKey(KeyCode.W)||Input.GetKey(KeyCode.UpArrow)))
		{
			if(!DisableButtons && carON){
			
			if(!seatBelt){
				offRoadTimer+=Time.deltaTime;
				if(offRoadTimer>=10.0f){
					offRoadTimer=0.0f;
				}
			}
		if(AccTexture.gameObject.activeInHierarchy){
						AccTexture.gameObject.SetActive(false);
						AccTouchedTexture.gameObject.SetActive(true);
				}
		// Forward torque is 400*fixedDeltaTime, which is 8 with the default step of 0.02, and
		// reverse uses the negative value. Outside both ranges torque drops to zero and the brakes
		// keep their previous values.
		if (CurrentSpeed<=TopSpeed && !reverse) {

					FL.motorTorque = 400f*Time.fixedDeltaTime;
					FR.motorTorque = 400f*Time.fixedDeltaTime;
					RL.motorTorque = 400f*Time.fixedDeltaTime;
					RR.motorTorque = 400f*Time.fixedDeltaTime;
					FL.brakeTorque = 0;
					FR.brakeTorque = 0;
					RL.brakeTorque = 0;
					RR.brakeTorque = 0;

		} else if (CurrentSpeed>= ReverseTopSpeed && reverse) {
					FL.motorTorque = -400f*Time.fixedDeltaTime;
					FR.motorTorque = -400f*Time.fixedDeltaTime;
					RL.motorTorque = -400f*Time.fixedDeltaTime;
					RR.motorTorque = -400f*Time.fixedDeltaTime;
					FL.brakeTorque = 0;
					FR.brakeTorque = 0;
					RL.brakeTorque = 0;
					RR.brakeTorque = 0;
				} else {
					FL.motorTorque = 0;
					FR.motorTorque = 0;
					RL.motorTorque = 0;
					RR.motorTorque = 0;
				}
		// When the wheels roll opposite to the selected gear, a brake torque of 50 is applied.
		if (CurrentSpeed<0 && !reverse) {
					FL.brakeTorque = 50;
					FR.brakeTorque = 50;
					RL.brakeTorque = 50;
					RR.brakeTorque = 50;
				}
				else if(CurrentSpeed>0 && reverse){
					FL.brakeTorque = 50;
					FR.brakeTorque = 50;
					RL.brakeTorque = 50;
					RR.brakeTorque = 50;

				}
		}
		}
		// A mouse release at or above TopSpeed in forward cuts torque and applies brake 20. This
		// check comes first, so the accelerator release branch below does not run in that frame.
		if(CurrentSpeed>=TopSpeed && !reverse && Input.GetMouseButtonUp(0))
		{
			print("Up mouse");
			FL.motorTorque = 0;
			FR.motorTorque = 0;
			RL.motorTorque = 0;
			RR.motorTorque = 0;
			FL.brakeTorque = 20;
			FR.brakeTorque = 20;
			RL.brakeTorque = 20;
			RR.brakeTorque = 20;
		}
		else if((Input.GetMouseButtonUp(0) && (AccTexture.HitTest(Input.mousePosition) || AccTouchedTexture.HitTest(Input.mousePosition) ) ) || (Input.GetKeyUp(KeyCode.W) ||Input.GetKeyUp(KeyCode.UpArrow)))
		{
			if(AccTouchedTexture.gameObject.activeInHierarchy){
						AccTouchedTexture.gameObject.SetActive(false);
						AccTexture.gameObject.SetActive(true);
				}
			brake_bool=true;
			FL.motorTorque = 0;
			FR.motorTorque = 0;
			RL.motorTorque = 0;
			RR.motorTorque = 0;
			FL.brakeTorque = 10;
			FR.brakeTorque = 10;
			RL.brakeTorque = 10;
			RR.brakeTorque = 10;
		}
		// Holding the brake applies 100 to every wheel and turns the halos on. The air brake sound
		// plays only on the first frame of the hold.
		if (((Input.GetMouseButton(0) && (BrakeTexture.HitTest(Input.mousePosition) || BrakeTouchedTexture.HitTest(Input.mousePosition))) || Input.GetKey(KeyCode.Space)) && carON) {
						if(BrakeTexture.gameObject.activeInHierarchy){
							BrakeTexture.gameObject.SetActive(false);
							BrakeTouchedTexture.gameObject.SetActive(true);
						}
				FL.brakeTorque = 100;
				FR.brakeTorque = 100;
				RL.brakeTorque = 100;
				RR.brakeTorque = 100;
				if(brake_bool){
					audio.PlayOneShot(air_brake);
						brake_bool=false;
					}
				haloLight1.enabled=true;
				haloLight2.enabled=true;
			
		}
		else if ((Input.GetMouseButtonUp(0) && (BrakeTexture.HitTest(Input.mousePosition) || BrakeTouchedTexture.HitTest(Input.mousePosition))) || Input.GetKeyUp(KeyCode.Space)) {
		if(BrakeTouchedTexture.gameObject.activeInHierarchy){
						BrakeTouchedTexture.gameObject.SetActive(false);
						BrakeTexture.gameObject.SetActive(true);
					}
			FL.brakeTorque = 0;
			FR.brakeTorque = 0;
			RL.brakeTorque = 0;
			RR.brakeTorque = 0;
			haloLight1.enabled=false;
			haloLight2.enabled=false;
		}
		if(Input.GetMouseButtonUp(0) && (seatBeltON_T.HitTest(Input.mousePosition) || seatBeltOFF_T.HitTest(Input.mousePosition))){
			if(allowSeatBelt){
			}
		}
		// The ignition toggles on a mouse release over either car icon or on Return. Starting sets
		// started and schedules the engine clip one second before the start-up clip ends; for
		// example, a 3 s clip starts the engine at 2 s. Stopping cancels a pending start.
		if(Input.GetMouseButtonUp(0) && (carON_T.HitTest(Input.mousePosition) || carOFF_T.HitTest(Input.mousePosition))||Input.GetKeyDown(KeyCode.Return)){
			if(!carON){
				started=true;
				PlaySound(startUpFX);
				Invoke("PlayMyAudio",startUpFX.length-1.0f);
			}
			else{
				CancelInvoke("PlayMyAudio");
				audio.Stop();
			}
			carON=!carON;
			carON_T.gameObject.SetActive(carON);
			carOFF_T.gameObject.SetActive(!carON);
		}
		// Only sets GamePaused here. OnGUI then stops time and draws the pause menu.
		if(Input.GetKeyDown(KeyCode.Escape) || (Input.GetMouseButtonUp(0) && PauseT.HitTest(Input.mousePosition))){
			PlayerPrefs.SetInt("music_on",1);
			print("paused");
			GamePaused=true;
		}
		FL.steerAngle=steerAngle;
		FR.steerAngle=steerAngle;
		
		// Each mesh spins rpm/60*360 degrees per second times the frame time, with the left side
		// turning in the opposite sign to the right.
		FR_Transform.Rotate(0f, 0f, (FR.rpm/60f)*360*Time.deltaTime);
		FL_Transform.Rotate(0f, 0f, -(FL.rpm/60f)*360*Time.deltaTime);
		RR_Transform.Rotate(0f, 0f, (RR.rpm/60f)*360*Time.deltaTime);
		RL_Transform.Rotate(0f, 0f, -(RL.rpm/60f)*360*Time.deltaTime);
		// The yaw is overwritten with the rest yaw plus steerAngle*1.75, while the x and z angles
		// keep the spin applied just above.
		FR_Transform.localEulerAngles=new Vector3(FR_Transform.localEulerAngles.x,initialWheelSteerAngleFR+steerAngle*1.75f,FR_Transform.localEulerAngles.z);	
		FL_Transform.localEulerAngles=new Vector3(FL_Transform.localEulerAngles.x,initialWheelSteerAngleFL+steerAngle*1.75f,FL_Transform.localEulerAngles.z);
		// The front-left mesh yaw is classed as right above 280, centre between 260 and 280, and
		// left below 260. A yaw of exactly 260 or 280 matches no branch and leaves the previous
		// flags unchanged.
		if(FL_Transform.localEulerAngles.y>280){
			
			PlayerPrefs.SetInt("right_side",1);
			PlayerPrefs.SetInt("left_side",0);
			PlayerPrefs.SetInt("centre_side",0);
		}
		else if(FL_Transform.localEulerAngles.y<280 && FL_Transform.localEulerAngles.y>260){
			PlayerPrefs.SetInt("right_side",0);
			PlayerPrefs.SetInt("left_side",0);
			PlayerPrefs.SetInt("centre_side",1);
		}else if(FL_Transform.localEulerAngles.y<260){
			
			PlayerPrefs.SetInt("right_side",0);
			PlayerPrefs.SetInt("left_side",1);
			PlayerPrefs.SetInt("centre_side",0);
		}
			//Touch Inputs only if available click by a player
		
	
		if(!zeroHealth && !GameOver && !LevelCompleted && !GamePaused && started){
			// Touch controls run only during active play, after the engine has been started once.
			foreach (Touch touch in Input.touches) {
			// A touch on the pause icon also needs allowPause. It additionally writes the "Pause"
			// flag and plays a click.
			if (touch.phase == TouchPhase.Began && PauseT.HitTest(touch.position) && !GameOver && !LevelCompleted && allowPause) {
						GamePaused=true;
						audio.PlayOneShot(click);
					PlayerPrefs.SetInt("Pause",1);
					print("paused");
						PlayerPrefs.SetInt("music_on",1);
					}
				if(touch.phase == TouchPhase.Began && gearT.HitTest(touch.position) && !DisableButtons){
					if(gearVal==1.0f || gearVal==0.0f){
						moveGear=true;
					}
				}
			// Throttle responds only to the Moved phase. A finger resting still reports
			// Stationary, matches neither branch, and leaves the torque set earlier in place.
			if (touch.phase == TouchPhase.Moved) {
				if(AccTexture.HitTest(touch.position) || AccTouchedTexture.HitTest(touch.position)){
					if(!DisableButtons && carON){
						
						if(!seatBelt){
							offRoadTimer+=Time.deltaTime;
							if(offRoadTimer>=10.0f){
								offRoadTimer=0.0f;
							}
						}
						
						if(AccTexture.gameObject.activeInHierarchy){
							AccTexture.gameObject.SetActive(false);
							AccTouchedTexture.gameObject.SetActive(true);
						}
						if (CurrentSpeed<=TopSpeed && !reverse) {
							FL.motorTorque = 400f*Time.fixedDeltaTime;
							FR.motorTorque = 400f*Time.fixedDeltaTime;
							RL.motorTorque = 400f*Time.fixedDeltaTime;
							RR.motorTorque = 400f*Time.fixedDeltaTime;
							FL.brakeTorque = 0;
							FR.brakeTorque = 0;
							RL.brakeTorque = 0;
							RR.brakeTorque = 0;
								
						}else if(CurrentSpeed > TopSpeed && !reverse){
							FL.motorTorque = 0;
							FR.motorTorque = 0;
							RL.motorTorque = 0;
							RR.motorTorque = 0;
							FL.brakeTorque = 10;
							FR.brakeTorque = 10;
							RL.brakeTorque = 10;
							RR.brakeTorque = 10;
						}
						else if (CurrentSpeed>= ReverseTopSpeed && reverse) {
							FL.motorTorque = -450f*Time.fixedDeltaTime;
							FR.motorTorque = -450f*Time.fixedDeltaTime;
							RL.motorTorque = -450f*Time.fixedDeltaTime;
							RR.motorTorque = -450f*Time.fixedDeltaTime;
							FL.brakeTorque = 0;
							FR.brakeTorque = 0;
							RL.brakeTorque = 0;
							RR.brakeTorque = 0;
						} else {
							FL.motorTorque = 0;
							FR.motorTorque = 0;
							RL.motorTorque = 0;
							RR.motorTorque = 0;
						}

						if (CurrentSpeed<0 && !reverse) {
							FL.brakeTorque = 50;
							FR.brakeTorque = 50;
							RL.brakeTorque = 50;
							RR.brakeTorque = 50;
						}
						else if(CurrentSpeed>0 && reverse){
							FL.brakeTorque = 50;
							FR.brakeTorque = 50;
							RL.brakeTorque = 50;
							RR.brakeTorque = 50;
						}
						brake_bool=true;
					}
				}
			}
			else if (touch.phase == TouchPhase.Ended) {
				if(AccTexture.HitTest(touch.position) || AccTouchedTexture.HitTest(touch.position)){
						if(AccTouchedTexture.gameObject.activeInHierarchy){
							AccTouchedTexture.gameObject.SetActive(false);
							AccTexture.gameObject.SetActive(true);
						}
						FL.motorTorque = 0;
						FR.motorTorque = 0;
						RL.motorTorque = 0;
						RR.motorTorque = 0;
						FL.brakeTorque = 10;
						FR.brakeTorque = 10;
						RL.brakeTorque = 10;
						RR.brakeTorque = 10;
				}
					}
			//Brake movement
			if (touch.phase == TouchPhase.Moved) {
				if(BrakeTexture.HitTest(touch.position) || BrakeTouchedTexture.HitTest(touch.position))
				{
					if(carON){
							if(BrakeTexture.gameObject.activeInHierarchy){
								BrakeTexture.gameObject.SetActive(false);
								BrakeTouchedTexture.gameObject.SetActive(true);
							}
						FL.brakeTorque = 30;
						FR.brakeTorque = 30;
						RL.brakeTorque = 30;
						RR.brakeTorque = 30;
						if(brake_bool){
							audio.PlayOneShot(air_brake);
							brake_bool=false;
						}
						haloLight1.enabled=true;
						haloLight2.enabled=true;
					}
				}
			}
			else if (touch.phase == TouchPhase.Ended) {
					if(BrakeTexture.HitTest(touch.position) || BrakeTouchedTexture.HitTest(touch.position)){
							if(BrakeTouchedTexture.gameObject.activeInHierarchy){
								BrakeTouchedTexture.gameObject.SetActive(false);
								BrakeTexture.gameObject.SetActive(true);
							}
						FL.brakeTorque = 0;
						FR.brakeTorque = 0;
						RL.brakeTorque = 0;
						RR.brakeTorque = 0;
						haloLight1.enabled=false;
						haloLight2.enabled=false;
					}
				}
				// Looks up the object named "Horn" by name on each check, and starts its
				// AudioSource only if it is not already playing.
				if(touch.phase == TouchPhase.Began && horn_button.HitTest(touch.position) && !DisableButtons && carON && !GameObject.Find("Horn").GetComponent<AudioSource>().isPlaying)
				{
					GameObject.Find("Horn").GetComponent<AudioSource>().Play();
				}
				//CarON
				if(touch.phase == TouchPhase.Ended && !Input.GetMouseButtonUp(0) && (carON_T.HitTest(touch.position) || carOFF_T.HitTest(touch.position))||Input.GetKeyDown(KeyCode.Return)){
					if(!carON){
						PlaySound(startUpFX);
						Invoke("PlayMyAudio",startUpFX.length-1.0f);
					}
					else{
						CancelInvoke("PlayMyAudio");
						audio.Stop();
					}
					carON=!carON;
					carON_T.gameObject.SetActive(carON);
					carOFF_T.gameObject.SetActive(!carON);
				}
			}
		}

		// While grabbed, the wheel follows the grabbing finger; it is released when that finger
		// ends or is cancelled.
		if(WheelTouched){
			foreach (Touch touch in Input.touches) {
				if(touch.fingerId==touchId){
					touchPos=touch.position;
					if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled){
						WheelTouched=false;
					}
				}
			}
			// Vector2.Angle returns an unsigned angle from 0 to 180 measured from straight up, so
			// the side of the centre decides the sign. For example, a finger moving from directly
			// above to directly right adds 90 degrees.
			float currentAngle=Vector2.Angle(Vector2.up,touchPos-SteerWheelCenter);
			// Touches within 20 pixels of the centre are ignored, because the angle swings widely
			// there.
			if(Vector2.Distance(touchPos,SteerWheelCenter)>20.0f){
				if(touchPos.x>SteerWheelCenter.x){
					SteerWheelAngle+=currentAngle-SteerWheelTempAngle;
				}
				else{
					SteerWheelAngle-=currentAngle-SteerWheelTempAngle;
				}
			}
			if(SteerWheelAngle>SteerMaxAngle){
				SteerWheelAngle=SteerMaxAngle;
			}
			else if(SteerWheelAngle<-SteerMaxAngle){
				SteerWheelAngle=-SteerMaxAngle;
			}
			SteerWheelTempAngle=currentAngle;
		}
		else{
			// Touch y is flipped into GUI space before testing against SteerWheelRect2.
			foreach (Touch touch in Input.touches) {
				if(touch.phase==TouchPhase.Began || touch.phase==TouchPhase.Moved){
					if(SteerWheelRect2.Contains(new Vector2(touch.position.x,Screen.height-touch.position.y))){
						WheelTouched=true;
						SteerWheelTempAngle=Vector2.Angle(Vector2.up,touch.position-SteerWheelCenter);
						touchId=touch.fingerId;
					}
				}
			}
			// The wheel returns to centre at WheelBackSpeed degrees per second, which is 10 per
			// frame at 600 and 60 fps. When a step would overshoot, the angle snaps to 0 and
			// Update returns.
			if(!Mathf.Approximately(0f,SteerWheelAngle)){
				float wheelBackAngle=WheelBackSpeed*Time.deltaTime;
				if(Mathf.Abs(wheelBackAngle)>Mathf.Abs(SteerWheelAngle)){
					SteerWheelAngle=0f;
					return;
				}
				if(SteerWheelAngle>0f){
					SteerWheelAngle-=wheelBackAngle;
				}
				else{
					SteerWheelAngle+=wheelBackAngle;
				}
			}
		}
			
	}
		/// <summary>
		/// Reached both through the delayed call after health hits zero and directly on timeout.
		/// </summary>
		void CallGameOver(){
		GameOver = true;
		}
	/// <summary>
	/// Leaving a trigger tagged "TrafficLight" raises trafficLightCrossed for 3 seconds. Further
	/// exits during that window, or while offRoad is set, are ignored.
	/// </summary>
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag=="TrafficLight" && !trafficLightCrossed && !offRoad){
			trafficLightCrossed=true;
			Invoke("DisableTrafficMsg",3.0f);
		}
	}
	void DisableTrafficMsg(){
		trafficLightCrossed=false;
	}
	void OnCollisionStay(Collision other){
	}
	void DisableOffRoadTexture(){
		offRoad=false;
	}
		/// <summary>
		/// Unity can call OnGUI several times per frame, so the menu code reapplies mute and
		/// timeScale on every call, while the flag bools make the one-time PlayerPrefs writes run
		/// once.
		/// </summary>
		void OnGUI () {
						if (started && !GameOver && !LevelCompleted && !GamePaused ) {
								GUI.color=truckHealthTexColor;
								GUI.color=normalColor;
						GUI.Label(new Rect(Screen.width*0.552f,Screen.height*0.025f,Screen.width*0.5f,Screen.height*0.5f),levelTime+string.Empty,timerStyle);
							// The handle's top is at 0.45h - 0.075h*gearVal, which is 0.375h in
							// forward and 0.45h in reverse.
							GUI.DrawTexture(new Rect(Screen.width*0.907f,(Screen.height*0.45f-Screen.height*0.075f*gearVal),Screen.width*0.0375f,Screen.height*0.075f),gearHandleTex);

					GUI.Label(new Rect(Screen.width*0.32f,Screen.height*0.01f,Screen.width*0.5f,Screen.height*0.5f),carSpeed,speedStyle);
					GUI.Label(new Rect(Screen.width*0.03125f,Screen.height*0.035f,Screen.width*0.1f,Screen.height*0.1f),"II",pauseStyle);
					GUI.Label(new Rect(Screen.width*0.914f,Screen.height*0.025f,Screen.width*0.1f,Screen.height*0.1f),"H",cameraStyle);
				}
		GUI.depth = -2;
		GUI.skin=skin;

		// Pausing mutes audio and stops time. The resume button restores both, shows the buttons
		// again and re-locks the cursor, while restart and main menu reset time before loading a
		// scene.
		if (GamePaused) {
			audio.mute=true;
						Time.timeScale = 0;
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GPBG);
						GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.155f, Screen.width * 0.61f, Screen.height * 0.72f), color_bg);
						if (GUI.Button (new Rect (Screen.width * 0.435f, Screen.height * 0.027f, Screen.width * 0.12f, Screen.height * 0.07f), string.Empty, skin.customStyles [2])) {
								
						}
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.27f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [6])) {
							PlayerPrefs.SetInt("music_on",0);
								Time.timeScale = 1;
								GamePaused = false;
								Buttons.SetActive (true);
							audio.mute=false;
								audio.PlayOneShot (back);
							Screen.showCursor = false;
							Screen.lockCursor = true;
						}
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.43f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [5])) {
								Time.timeScale = 1;
								GamePaused = false;
							audio.mute=false;
								audio.PlayOneShot(click);
								Application.LoadLevel (Application.loadedLevel);
						}
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.59f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [7])) {
								Time.timeScale = 1;
								GamePaused = false;
							audio.mute=false;
								audio.PlayOneShot(click);
								Application.LoadLevel ("MainMenu");
						}
				}

				// Writes the music and game over flags only once, then shows the restart and main
				// menu buttons over a frozen scene.
				if (GameOver) {
			if(!level_gameover_bool){
				PlayerPrefs.SetInt("music_on",1);
				PlayerPrefs.SetInt("GameOver",1);
				level_gameover_bool=true;
			}
			audio.mute=true;
						Time.timeScale = 0;
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GPBG);
						GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.155f, Screen.width * 0.61f, Screen.height * 0.72f), color_bg);
						if (GUI.Button (new Rect (Screen.width * 0.385f, Screen.height * 0.026f, Screen.width * 0.23f, Screen.height * 0.08f), string.Empty, skin.customStyles [3])) {
								
						}
			if (Buttons.activeInHierarchy) {
				Buttons.SetActive(false);
			}
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.3f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [5])) {
								Time.timeScale = 1;
								GameOver = false;
							audio.mute=false;
								audio.PlayOneShot(click);
								Application.LoadLevel (Application.loadedLevel);
						}
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.5f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [7])) {
								Time.timeScale = 1;
								GameOver = false;
							audio.mute=false;
								audio.PlayOneShot(click);
								Application.LoadLevel ("MainMenu");
						}
				}


				if (LevelCompleted) {
			if(!level_clear_bool){
				PlayerPrefs.SetInt("music_on",1);
				PlayerPrefs.SetInt("LevelClear",1);
				level_clear_bool=true;
			}
			audio.mute=true;
						Time.timeScale = 0;
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), GPBG);
						GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.155f, Screen.width * 0.61f, Screen.height * 0.72f), color_bg);
						if (GUI.Button (new Rect (Screen.width * 0.385f, Screen.height * 0.026f, Screen.width * 0.23f, Screen.height * 0.08f), string.Empty, skin.customStyles [4])) {
								
						}
			// Maps even build indices from 4 to 22 to level_cleared = (index-2)/2. For example,
			// index 10 stores 4.
			if(Application.loadedLevel==4){
				PlayerPrefs.SetInt("level_cleared",1);
			}
			if(Application.loadedLevel==6){
				PlayerPrefs.SetInt("level_cleared",2);
			}
			if(Application.loadedLevel==8){
				PlayerPrefs.SetInt("level_cleared",3);
			}
			if(Application.loadedLevel==10){
				PlayerPrefs.SetInt("level_cleared",4);
			}
			if(Application.loadedLevel==12){
				PlayerPrefs.SetInt("level_cleared",5);
			}
			if(Application.loadedLevel==14){
				PlayerPrefs.SetInt("level_cleared",6);
			}
			if(Application.loadedLevel==16){
				PlayerPrefs.SetInt("level_cleared",7);
			}
			if(Application.loadedLevel==18){
				PlayerPrefs.SetInt("level_cleared",8);
			}
			if(Application.loadedLevel==20){
				PlayerPrefs.SetInt("level_cleared",9);
			}
			if(Application.loadedLevel==22){
				PlayerPrefs.SetInt("level_cleared",10);
			}

			// Every build index except 22 gets a next-level button that loads index+1. Index 22
			// gets an external link button instead.
			if(Application.loadedLevel!=22){
						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.27f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [8])) {
							Time.timeScale = 1;
							LevelCompleted = false;
							audio.mute=false;
							audio.PlayOneShot(click);
								Application.LoadLevel(Application.loadedLevel+1);
						}
			}
			else{
				if (GUI.Button (new Rect (Screen.width * 0.61f, Screen.height * 0.27f, Screen.width * 0.4f, Screen.height * 0.13f), string.Empty, skin.customStyles [9])) {
					audio.PlayOneShot(click);
					Application.OpenURL("https://www.microsoft.com/en-us/store/search/apps?q=quadetix");
				}
			}

					if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.43f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [5])) {
								Time.timeScale = 1;
								LevelCompleted = false;
							audio.mute=false;
								audio.PlayOneShot(click);
								Application.LoadLevel (Application.loadedLevel);
						}

						if (GUI.Button (new Rect (Screen.width * 0.39f, Screen.height * 0.59f, Screen.width * 0.23f, Screen.height * 0.13f), string.Empty, skin.customStyles [7])) {
								Time.timeScale = 1;
								LevelCompleted = false;
							audio.mute=false;
								audio.PlayOneShot(click);
								Application.LoadLevel ("MainMenu");
						}
				}

		
		
		
				// The wheel texture is drawn rotated about its pivot, and the saved GUI matrix is
				// restored so later GUI drawing is not rotated.
				if (!GameOver && !GamePaused && !LevelCompleted && started) {
			Matrix4x4 matrixBackup=GUI.matrix;
			GUIUtility.RotateAroundPivot(SteerWheelAngle,SteerWheelRect.center+steeringWheelPivotPos);
			GUI.DrawTexture(SteerWheelRect,steeringWheelTexture);
			horn_button.enabled=true;
			GUI.matrix=matrixBackup;
				
				}
}
	/// <summary>
	/// Public entry for finishing a level. It stops the timer and unlocks the next level when marks
	/// exceed 50. Level_10 marks the game complete at 50 or more, which is a looser test than the
	/// unlock.
	/// </summary>
	public void level_complete(){
		levelClear=true;
		CheckNextLevel();
		if(Application.loadedLevelName =="Level_10" && marks>=50){
			PlayerPrefs.SetString ("GameComplete", "TRUE");
		}
		completeLevel();
	}
	/// <summary>
	/// The initializer of 200 is replaced with 600 in Start.
	/// </summary>
	public float WheelBackSpeed=200f;
	/// <summary>
	/// Does nothing once health has reached zero, so a level cannot complete during the delayed
	/// game over. The grade colour is green at 50 marks or more and red below.
	/// </summary>
	void completeLevel(){
		if (!zeroHealth) {
			LevelCompleted = true;
			levelGrade=Grade();
			if(marks>=50)
				gradeStyle.normal.textColor=Color.green;
			else
				gradeStyle.normal.textColor=Color.red;
		}
	}
	/// <summary>
	/// Example: 75 marks falls in the 70–79 band and returns "B", and 49 returns "F". Every integer
	/// falls in one band, so the result is never empty.
	/// </summary>
	string Grade(){
		string grade=string.Empty;
		if(marks>=90){
			grade="A1";
		}
		else if(marks>=80 && marks<90){
			grade="A";
		}
		else if(marks>=70 && marks<80){
			grade="B";
		}
		else if(marks>=60 && marks<70){
			grade="C";
		}
		else if(marks>=50 && marks<60){
			grade="D";
		}
		else if(marks<50){
			grade="F";
		}
		return grade;
	}
}
