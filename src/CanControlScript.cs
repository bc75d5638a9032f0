/*
 * Drives a four-wheeled vehicle from on-screen touch controls and draws those controls, a speed
 * label and a pause menu with the immediate-mode GUI. Update turns the front-left wheel's rpm into
 * a rounded speed, turns the dragged steering-wheel angle into collider steer angles, and raises
 * or lowers motor and brake torque on all four WheelColliders while an accelerator or reverse
 * finger is held. OnGUI reads what Update leaves behind: the swapped pressed or normal button
 * rects, SteerWheelAngle for rotating the wheel graphic, currentSpeed for the label, and GamePause
 * to show the menu and freeze time. Awake loads the button textures, and Start lays out every rect
 * as a fraction of the screen size at the moment it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 

public class CanControlScript : MonoBehaviour {


	public GameObject car;
	public Texture BG;

	public Texture dailog_box;

	public GUISkin menu_skin;

	public float speedMax;
	public float reverseSpeedMax;

	Texture2D accT;
	Texture2D reverseT;
	Texture2D camT;
	Texture2D pauseT;
	Rect reset;
	Rect resetP;
	Rect resetN;

	Texture resetT;

	public GUIStyle speedStyle;
	public float currentSpeed;
	public float SteerWheelSize;
	public Vector2 touchPos;
	float truckHealthTexWidth;
	bool zeroHealth;

// Select your Torque
	public int Torque = 80;
// Select your wanted maximum steering angle
	public float SteerMaxAngle = 500.0F;

// If speed and torque doesn't fits your game, you could adjust it here.
	public int speedfactor = 2;

	/// <summary>
	/// Finger id holding the accelerator, or -1 when none; a pedal is taken only while the other
	/// pedal's id is -1, so once one is held the other is refused.
	/// </summary>
	int accFID = -1;
	int reverseFID = -1;

// Some parameters for the gui
	public GameObject halo1;
	public GameObject halo2;

	public ParticleEmitter smoke;
	public ParticleEmitter rearSmoke;

	public Texture2D steeringWheelTexture;
	public Vector2 steeringWheelPivotPos = Vector2.zero;
	private float SteerWheelAngle; //current angle of the wheel
	private bool WheelTouched; //is the wheel touched now or just rotating because of physics
	private Rect SteerWheelRect; //rectangular where you can place your finger on the wheel
	private Rect SteerWheelRect2; //the actual rendered wheel - notice it has a bigger area than the last one
	private Rect accRect;
	private Rect accRectP;
	private Rect accRectN;
	private Rect reverseRect;
	private Rect reverseRectP;
	private Rect reverseRectN;
	private Rect camRect;
	private Rect camRectP;
	private Rect camRectN;
	private Rect pauseRect;
	private Rect pauseRectP;
	private Rect pauseRectN;
	private Vector2 SteerWheelCenter; //center of your actual rect
	/// <summary>
	/// Angle of the steering finger from straight up around SteerWheelCenter, as seen last frame;
	/// Update adds the change since then to SteerWheelAngle.
	/// </summary>
	private float SteerWheelTempAngle;


	float truckHealth;


	// Some wheelcollider and wheel-model parameters (These parameters must be public bacause they have to be changed via script during play.)
	public WheelCollider FL;
	public WheelCollider FR;
	public WheelCollider RL;
	public WheelCollider RR;
	public Transform FL_Transform;
	public Transform FR_Transform;
	public Transform RL_Transform;
	public Transform RR_Transform;
	private float initialWheelSteerAngleFL;
	private float initialWheelSteerAngleFR;
	public float WheelBackSpeed = 200;
	/// <summary>
	/// Written every Update as SteerWheelAngle / 20; being static, it is shared by every instance
	/// of this class.
	/// </summary>
	public static float steerAngle = 0;

	private float truckHealthVal;
	private Color truckHealthTexColor;
	private Color normalColor;
	private bool carON;
	private bool truckHealthLerp;



	private string carSpeed;
	private int marks;

	public bool GamePause;


	GUIStyle SpeedFont;
	int campos;

	/// <summary>
	/// Finger id of the touch that grabbed the steering wheel, meaningful only while WheelTouched
	/// is true.
	/// </summary>
	int touchId;
	[HideInInspector]
	public GameObject playerAudio;
	[HideInInspector]
	GameObject camera;

	void  Start (){

		GamePause = false;

		accFID = -1;
		reverseFID = -1;

		// deactivate smoke effects
		smoke.emit = false;
		rearSmoke.emit = false;

		carON = false;


		//Set Speed fonts
		speedStyle.fontSize = Screen.width * 50/1000;

		marks = 0;

		// Replaces whatever was set in the Inspector, so the spring-back speed is always 600
		// degrees per second once Start has run.
		WheelBackSpeed = 600;							// alter wheelbackspeed if you want

		// Update sets each front model's yaw as this base plus the steering angle every frame, so
		// steering never builds up on the model.
		initialWheelSteerAngleFL = FL_Transform.localEulerAngles.y;		// to avoid model cracking
		initialWheelSteerAngleFR = FR_Transform.localEulerAngles.y;

		zeroHealth = false;
		truckHealthTexWidth = 1;

		truckHealthLerp = false;
	
		Time.timeScale = 1;

		truckHealth = 100;


		truckHealthVal = 0;
		truckHealthTexColor = new Color(1, 1, 1, 0.5f);
		normalColor = new Color (1, 1, 1, 1);


		carSpeed = "000";
		Time.timeScale = 1f;

		// Sets the center of mass to a fixed local point instead of the one Unity derives from the
		// colliders.
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0.5f, 0);

		WheelTouched = false;
		// Both sides use Screen.width so the wheel stays square; by the code, SteerWheelRect is
		// drawn and gives the center, while SteerWheelRect2 is the area tested for new touches.
		SteerWheelRect = new Rect(Screen.width*0.02f, Screen.height*0.55f, Screen.width*0.25f, Screen.width*0.25f);
		SteerWheelRect2 = new Rect (0, Screen.height * 0.53f, Screen.width * 0.29f, Screen.width * 0.29f);

		// Each button has a P rect that is slightly smaller than its N rect; Update swaps the
		// current rect to P while pressed, so the button shrinks under the finger.
		reverseRectP = new Rect(Screen.width*0.75f, Screen.height*0.7f, Screen.width*0.12f, Screen.width*0.12f);   
		reverseRectN = new Rect(Screen.width*0.7375f, Screen.height*0.7f, Screen.width*0.13f, Screen.width*0.13f);
		reverseRect = reverseRectN;   

		accRectP = new Rect(Screen.width*0.85f, Screen.height*0.58f, Screen.width*0.15f, Screen.width*0.17f);   
		accRectN = new Rect(Screen.width*0.8375f, Screen.height*0.58f, Screen.width*0.16f, Screen.width*0.19f);
		accRect = accRectN;   

		camRectP = new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.width*0.09f, Screen.width*0.09f);   
		camRectN = new Rect(Screen.width*0.0375f, Screen.height*0.0275f, Screen.width*0.12f, Screen.width*0.12f);
		camRect = camRectN; 

		pauseRectP = new Rect(Screen.width*0.88f, Screen.height*0.05f, Screen.width*0.09f, Screen.width*0.09f);   
		pauseRectN = new Rect(Screen.width*0.8675f, Screen.height*0.0275f, Screen.width*0.12f, Screen.width*0.12f);
		pauseRect = pauseRectN; 

	

		resetP = new Rect(Screen.width*0.75f, Screen.height*0.05f, Screen.width*0.07f, Screen.width*0.07f);   
		resetN = new Rect(Screen.width*0.7375f, Screen.height*0.0275f, Screen.width*0.1f, Screen.width*0.1f);
		reset = resetN; 


		// Touch positions have their origin at the bottom left, GUI rects at the top left, hence
		// the flip; on 1920x1080 the center is (278.4, 1080 - 594 - 240 = 246).
		SteerWheelCenter = new Vector2(SteerWheelRect.x + SteerWheelRect.width * 0.5f,Screen.height - SteerWheelRect.y - SteerWheelRect.height * 0.5f);
		SteerWheelAngle = 0f;


		// FindChild gives null for a missing child, so without children named CarAudio and Camera
		// the .gameObject access throws.
		playerAudio = transform.FindChild ("CarAudio").gameObject;
		camera = transform.FindChild ("Camera").gameObject;

		// Any stored value other than FALSE, including no value at all, turns sound on.
		if (PlayerPrefs.GetString ("Sound") == "FALSE") {
			AudioListener.volume = 0;
		}
		else
		{
			AudioListener.volume = 1;
		}
	}



	void Awake ()
	{


		accT = Resources.Load ("accelerator1", typeof(Texture2D)) as Texture2D;
		reverseT = Resources.Load ("brake1", typeof(Texture2D)) as Texture2D;
		camT = Resources.Load ("CAMERA", typeof(Texture2D)) as Texture2D;
		pauseT = Resources.Load ("PAUSE", typeof(Texture2D)) as Texture2D;
		resetT = Resources.Load ("reset", typeof(Texture2D)) as Texture2D;

	}
	void  Update (){


		// Pausing on release keeps the same press from reaching the pause menu's Escape, which
		// returns to the menu.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GamePause = true;
		}


		if (currentSpeed < 0) 
		{
			currentSpeed = -currentSpeed;
		}

		//Check what current speed is
		currentSpeed = 6 * FL.radius * FL.rpm * 60 / 1000;
		currentSpeed = Mathf.Round(currentSpeed); 
		// The string drops the sign and pads to three digits, so 7 becomes 007.
		carSpeed = Mathf.Abs(currentSpeed).ToString ("000");

		// Pitch is 0.75 at rest and 1.75 at speedMax, in either direction.
		playerAudio.GetComponent<AudioSource>().pitch = (Mathf.Abs(currentSpeed/speedMax))+0.75f;

		// At the default limit of 500, colliders steer 25 degrees and the models below turn 1.75
		// times that, 43.75 degrees.
		steerAngle = SteerWheelAngle/20;
		FL.steerAngle = steerAngle;
		FR.steerAngle = steerAngle;

		// rotating wheel model
		FR_Transform.Rotate(0,0,-FR.rpm / 60 * 360 * Time.deltaTime); 
		FL_Transform.Rotate(0,0,FL.rpm / 60 * 360 * Time.deltaTime);
		RL_Transform.Rotate(RL.rpm / 60 * 360 * Time.deltaTime,0,0);
		RR_Transform.Rotate(-RR.rpm / 60 * 360 * Time.deltaTime,0,0);

		// Only yaw is rebuilt from the stored base; x and z keep the rolling rotation applied just
		// above.
		FR_Transform.localEulerAngles = new Vector3(FR_Transform.localEulerAngles.x,initialWheelSteerAngleFR + steerAngle * 1.75f, FR_Transform.localEulerAngles.z);
		FL_Transform.localEulerAngles = new Vector3(FL_Transform.localEulerAngles.x,initialWheelSteerAngleFL + steerAngle * 1.75f, FL_Transform.localEulerAngles.z);

		// The y flip puts each touch into the GUI's top-left space so it can be tested against the
		// button rects.
		foreach (Touch t in Input.touches) {
			Vector2 fixedTouchPos = new Vector2 (t.position.x, Screen.height - t.position.y);

			// Every button rect is reset per touch, so with several touches the last one processed
			// decides which look the button has this frame.
			if (reset.Contains (fixedTouchPos) && t.phase == TouchPhase.Ended) {
				reset = resetP;
				car.transform.localRotation = Quaternion.identity;
			} else {
				reset = resetN;
			}

			//camera
			if (camRect.Contains (fixedTouchPos) && t.phase == TouchPhase.Ended) {
				// campos toggles between 0 and 1, adding the offset on 1 and subtracting it on 0,
				// so the camera alternates between two positions and returns exactly.
				campos++;
				camRect = camRectP;
				if (campos > 1) {
					campos = 0;
				}
				if (campos == 1) {
					camera.transform.localPosition += new Vector3 (0, 7, -7);
				}
				if (campos == 0) {
					camera.transform.localPosition -= new Vector3 (0, 7, -7);
				}
			} else {
				camRect = camRectN;
			}

			//pause
			if (pauseRect.Contains (fixedTouchPos) && t.phase == TouchPhase.Ended) {
				pauseRect = pauseRectP;
				GamePause = true;
				PlayerPrefs.SetInt ("Pause", 1);
			} else {
				pauseRect = pauseRectN;
			}


			//For acc
			if (accRect.Contains (fixedTouchPos) && reverseFID == -1) {             
				accFID = t.fingerId;
				accRect = accRectP;
				reverseRect = reverseRectN;

				if (currentSpeed <= speedMax) {
					float missingSpeed = speedMax - currentSpeed;

					FL.motorTorque += missingSpeed * Time.deltaTime * 0.2f;
					FR.motorTorque += missingSpeed * Time.deltaTime * 0.2f;
					RL.motorTorque += missingSpeed * Time.deltaTime * 0.2f;
					RR.motorTorque += missingSpeed * Time.deltaTime * 0.2f;

					// Rolling backward while accelerating raises both brake and motor torque;
					// otherwise brakes are released, which also clears the brake built up while
					// idle.
					if (currentSpeed < 0) {
						FL.brakeTorque += Time.deltaTime * 20;
						FR.brakeTorque += Time.deltaTime * 20;
						RL.brakeTorque += Time.deltaTime * 20;
						RR.brakeTorque += Time.deltaTime * 20;

						FL.motorTorque += Time.deltaTime * 25;
						FR.motorTorque += Time.deltaTime * 25;
						RL.motorTorque += Time.deltaTime * 25;
						RR.motorTorque += Time.deltaTime * 25;
					} else {
						FL.brakeTorque = 0;
						FR.brakeTorque = 0;
						RL.brakeTorque = 0;
						RR.brakeTorque = 0;
					}
				} else {
					// Above speedMax the brakes grow by 225 per second instead.
					FL.brakeTorque += (15) * Time.deltaTime * 15;
					FR.brakeTorque += (15) * Time.deltaTime * 15;
					RL.brakeTorque += (15) * Time.deltaTime * 15;
					RR.brakeTorque += (15) * Time.deltaTime * 15;
				}

				// If any wheel passes 50, all four are set to 50, keeping them equal.
				if (FL.motorTorque > 50 || FR.motorTorque > 50 || RL.motorTorque > 50 || RR.motorTorque > 50) {
					FL.motorTorque = 50;
					FR.motorTorque = 50;
					RL.motorTorque = 50;
					RR.motorTorque = 50;
				}
			}
			//for break
			else if (reverseRect.Contains (fixedTouchPos) && accFID == -1) {             
				reverseFID = t.fingerId;
				reverseRect = reverseRectP;
				accRect = accRectN;

				if (currentSpeed > reverseSpeedMax) {
					float missingReverseSpeed = Mathf.Abs (reverseSpeedMax - currentSpeed); 

					if (currentSpeed < 10) {
						FL.brakeTorque = 0;
						FR.brakeTorque = 0;
						RL.brakeTorque = 0;
						RR.brakeTorque = 0; 
						FL.motorTorque -= missingReverseSpeed * Time.deltaTime;
						FR.motorTorque -= missingReverseSpeed * Time.deltaTime;
						RL.motorTorque -= missingReverseSpeed * Time.deltaTime;
						RR.motorTorque -= missingReverseSpeed * Time.deltaTime;

					} else {
						FL.motorTorque = 0;
						FR.motorTorque = 0;
						RL.motorTorque = 0;
						RR.motorTorque = 0;
						if (currentSpeed > 0) {
							FL.brakeTorque += Time.deltaTime * 25;
							FR.brakeTorque += Time.deltaTime * 25;
							RL.brakeTorque += Time.deltaTime * 25;
							RR.brakeTorque += Time.deltaTime * 25;
						} else {
							FL.brakeTorque = 0;
							FR.brakeTorque = 0;
							RL.brakeTorque = 0;
							RR.brakeTorque = 0;
						}
					}
						
				} else {
					FL.brakeTorque += (15) * Time.deltaTime * 15;
					FR.brakeTorque += (15) * Time.deltaTime * 15;
					RL.brakeTorque += (15) * Time.deltaTime * 15;
					RR.brakeTorque += (15) * Time.deltaTime * 15;
				}
 
				// Mirrors the forward cap so all four wheels stay at -50 together.
				if (FL.motorTorque < -50 || FR.motorTorque < -50 || RL.motorTorque < -50 || RR.motorTorque < -50) {
					FL.motorTorque = -50;
					FR.motorTorque = -50;
					RL.motorTorque = -50;
					RR.motorTorque = -50;
				}
			}   
			// Sliding off or resting outside a pedal releases it, which also frees the other pedal
			// to be taken.
			if (t.phase == TouchPhase.Moved) {             
				if (!accRect.Contains (fixedTouchPos) && accFID == t.fingerId) {
					accFID = -1;
				}
				if (!reverseRect.Contains (fixedTouchPos) && reverseFID == t.fingerId) {
					reverseFID = -1;
				}
			}
			if (t.phase == TouchPhase.Stationary) {             
				if (!accRect.Contains (fixedTouchPos) && accFID == t.fingerId) {
					accFID = -1;
				}
				if (!reverseRect.Contains (fixedTouchPos) && reverseFID == t.fingerId) {
					reverseFID = -1;
				}
			}

			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { 
				if (accFID == t.fingerId) {                     
					accFID = -1;
				}
				if (reverseFID == t.fingerId) {                     
					reverseFID = -1;
				}
			}
		}
		// With no pedal held, drive is cut and brake torque grows by 20 per second without limit
		// until an accelerator press at non-negative speed zeroes it.
		if (accFID == -1 && reverseFID == -1) 
		{             
			reverseRect = reverseRectN;
			accRect = accRectN;
			FL.motorTorque = 0;
			FR.motorTorque = 0;
			RL.motorTorque = 0;
			RR.motorTorque = 0; 
			// Applying break when pedals are not pressed

			FL.brakeTorque += Time.deltaTime * 20;
			FR.brakeTorque += Time.deltaTime * 20;
			RL.brakeTorque += Time.deltaTime * 20;
			RR.brakeTorque += Time.deltaTime * 20;
		}



		// Only the finger that grabbed the wheel moves it; its position stays in bottom-left
		// screen space, the same space as SteerWheelCenter.
		if(WheelTouched)
		{
			foreach(Touch t in Input.touches)
			{
				if(t.fingerId == touchId)
				{
					touchPos = t.position;
					if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
						WheelTouched = false;
				}
			}
			// Vector2.Angle is unsigned, 0 to 180 from up, so the change is added on the right
			// half and subtracted on the left; a finger moving from 40 to 30 degrees on the left
			// still turns the wheel +10.
			float currentAngle = Vector2.Angle(Vector2.up,touchPos-SteerWheelCenter);

			// Within 20 pixels of the center the angle is unstable, so the wheel holds still there
			// while the reference angle keeps updating.
			if(Vector2.Distance(touchPos,SteerWheelCenter)>20)
			{
				if(touchPos.x > SteerWheelCenter.x)
					SteerWheelAngle += (currentAngle - SteerWheelTempAngle);
				else
					SteerWheelAngle -= (currentAngle - SteerWheelTempAngle);
			}
			// The default limit of 500 degrees allows more than one full turn each way.
			if(SteerWheelAngle > SteerMaxAngle)
				SteerWheelAngle = SteerMaxAngle;
			else if(SteerWheelAngle < -SteerMaxAngle)
				SteerWheelAngle = -SteerMaxAngle;
			SteerWheelTempAngle = currentAngle;
		}
		else
		{

			// A touch beginning or moving inside SteerWheelRect2 grabs the wheel; seeding the
			// reference angle here makes the first steering frame add nothing.
			foreach(Touch t in Input.touches)
			{
				if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
				{
					if(SteerWheelRect2.Contains(new Vector2(t.position.x,Screen.height-t.position.y)))
					{
						WheelTouched = true;
						SteerWheelTempAngle = Vector2.Angle(Vector2.up,t.position - SteerWheelCenter);
						touchId = t.fingerId;
					}
				}
			}
			// Spring-back turns at WheelBackSpeed, 10 degrees per frame at 60 fps, so from 500 it
			// takes 50 frames; a step larger than the remainder snaps to zero rather than
			// overshooting.
			if(!Mathf.Approximately(0,SteerWheelAngle))
			{
				float wheelBackAngle = WheelBackSpeed * Time.deltaTime;
				if(Mathf.Abs(wheelBackAngle) > Mathf.Abs(SteerWheelAngle))
				{
					SteerWheelAngle = 0;
				}
				else
				{
					if(SteerWheelAngle > 0)
						SteerWheelAngle -= wheelBackAngle;
					else
						SteerWheelAngle += wheelBackAngle;
				}
			}
		}


	}
	void OnGUI() 
	{
		//Display current Speed

		if(currentSpeed >= 0)
		{
			// Shows speedfactor times the signed speed, e.g. 2 * 54 gives 108 K/hr.
			GUI.Label (new Rect(Screen.width *0.45f, Screen.height* 0.025f, Screen.width *0.1f, Screen.height*0.1f),"" +(speedfactor * (currentSpeed)).ToString () +" K/hr", speedStyle);
		}
		else
		{
			GUI.Label (new Rect(Screen.width *0.45f, Screen.height* 0.025f, Screen.width *0.1f, Screen.height*0.1f)," Reverse", speedStyle);
		}

		if(GamePause)
		{
			// timeScale 0 halts physics, but Update keeps running and still reads touches while
			// the menu is up.
			Time.timeScale = 0;
			AudioListener.volume =0;
			GUI.depth = 0; 
			GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1),BG);
			GUI.DrawTexture (new Rect (Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.6f, Screen.height * 0.9f), dailog_box);

			//Resume
			if (GUI.Button (new Rect (Screen.width * 0.37f, Screen.height * 0.34f, Screen.width * 0.28f, Screen.height * 0.10f), "", menu_skin.customStyles[15])) {
				AudioListener.volume = PlayerPrefs.GetString ("Sound") == "FALSE" ? 0 : 1;
				Time.timeScale = 1;
				GamePause = false;
			}
			//Restart
			if (GUI.Button (new Rect (Screen.width * 0.37f, Screen.height * 0.44f, Screen.width * 0.28f, Screen.height * 0.10f), "", menu_skin.customStyles[16])) {
				// timeScale is global and carries over a scene load, so it is put back to 1 here
				// as well as in Start.
				Application.LoadLevel (Application.loadedLevel);
				AudioListener.volume =1;
				Time.timeScale = 1;
				GamePause = false;
			}
			//menu
			if (GUI.Button (new Rect (Screen.width * 0.37f, Screen.height * 0.54f, Screen.width * 0.28f, Screen.height * 0.10f), "",menu_skin.customStyles[17]) || Input.GetKeyDown(KeyCode.Escape)) {
				Application.LoadLevel (1);
			}
			//more_game
			if (GUI.Button (new Rect (Screen.width * 0.37f, Screen.height * 0.64f, Screen.width * 0.28f, Screen.height * 0.10f), "",menu_skin.customStyles [18])) { 
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.game");
			}
		}
		else
		{
			GUI.depth = 1; 
			GUI.DrawTexture (reset, resetT);
			GUI.DrawTexture(pauseRect, pauseT);
			GUI.DrawTexture(camRect, camT);
			GUI.DrawTexture(accRect, accT);
			GUI.DrawTexture(reverseRect, reverseT);

			// Saving and restoring the matrix keeps the rotation on the wheel texture alone; the
			// pivot is the drawn rect's center shifted by steeringWheelPivotPos.
			Matrix4x4 matrixBackup = GUI.matrix;
			GUIUtility.RotateAroundPivot(SteerWheelAngle,SteerWheelRect.center + steeringWheelPivotPos);
			GUI.DrawTexture(SteerWheelRect, steeringWheelTexture);
			GUI.matrix = matrixBackup;
		}
	}



}
