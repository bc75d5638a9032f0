/*
 * Provides on-screen touch buttons for the excavator. Two raise and lower the arm, two swing the
 * body around a pivot, and two tilt the bucket. Awake loads the textures and Start sizes the
 * rectangles from the screen. Update hit-tests each touch against the rectangles and rotates the
 * transforms, and OnGUI draws the rectangles as they currently are. Bucket limits set the public
 * ScoopUp and ScoopDown flags, which DipperTruckSnowCatch reads.
 */
using UnityEngine;

public class ExcavatorOperationScript : MonoBehaviour {
	private const int complete360 = 360;
	private const int Idle = 0;
	private const int ArmMovement = 1;
	private const int Rotation = 2;
	private const int Scoop = 3;
	
	public GUISkin guiSkin;
	
	public Transform ExcavatorBodyParent;
	public Transform RotationPoint;
	public Transform ExcavatorArmParent;
	public Transform ExcavatorArmRotationPoint;
	public Transform BucketTransform;
	public Transform BucketRotationPoint;
	
	Texture2D upT;
	Texture2D downT;
	Texture2D leftT;
	Texture2D rightT;
	
	Texture2D scoopUpT;
	Texture2D scoopDownT;
	
	
	/// <summary>
	/// Each button has three rects: the one drawn and hit-tested, a normal one (N) and a larger
	/// pressed one (P).
	/// </summary>
	Rect upRect;
	Rect upRectN;
	Rect upRectP;
	
	Rect rightRect;
	Rect rightRectN;
	Rect rightRectP;
	
	Rect leftRect;
	Rect leftRectN;
	Rect leftRectP;
	
	Rect downRect;
	Rect downRectN;	
	Rect downRectP;
	
	Rect scoopUpRect;
	Rect scoopUpRectN;
	Rect scoopUpRectP;
	
	Rect scoopDownRect;
	Rect scoopDownRectN;	
	Rect scoopDownRectP;
	
	/// <summary>
	/// Holds the finger id pressing each button, or -1 when none; Update clears it when that finger
	/// slides off or lifts.
	/// </summary>
	int upFID;
	int downFID;
	int rightFID;
	int leftFID;
	
	int scoopUpFID;
	int scoopDownFID;
	
	/// <summary>
	/// Set true only while a bucket button is held with the bucket between its limits, and cleared
	/// while it rotates.
	/// </summary>
	public bool ScoopUp = false;
	public bool ScoopDown = false;
	 
	// Use this for initialization
	void Start () {
		upFID = -1;
		downFID = -1;
		rightFID = -1;
		leftFID = -1;
		
		scoopUpFID = -1;
		scoopDownFID = -1;
		
		// Freezes every position and rotation axis of the rigidbody, so physics cannot move the
		// machine while its parts are turned by transform.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
		
		//drive
		leftRectN = new Rect(
										(Screen.width*0.050f),(Screen.height*0.725f),
										(Screen.width*0.10f),(Screen.width*0.05f)
									);
		// Widths and heights both scale with Screen.width, so buttons keep their shape on any
		// aspect ratio. The pressed rect is 0.0125 wider on each side, so its centre stays put. On
		// a 1000-wide screen the normal rect spans x 50 to 150 and the pressed rect 37.5 to 162.5,
		// both centred at 100.
		leftRectP = new Rect(
										(Screen.width*0.0375f),(Screen.height*0.712f),
										(Screen.width*0.125f),(Screen.width*0.075f)
									);
		// Every button starts at normal size.
		leftRect = leftRectN;
		
		rightRectN = new Rect(
										(Screen.width*0.21f),(Screen.height*0.725f),
										(Screen.width*0.10f),(Screen.width*0.05f)
									);
		rightRectP = new Rect(
										(Screen.width*0.1975f),(Screen.height*0.712f),
										(Screen.width*0.125f),(Screen.width*0.075f)
									);
		rightRect = rightRectN;
		
		upRectN = new Rect(
										(Screen.width*0.155f),(Screen.height*0.55f),
										(Screen.width*0.05f),(Screen.width*0.10f)
									);
		upRectP = new Rect(
										(Screen.width*0.142f),(Screen.height*0.537f),
										(Screen.width*0.075f),(Screen.width*0.125f)
									);
		upRect = upRectN;
		
		downRectN = new Rect(
										(Screen.width*0.155f),(Screen.height*0.825f),
										(Screen.width*0.05f),(Screen.width*0.10f)
									);
		downRectP = new Rect(
										(Screen.width*0.142f),(Screen.height*0.812f),
										(Screen.width*0.075f),(Screen.width*0.125f)
									);
		downRect = downRectN;
		
		
		//Scooping
		scoopUpRectN = new Rect(
										(Screen.width*0.675f),(Screen.height*0.80f),
										(Screen.width*0.10f),(Screen.width*0.10f)
									);
		scoopUpRectP = new Rect(
										(Screen.width*0.6625f),(Screen.height*0.7875f),
										(Screen.width*0.125f),(Screen.width*0.125f)
									);
		scoopUpRect = scoopUpRectN;
		
		
		
		scoopDownRectN = new Rect(
										(Screen.width*0.825f),(Screen.height*0.80f),
										(Screen.width*0.10f),(Screen.width*0.10f)
									);
		scoopDownRectP = new Rect(
										(Screen.width*0.8125f),(Screen.height*0.7875f),
										(Screen.width*0.125f),(Screen.width*0.125f)
									);
		scoopDownRect = scoopDownRectN;
	}
	
	/// <summary>
	/// Textures are loaded by asset name from a Resources folder; Awake runs before Start and the
	/// first OnGUI.
	/// </summary>
	void Awake () {
		upT = (Texture2D) Resources.Load("UP", typeof(Texture2D));
		downT = (Texture2D) Resources.Load("DOWN", typeof(Texture2D));
		leftT = (Texture2D) Resources.Load("LEFT", typeof(Texture2D));
		rightT = (Texture2D) Resources.Load("RIGHT", typeof(Texture2D));
		
		scoopUpT = (Texture2D) Resources.Load("arrow 1@", typeof(Texture2D));
		scoopDownT = (Texture2D) Resources.Load("arrow@", typeof(Texture2D));
	}
	
	// Update is called once per frame
	void Update () {
		foreach (Touch touch in Input.touches) {
			// Touch positions start at the bottom-left but GUI rects at the top-left, so y is
			// flipped. On an 800-high screen, a touch at y 100 becomes 700.
			Vector2 fixedTouchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);

			
			
			// A touch in its Began frame is not handled here, so buttons react from the following
			// frame.
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				// Up and down share one if/else chain, so a touch drives at most one of them.
				// Pressing one resets the other to unpressed.
				if(upRect.Contains(fixedTouchPos)){
					upFID = touch.fingerId;
					downFID = -1;
					
					upRect = upRectP;
					downRect = downRectN;
					
					//move arm up
					if (ExcavatorArmParent.transform.rotation.eulerAngles.z <= 45){
						ExcavatorArmParent.Rotate(Vector3.forward*Time.deltaTime*10);
						
					}
				}else if(downRect.Contains(fixedTouchPos)){
					downFID = touch.fingerId;
					upFID = -1;
					
					upRect = upRectN;
					downRect = downRectP;
					
					//move arm down
					if (ExcavatorArmParent.transform.rotation.eulerAngles.z >= 1){
						ExcavatorArmParent.Rotate(Vector3.back*Time.deltaTime*10);
						
					}
				}else{
				
				// The touch is on neither button. If this finger was holding one, that button is
				// released, so sliding off stops the motion.
				if(upFID == touch.fingerId){
						upFID = -1;
						upRect = upRectN;
					}else if(downFID == touch.fingerId){
						downFID = -1;
						downRect = downRectN;
					}
				}
				
				if(rightRect.Contains(fixedTouchPos)){
					rightFID = touch.fingerId;
					leftFID = -1;
					
					rightRect = rightRectP;
					leftRect = leftRectN;
					
					// The body swings about RotationPoint's up axis at 15 degrees per second:
					// positive for right, negative for left.
					ExcavatorBodyParent.RotateAround(RotationPoint.position,RotationPoint.up,Time.deltaTime*15);
					
				}else if(leftRect.Contains(fixedTouchPos)){
					leftFID = touch.fingerId;
					rightFID = -1;
					
					rightRect = rightRectN;
					leftRect = leftRectP;
					
					ExcavatorBodyParent.RotateAround(RotationPoint.position,RotationPoint.up,-Time.deltaTime*15);
					
				}else{
				
				if(rightFID == touch.fingerId){
						rightFID = -1;
						rightRect = rightRectN;
					}else if(leftFID == touch.fingerId){
						leftFID = -1;
						leftRect = leftRectN;
					}
				}
				
				if(scoopUpRect.Contains(fixedTouchPos)){
					scoopUpFID = touch.fingerId;
					scoopDownFID = -1;
					
					scoopUpRect = scoopUpRectP;
					scoopDownRect = scoopDownRectN;
					//stop from over rotating
					if(BucketTransform.localEulerAngles.x <= 40){
						ScoopUp = false;
						ScoopDown = false;
						BucketTransform.RotateAround(BucketRotationPoint.position,BucketRotationPoint.right,Time.deltaTime*20);
					}else if(BucketTransform.localEulerAngles.x >= 180){
						ScoopUp = false;
						ScoopDown = false;
						BucketTransform.RotateAround(BucketRotationPoint.position,BucketRotationPoint.right,Time.deltaTime*20);
					}
					else{
						ScoopUp = true;
					}
					
				}else if(scoopDownRect.Contains(fixedTouchPos)){
					scoopDownFID = touch.fingerId;
					scoopUpFID = -1;
					
					scoopUpRect = scoopUpRectN;
					scoopDownRect = scoopDownRectP;
					
					// The lower button rotates the opposite way while x is at least 300 or at most
					// 180. Only with x strictly between 180 and 300 is ScoopDown set, which is
					// what lets DipperTruckSnowCatch release the snow.
					if(BucketTransform.localEulerAngles.x >= 300){
						ScoopDown = false;
						ScoopUp = false;
						BucketTransform.RotateAround(BucketRotationPoint.position,BucketRotationPoint.right,-Time.deltaTime*20);
					}else if(BucketTransform.localEulerAngles.x <= 180){
						ScoopDown = false;
						ScoopUp = false;
						BucketTransform.RotateAround(BucketRotationPoint.position,BucketRotationPoint.right,-Time.deltaTime*20);
					}
					else{
						ScoopDown = true;
					}
				}else{
				
				if(scoopUpFID == touch.fingerId){
						scoopUpFID = -1;
						scoopUpRect = scoopUpRectN;
					}else if(scoopDownFID == touch.fingerId){
						scoopDownFID = -1;
						scoopDownRect = scoopDownRectN;
					}
				}
			}
			
			
			//TOUCH STATES
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if(upFID == touch.fingerId){
							upFID = -1;
							upRect = upRectN;
						}
						
						if(downFID == touch.fingerId){
							downFID = -1;
							downRect = downRectN;
						}
						
						if(rightFID == touch.fingerId){
							rightFID = -1;
							rightRect = rightRectN;
						}
						
						if(leftFID == touch.fingerId){
							leftFID = -1;
							leftRect = leftRectN;
						}
						
						if(scoopUpFID == touch.fingerId){
							scoopUpFID = -1;
							scoopUpRect = scoopUpRectN;
						}
						
						if(scoopDownFID == touch.fingerId){
							scoopDownFID = -1;
							scoopDownRect = scoopDownRectN;
						}
			}
			
		}
	}
	
	//Draw GUI
	void OnGUI () {
			//left arrow
			GUI.DrawTexture(leftRect,leftT);
			//right arrow
			GUI.DrawTexture(rightRect,rightT);
			//up arrow
			GUI.DrawTexture(upRect,upT);
			//down arrow
			GUI.DrawTexture(downRect,downT);
			
			//raise bucket
			GUI.DrawTexture(scoopUpRect,scoopUpT);
			//lower bucket
			GUI.DrawTexture(scoopDownRect,scoopDownT);
	}
}
