/*
 * Turns a mouse or touch swipe into a ball shot. FixedUpdate raycasts against userControlLayer to
 * get world start and end points on HiddenPlane or wall objects. On release, swipeValueCalculation
 * picks a shot and arms ballhitCondflag. Once the armed ball's z is between -9 and -2,
 * ballHittingCondition or playerHitBallServe sets a target and playerHitBall solves for the launch
 * velocity. In a rally, aimovement then feeds predicted meeting points to AIController. Input
 * stays off after Start and after each hit until assignBallServe or assignBallGamePlay binds a
 * ball and re-enables it.
 */
using UnityEngine;
using System;
public class userInput : MonoBehaviour
{
	/// <summary>
	/// Ball state script read from the bound ball; set only in assignBallServe and
	/// assignBallGamePlay, together with gameplayBall.
	/// </summary>
	private trainingBallScript mstrainingBallScript;
	private BallGenerator mscrBallGenerator;
	
	
	public enum eFinger {
		Single,
		Double,
		Tripple
	}
	
	public enum eShot{
		dropShot,
		lobShot,
		smashShot
	}
	
	private enum eSmash{
		normal,
		smash,
	}
	
	public enum eInputMode{
		machineMode,
		aiMode
	}
	
	public LayerMask userControlLayer;
	//swipe variables;
	private float dx;
	private float dy;

	private float appliedForce;
	private Vector3 appliedDir;
	private Vector3 startPoint; 					// Start swipe position 
	private Vector3 endPoint;						// End swipe position
		
	private Vector3 startPointScreen;  						// Start swipe position with respect to screen
	private Vector3 endPointScreen;  				// End swipe position with respect to screen
	
	private bool iosDevice = false;
	/// <summary>
	/// True from a swipe start that hit userControlLayer until the swipe ends; while true, no new
	/// swipe can start.
	/// </summary>
	private bool activateControl = false;
	private GameObject gameplayBall;
	
	public static userInput instance;
	public Vector3 ballVelocity;
	private float startTime;
	private float endtime;
	private float calculatedTime;
	public float speed = 4f;
	
	/// <summary>
	/// Armed by swipeValueCalculation and cleared when FixedUpdate fires the hit, so one swipe
	/// yields at most one hit.
	/// </summary>
	private bool ballhitCondflag = false;
	/// <summary>
	/// World z of the floor target that the shot aims at.
	/// </summary>
	private float zPoint;
	
	/// <summary>
	/// Flight time of the player's shot to its landing point; aimovement adds it to each AI hit
	/// time.
	/// </summary>
	private float requiredTime;
	
	private Vector3 xposition;
	private float  speedValueMaxAImode;
	public float angleAlphaLob;
	private float xRotation1;
	private Vector3 velocityDir;
	
	private float angleAlphaSmash;
	public float angleAlphaServe;
	public float angleAlphaDrop;
	public float calculatedSpeedValue;
	public float limitZDifference;
	private float xpositionConstraintPVe;
	private float xpositionConstraintNVe;
	public float referencePointR;
	public float referencePointL;
	
	public float[] expectedHightPosAI;
	/// <summary>
	/// Launch elevation in degrees above horizontal for the current shot.
	/// </summary>
	private float angleAlpha;
	private int shotIndex;
	
	/// <summary>
	/// Scratch slots for aimovement, one per entry of expectedHightPosAI, so that array must have
	/// at most five entries.
	/// </summary>
	private Vector3[] hitPosAI={new Vector3(), new Vector3(), new Vector3(), new Vector3(), new Vector3()};
	private float[] hitTimeAI ={0f,0f,0f ,0f ,0f};
	
	
	public GameObject trailmanager;
	private GameObject trail;
	
	private eSmash eSmashType;
	private eFinger eFingerType;
	public eInputMode eInputModeType;
	public eShot eShotType;
		
	public bool trailflag;
	
	
	private void Awake()
	{	
		this.enabled=true;
		// instance points at the most recently awakened userInput; OnDestroy removes the four
		// handlers subscribed below.
		instance=this;
		
		EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.GiveUp += Pause;
        EventManager.Rematch += Pause;
	}
	
	void Start () {
		// FixedUpdate stays idle until assignBallServe or assignBallGamePlay re-enables the
		// component.
		this.enabled=false;
	 	// Only the iPhone player reads touches; every other platform, including other mobile ones,
	 	// takes the mouse path.
	 	iosDevice=Application.platform == RuntimePlatform.IPhonePlayer;
		mscrBallGenerator=gameObject.GetComponent<BallGenerator>();
	}
	
	void FixedUpdate ()
	{
		//Desktop input start
		if(!iosDevice){
		Ray rayScreen = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
			if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)){
					// These screen-side points sit 2 units along the camera ray and only measure
					// the drag's length and whether it went left or right.
					startPointScreen=rayScreen.GetPoint(2.0f);
					endPointScreen=rayScreen.GetPoint(2.0f);
					
					dx =0; dy = 0;
					
				// A swipe starts only if the press lands on userControlLayer and no swipe is
				// active. The right button is checked first, so pressing both buttons gives
				// Double.
				if(Physics.Raycast(rayScreen,out hit, Mathf.Infinity, userControlLayer)==true){
					if(activateControl==false){
						RemoveCamMoveScript();
						startTime=Time.time;
						activateControl=true;
						if(Input.GetMouseButtonDown(1)){
						eFingerType=eFinger.Double;
						}
						else if(Input.GetMouseButtonDown(0)){
						eFingerType= eFinger.Single;
						}
			if(hit.collider.tag=="HiddenPlane"){
				startPoint=hit.point;
			}
			
			// A wall hit is carried down to height 1. touchRayFromAI is the ray's angle from
			// straight down, and midValue is how far the ray moves sideways while dropping from
			// the hit height to 1: a hit at y 3 at 45 degrees gives |2*tan 45| = 2 units past the
			// anchor.
			if(hit.collider.tag=="wall"){
				Quaternion ballRotation= Quaternion.LookRotation(rayScreen.direction);
				ballRotation.x=0;
				float touchRayFromAI=Vector3.Angle(-Vector3.up, rayScreen.direction);
				float midValue= Mathf.Abs((hit.point.y - 1)*Mathf.Tan(Mathf.Deg2Rad*touchRayFromAI));
				Vector3 anchorPoint=new  Vector3(hit.point.x,1,hit.point.z);
				startPoint=anchorPoint + ballRotation* (Vector3.forward)*midValue;
			}
					}
				}
			}
			
				//Applying force
			if(activateControl==true){
				if(Input.GetMouseButton(0) || Input.GetMouseButton(1)){
					if(Input.GetAxis("Mouse X") !=0 || Input.GetAxis("Mouse Y")!=0){
						// Mouse axes are scaled by 3*speed*Time.deltaTime, which in FixedUpdate is
						// the fixed step: with speed 4, a step of 0.02 and Mouse X 1, dx grows by
						// 0.24.
						dx += 3*Input.GetAxis("Mouse X") * speed *Time.deltaTime;
						dy += 3*Input.GetAxis("Mouse Y") * speed *Time.deltaTime;
						endPointScreen=rayScreen.GetPoint(2.0f);						
					}
				}
			}
	
			// && binds tighter than ||, so the swipe ends on a button release after at least 0.1
			// screen-side units of drag, or on any step once the drag reaches 0.2, even with the
			// button still held.
			if((Input.GetMouseButtonUp(0) ||
					Input.GetMouseButtonUp(1) ) && Vector3.Distance(endPointScreen, startPointScreen) >=0.1f|| Vector3.Distance(endPointScreen, startPointScreen) >=0.2f){
					if(activateControl==true){
						if(Physics.Raycast(rayScreen,out hit, Mathf.Infinity, userControlLayer)==true){
							endtime=Time.time;
							if(hit.collider.tag=="HiddenPlane"){
							
								endPoint=hit.point;
								// Levelling endPoint to startPoint's height keeps appliedDir
								// horizontal.
								endPoint.y=startPoint.y;
								
								// The world end point is mirrored to the side the pointer moved on
								// screen: with start x 1, end x 0.4 and a rightward drag, end x
								// becomes 1.6.
								if(endPointScreen.x >= startPointScreen.x){
									if(endPoint.x < startPoint.x){
									float offset=Mathf.Abs(startPoint.x - endPoint.x);
									endPoint.x = startPoint.x+offset;
									}
								}
								else{
									if(endPoint.x > startPoint.x){
									float offset=Mathf.Abs(startPoint.x - endPoint.x);
									endPoint.x = startPoint.x-offset;
									}
								}
							}
							
							
							
							if(hit.collider.tag=="wall"){
								
									Quaternion ballRotation= Quaternion.LookRotation(rayScreen.direction);
									ballRotation.x=0;
									float touchRayFromAI=Vector3.Angle(-Vector3.up, rayScreen.direction);
									float midValue= Mathf.Abs((hit.point.y - 1)*Mathf.Tan(Mathf.Deg2Rad*touchRayFromAI));
									Vector3 anchorPoint=new  Vector3(hit.point.x,1,hit.point.z);
									endPoint=anchorPoint + ballRotation* (Vector3.forward)*midValue;
									endPoint.y=startPoint.y;
								
									if(endPointScreen.x >= startPointScreen.x){
										if(endPoint.x < startPoint.x){
										float offset=Mathf.Abs(startPoint.x - endPoint.x);
										endPoint.x = startPoint.x+offset;
										}
									}
									else{
										if(endPoint.x > startPoint.x){
										float offset=Mathf.Abs(startPoint.x - endPoint.x);
										endPoint.x = startPoint.x-offset;
										}
									}
								
							}
								
						}
						// This also runs when the release ray misses, and then endPoint and
						// endtime keep their earlier values.
						activateControl = false;
						swipeValueCalculation();
					}
				}
			
						
		}
		//Desktop input end
		
		
		//iOS device input reading start
		
		if(iosDevice){
		// Only the touch with fingerId 0 starts, drives and ends a swipe; other touches count only
		// toward touchCount.
		for(int i =0 ; i < Input.touches.Length;i++){
			Ray rayScreen = Camera.main.ScreenPointToRay(Input.touches[i].position);
			RaycastHit hit;
		if(Input.touches[i].fingerId==0){
			if(Input.touches[i].phase==TouchPhase.Began){
				// Unlike the mouse path, startTime is reset on every touch start, even when the
				// ray misses or a swipe is already active.
				startTime=Time.time;
				startPointScreen=rayScreen.GetPoint(2.0f);
					endPointScreen=rayScreen.GetPoint(2.0f);
					
					dx =0; dy = 0;
				if(Physics.Raycast(rayScreen,out hit, Mathf.Infinity, userControlLayer)==true){
					if(activateControl==false){
						RemoveCamMoveScript();
						
						activateControl=true;
						if(hit.collider.tag=="HiddenPlane"){
							startPoint=hit.point;
						}
						// The finger count is read at the start of the swipe; with three or more
						// touches, eFingerType keeps its previous value.
						if(Input.touchCount==1){
						eFingerType= eFinger.Single;
						}
						else if(Input.touchCount==2){
						eFingerType=eFinger.Double;
						}
						
					if(hit.collider.tag=="wall"){
				Quaternion ballRotation= Quaternion.LookRotation(rayScreen.direction);
				ballRotation.x=0;
				float touchRayFromAI=Vector3.Angle(-Vector3.up, rayScreen.direction);
				float midValue= Mathf.Abs((hit.point.y - 1)*Mathf.Tan(Mathf.Deg2Rad*touchRayFromAI));
				Vector3 anchorPoint=new  Vector3(hit.point.x,1,hit.point.z);
				startPoint=anchorPoint + ballRotation* (Vector3.forward)*midValue;
			}
					}
					
				}
			}
			
			
			//Applying force
			if(activateControl==true){
				if(Input.touches[i].phase==TouchPhase.Moved){
					if(Input.touches[i].deltaPosition.x !=0 || Input.touches[i].deltaPosition.y!=0){
						// Touch deltas are not multiplied by 3 as the mouse axes are. The minus on
						// dy has no effect, because only the length of (dx, dy) is used.
						dx += Input.touches[i].deltaPosition.x * speed *Time.deltaTime;
						dy -= Input.touches[i].deltaPosition.y * speed *Time.deltaTime;
						endPointScreen=rayScreen.GetPoint(2.0f);
						
						
					}
				}
			}
	
			// Precedence works as on the mouse path: a drag of 0.2 or more ends the swipe without
			// the finger lifting.
			if(Input.touches[i].phase==TouchPhase.Ended && Vector3.Distance(endPointScreen, startPointScreen) >=0.1f || Vector3.Distance(endPointScreen, startPointScreen) >=0.2f){
					if(activateControl==true){
						if(Physics.Raycast(rayScreen,out hit, Mathf.Infinity, userControlLayer)==true){
							endtime=Time.time;
							if(hit.collider.tag=="HiddenPlane"){
							
								endPoint=hit.point;
								endPoint.y=startPoint.y;
								
								if(endPointScreen.x >= startPointScreen.x){
									if(endPoint.x < startPoint.x){
									float offset=Mathf.Abs(startPoint.x - endPoint.x);
									endPoint.x = startPoint.x+offset;
									}
								}
								else{
									if(endPoint.x > startPoint.x){
									float offset=Mathf.Abs(startPoint.x - endPoint.x);
									endPoint.x = startPoint.x-offset;
									}
								}
							}
							
							
							
							if(hit.collider.tag=="wall"){
									
									Quaternion ballRotation= Quaternion.LookRotation(rayScreen.direction);
									ballRotation.x=0;
									float touchRayFromAI=Vector3.Angle(-Vector3.up, rayScreen.direction);
									float midValue= Mathf.Abs((hit.point.y - 1)*Mathf.Tan(Mathf.Deg2Rad*touchRayFromAI));
									Vector3 anchorPoint=new  Vector3(hit.point.x,1,hit.point.z);
									endPoint=anchorPoint + ballRotation* (Vector3.forward)*midValue;
									endPoint.y=startPoint.y;
								
									if(endPointScreen.x >= startPointScreen.x){
										if(endPoint.x < startPoint.x){
										float offset=Mathf.Abs(startPoint.x - endPoint.x);
										endPoint.x = startPoint.x+offset;
										}
									}
									else{
										if(endPoint.x > startPoint.x){
										float offset=Mathf.Abs(startPoint.x - endPoint.x);
										endPoint.x = startPoint.x-offset;
										}
									}
								
							}
								
						}
						activateControl = false;
						swipeValueCalculation();
					}
				}
		}
		}
		}
		//iOS device input reading end
		
		if(gameplayBall != null && ballhitCondflag==true){
		if((gameplayBall.transform.position.z) <= -2)
     	{
    		if((gameplayBall.transform.position.z) >= -9){
			ballhitCondflag=false;
			// A rally return needs serve off with the AI as sender; a serve needs serve on with
			// the player as sender.
			if(mstrainingBallScript.eServeOnOffCheck==trainingBallScript.eServeOnOff.serveOff &&
				 mstrainingBallScript.senderPlayer==trainingBallScript.eScoreEnum.scoreAI){
			ballHittingCondition();
			}
	
			else if( mstrainingBallScript.eServeOnOffCheck==trainingBallScript.eServeOnOff.serveOn &&
					 mstrainingBallScript.senderPlayer==trainingBallScript.eScoreEnum.scorePlayer){
				playerHitBallServe();
				
			}
			
					
					
			}
		}
		}
	}
	
	/// <summary>
	/// Removes the camera mover that playerHitBall adds, and only when the main camera carries a
	/// MoveCamera.
	/// </summary>
	private void RemoveCamMoveScript(){
		if(Camera.main.GetComponent<MoveCamera>()!=null){
			MoveCamera.instance.RemoveCameraScript();	//removes the move camera scripts
		}
	}
	
	/// <summary>
	/// Turns the swipe into a force, a direction and a shot type. calculatedTime is in tenths of a
	/// second, so dx 3 and dy 4 over 0.3 s give force 5, time 3 and speed 1.67, a normal shot; a
	/// speed of 9 or more is a smash. If the start and end times are equal, a nonzero force divides
	/// to infinity and counts as a smash.
	/// </summary>
	private void swipeValueCalculation(){
		
			calculatedTime=(endtime-startTime)*10f;
			appliedForce = Mathf.Sqrt(dx*dx + dy*dy);
				float calculatedspeedValue = (appliedForce/calculatedTime);
				if(calculatedspeedValue>=9f){
					
					eSmashType=eSmash.smash;
				}
				else{
				eSmashType=eSmash.normal;
				}
				// The force is capped at 2.5 only after the smash test, so the cap never changes
				// smash detection.
				appliedForce = appliedForce >= 2.5f ? 2.5f: appliedForce;
				appliedDir = (endPoint - startPoint).normalized;
				
			// On a serve, only a single-finger swipe toward +z arms the hit. In a rally, a
			// single-finger swipe toward -z is a lob, toward +z a smash, and a double-finger swipe
			// toward -z is a drop. Any other swipe keeps the previous eShotType but still arms the
			// hit.
			switch(mstrainingBallScript.eServeOnOffCheck){
			case trainingBallScript.eServeOnOff.serveOn:
				if(eFingerType==eFinger.Single && appliedDir.z > 0.0f){
					ballhitCondflag=true;
				}
				break;
			
			case trainingBallScript.eServeOnOff.serveOff:
				if(eFingerType==eFinger.Single  && appliedDir.z < 0.0f){
					eShotType=eShot.lobShot;
					
					}
				
				
				else if(eFingerType==eFinger.Single && appliedDir.z > 0.0f){
					eShotType=eShot.smashShot;
					}
					
					else if(eFingerType==eFinger.Double  && appliedDir.z < 0.0f ){
					eShotType=eShot.dropShot;
					}
					
					ballhitCondflag=true;
				break;
			
			}
			
	}
	
	/// <summary>
	/// assignBallGamePlay and ballHittingCondition act only in aiMode; in machineMode they leave
	/// the ball alone.
	/// </summary>
	public void setInputModevalue(eInputMode eInputModeVar){
				eInputModeType= eInputModeVar;
	}
	
	/// <summary>
	/// Disables input while the swipe values are cleared and the ball is bound, marks the ball as
	/// serving, then enables input.
	/// </summary>
	public void assignBallServe(GameObject ball){
		this.enabled=false;
		resetSwipeVariableBeforeSwipe();
		gameplayBall=ball;
		mstrainingBallScript=gameplayBall.GetComponent<trainingBallScript>();
		mstrainingBallScript.serveFind(trainingBallScript.eServeOnOff.serveOn);
		this.enabled=true;
	}
	
	
	/// <summary>
	/// In machineMode the ball is not bound and the component is not enabled here.
	/// </summary>
	public void assignBallGamePlay(GameObject ball){
		switch(eInputModeType){
		case eInputMode.aiMode:
			resetSwipeVariableBeforeSwipe();
			gameplayBall=ball;
			mstrainingBallScript=gameplayBall.GetComponent<trainingBallScript>();
			this.enabled=true;
			break;
		case eInputMode.machineMode:
			break;
		}
			
	}
	
	
	/// <summary>
	/// A serve always aims at floor z 11 with angleAlphaServe; its direction comes from the swipe's
	/// appliedDir.
	/// </summary>
	public void playerHitBallServe(){
			zPoint = 11f;
			angleAlpha = angleAlphaServe;
			playerHitBall();
			
	}
	
	public void ballHittingCondition(){
		
		switch(eInputModeType){
		case eInputMode.machineMode:
			
			break;
		case eInputMode.aiMode:
			
			// Switching to serve off here lets playerHitBall run its AI prediction for this shot.
			mstrainingBallScript.serveFind(trainingBallScript.eServeOnOff.serveOff);
			
			switch(eShotType){
				case eShot.dropShot:
					shotIndex=0;
					// With force in [0, 2.5], a drop lands at z 9 to 11, a lob at 14 to 18 and
					// either smash at 16 to 19.
					zPoint = 4*appliedForce/5 + 9;
					angleAlpha = angleAlphaDrop;
					appliedDir=new Vector3(-appliedDir.x/2, appliedDir.y, -appliedDir.z); //ssetting drop shot in z axis only
	
					break;
				
				case eShot.lobShot:
					shotIndex=1;
					zPoint = 8*appliedForce/5 + 14;
					angleAlpha = angleAlphaLob;
					// As with the drop, the lob swipe points toward -z, so it is flipped toward +z
					// and its sideways part is halved.
					appliedDir=new Vector3(-appliedDir.x/2, appliedDir.y, -appliedDir.z);
					
					break;
				
				case eShot.smashShot:
					switch(eSmashType){
						case eSmash.normal:
							shotIndex=2;
							zPoint =  6*appliedForce/5 + 16.0f;
							// calculatedTime/10 is the swipe time in seconds, so a 0.3 s normal
							// smash launches at 20*0.3 + 8 = 14 degrees; a fast smash uses a flat
							// 3.2.
							angleAlpha = 20* calculatedTime/10 +8.0f;
						break;
						case eSmash.smash:
							shotIndex=3;
							zPoint =  6*appliedForce/5 + 16.0f;
							angleAlpha = 3.2f;
						break;
					}

					
					break;

			}
				// The shot is struck only if the ball's drop point x lies within ±limitpointX;
				// otherwise the velocity and swipe values are left unchanged.
				if(mstrainingBallScript.ballPositionDropAI.x <=mstrainingBallScript.limitpointX
				&& mstrainingBallScript.ballPositionDropAI.x >=-mstrainingBallScript.limitpointX ){
			playerHitBall();
				}
			
			break;
		}

	}


	/// <summary>
	/// Sets the ball's velocity to reach a floor point. In a rally, it then predicts the return
	/// flight for the AI and moves the camera. It ends by disabling input.
	/// </summary>
	private void playerHitBall(){
		gameplayBall.rigidbody.useGravity =true;
			gameplayBall.rigidbody.isKinematic=false;
			
			// The target starts straight ahead at the ball's x and floor height 0.2, then is
			// pushed sideways by the swipe's angle from +z: at 30 degrees and 10 units away,
			// sideOffset is 10*tan 30 = 5.77.
			Vector3 floorTarget= new Vector3(gameplayBall.transform.position.x,0.2f, zPoint);
			
			float targetDistance= Vector3.Distance( gameplayBall.transform.position, floorTarget);
			float yzAngle1=Vector3.Angle(Vector3.forward ,appliedDir);
			float sideOffset= targetDistance* Mathf.Tan(yzAngle1*Mathf.Deg2Rad);
			

			if(appliedDir.x >= 0){
			xposition=floorTarget+ Vector3.right* sideOffset;
			// xposition.x is clamped to the range from -(ball x - referencePointL) to
			// referencePointR - ball x.
			xpositionConstraintPVe= referencePointR - gameplayBall.transform.position.x;
			xpositionConstraintNVe=gameplayBall.transform.position.x -referencePointL;
			if(xposition.x <= -xpositionConstraintNVe){
			xposition.x = -xpositionConstraintNVe;
			}
			
			else if(xposition.x >= xpositionConstraintPVe){
			xposition.x= xpositionConstraintPVe;
			}
			
			
			}
			if(appliedDir.x < 0){
			xposition=floorTarget- Vector3.right* sideOffset;
			xpositionConstraintPVe= referencePointR- gameplayBall.transform.position.x;
			xpositionConstraintNVe=gameplayBall.transform.position.x -referencePointL;
			if(xposition.x <= -xpositionConstraintNVe){
			xposition.x = -xpositionConstraintNVe;
			}
			
			else if(xposition.x >= xpositionConstraintPVe){
			xposition.x= xpositionConstraintPVe;
			}
			}
			
		
		
		float balldistance= Vector3.Distance(gameplayBall.transform.position,xposition);
		Vector3 targetDir=(xposition-gameplayBall.transform.position).normalized;
		Vector3 xzVector=new Vector3(targetDir.x, 0,targetDir.z).normalized;
		
		float xzAngle=Vector3.Angle(targetDir, xzVector);
		
		// Uses the range of a projectile launched angleAlpha above horizontal along a line falling
		// by xzAngle, range = v²(sin(2α+θ)+sinθ)/(g cos²θ); numerator2/denominator2 is that
		// formula rearranged for v².
		float numerator2=(balldistance)*Mathf.Abs(Physics.gravity.y)*(Mathf.Cos(xzAngle*Mathf.Deg2Rad)*Mathf.Cos(xzAngle*Mathf.Deg2Rad));
			
			 float denominator2 = Mathf.Sin((2*angleAlpha + xzAngle)*Mathf.Deg2Rad) + Mathf.Sin(xzAngle*Mathf.Deg2Rad);
			
			 speedValueMaxAImode = Mathf.Sqrt(numerator2/denominator2);
			
		
		// xRotation1 is the signed yaw from +z to the target, positive when the cross product
		// points up; velocityDir is forward pitched up by angleAlpha and then turned by that yaw.
		xRotation1=Vector3.Angle(Vector3.forward, xzVector);
		xRotation1=(Vector3.Cross(Vector3.forward,xzVector).y > 0.0f)? xRotation1: -xRotation1;
		velocityDir=Quaternion.Euler(-angleAlpha,0 ,0)*Vector3.forward;
		velocityDir=Quaternion.Euler(0,xRotation1 ,0) *velocityDir;
		
		calculatedSpeedValue=speedValueMaxAImode;
		
		// A zero velocity is not applied, and then no score is recorded.
		if(velocityDir*calculatedSpeedValue!=Vector3.zero){
		
		gameplayBall.rigidbody.velocity=velocityDir*calculatedSpeedValue;
		mstrainingBallScript.scoreFind(trainingBallScript.eScoreEnum.scorePlayer);
		}
		
		// This reads the static trainingBallScript.instance, so the prediction runs only in a
		// rally and never on a serve.
		if(trainingBallScript.instance.eServeOnOffCheck==trainingBallScript.eServeOnOff.serveOff){
		Vector3 currentposition = gameplayBall.transform.position;
		Vector3 playerHitvel=gameplayBall.rigidbody.velocity;

		// requiredTime is the flight time down the same slope, 2v·sin(α+θ)/(g cosθ); range is
		// recomputed from the velocity actually applied.
		float component1 =playerHitvel.magnitude * Mathf.Sin((angleAlpha+xzAngle)*Mathf.Deg2Rad);
		requiredTime= (2*component1)/(Mathf.Abs(Physics.gravity.y) * Mathf.Cos(Mathf.Deg2Rad * xzAngle));
			
		float numeratorRange=(playerHitvel.sqrMagnitude)*(Mathf.Sin((2*angleAlpha + xzAngle)*Mathf.Deg2Rad) + Mathf.Sin(xzAngle*Mathf.Deg2Rad));
		float denominatorRange= Mathf.Abs(Physics.gravity.y) * (Mathf.Cos(xzAngle *Mathf.Deg2Rad)*Mathf.Cos(xzAngle*Mathf.Deg2Rad));
		float range = numeratorRange/denominatorRange;
			
		// hitpoint is the predicted landing spot along the swipe direction, where aimovement
		// models the bounce.
		Vector3 hitpoint= currentposition + (appliedDir.normalized)*(range);
		
		float sinSquaredAlpha=Mathf.Sin(Mathf.Deg2Rad*angleAlpha)*Mathf.Sin(angleAlpha*Mathf.Deg2Rad);
		// verticalSpeed is the fall speed on reaching height 0.2, sqrt(v²sin²α + 2g(y - 0.2));
		// AIvel takes it as upward for the bounce.
		float verticalSpeed=Mathf.Sqrt(playerHitvel.sqrMagnitude*sinSquaredAlpha+ 2*Mathf.Abs(Physics.gravity.y)*(currentposition.y-0.2f));
		
		
		Vector3 AIvel= new Vector3(playerHitvel.x, verticalSpeed,playerHitvel.z);
		
		if(AIController.instance !=null){
			aimovement(AIvel, hitpoint);
		}
		
		// ballVelocity still holds the value stored by the last resetSwipeVariableAfterHit, which
		// runs only after this block; the camera then glides toward mscrBallGenerator.camPosition.
		if(ballVelocity.magnitude > 0.0f){
			Camera.main.gameObject.AddComponent<MoveCamera>();
				MoveCamera objMoveCamera=Camera.main.gameObject.GetComponent<MoveCamera>();
		objMoveCamera.speed=Mathf.Abs(Camera.main.transform.position.x - mscrBallGenerator.camPosition.x);
		objMoveCamera.dir=(mscrBallGenerator.camPosition - Camera.main.transform.position).normalized;
		objMoveCamera.targetPos=mscrBallGenerator.camPosition;
		}
	
		
		}
		
				
		resetSwipeVariableAfterHit();
	}
	
	
	/// <summary>
	/// Predicts where the AI can meet the ball after it bounces at balldropPos with velocity
	/// vlvector. For each height h below the peak u²/(2g), time = |u - sqrt(u² + 2gh)|/g; with u 5,
	/// h 1 and g 9.81 that is 0.171 s, travelled at the horizontal speed.
	/// </summary>
	void aimovement(Vector3 vlvector, Vector3 balldropPos){
		
				Vector3 horizontalVector= new Vector3(vlvector.x, 0, vlvector.z );	
				float angle=Vector3.Angle(vlvector, horizontalVector);
				// Leftover targets are cleared only when both lists are non-empty.
				if(AIController.instance !=null && AIController.instance.selectedhitPosUserInput.Count !=0
					&& AIController.instance.selectedhitTimeUserInput.Count !=0){
					AIController.instance.selectedhitPosUserInput.Clear();
					AIController.instance.selectedhitTimeUserInput.Clear();
				}
				
				
				float vlmagnitude=vlvector.magnitude;
				float upVmagnitude=vlmagnitude* Mathf.Sin(angle*Mathf.Deg2Rad);
				
				float peakHeight=-((upVmagnitude * upVmagnitude)/( 2*Physics.gravity.y));
				// The loop stops at the first height at or above the peak, so any later heights
				// are skipped even if they are lower.
				for(int i=0 ; i <expectedHightPosAI.Length;i++){
					if(expectedHightPosAI[i] < peakHeight){
						
						float root =Mathf.Sqrt(upVmagnitude * upVmagnitude + 2*Mathf.Abs(Physics.gravity.y) * expectedHightPosAI[i] );
						float numerator=Mathf.Abs(upVmagnitude - root);
						float denominator = Physics.gravity.y;
						float time = Mathf.Abs(numerator / denominator);
						float distance=horizontalVector.magnitude * time;
						
								
						Vector3 hitPos= balldropPos + (horizontalVector.normalized)*distance;
						hitPos=new Vector3(hitPos.x,expectedHightPosAI[i],hitPos.z);
						hitPosAI[i]=hitPos;
						// The hit time counts from the player's shot: the flight to the bounce
						// plus the time after it. Only points with z strictly between 8 and 25 are
						// passed on.
						hitTimeAI[i]=(time + requiredTime);
						
						if(hitPosAI[i].z < 25.0f && hitPosAI[i].z > 8.0f){
						AIController.instance.selectedhitPosUserInput.Add(hitPosAI[i]);
				
						AIController.instance.selectedhitTimeUserInput.Add(hitTimeAI[i]);
						}
						
					}
					else{
						break;
					}
						
				}
		
				// AIController.aiMovement is called only when at least one point was kept, and
				// both lists are emptied afterwards.
				if(AIController.instance !=null && AIController.instance.selectedhitPosUserInput.Count !=0
					&& AIController.instance.selectedhitTimeUserInput.Count !=0){
					AIController.instance.aiMovement(balldropPos);
					AIController.instance.selectedhitPosUserInput.Clear();
					AIController.instance.selectedhitTimeUserInput.Clear();
				}
		
	}
	
		/// <summary>
		/// Disabling here means no input is read until a ball is assigned again; ballVelocity keeps
		/// the launch velocity for the next camera check in playerHitBall.
		/// </summary>
		public void resetSwipeVariableAfterHit(){
		this.enabled=false;
		if(gameplayBall!=null){
		ballVelocity =gameplayBall.rigidbody.velocity;
		mstrainingBallScript.reflectionflag=false;
		}
		
		activateControl = false;
		appliedDir = Vector3.zero;
		appliedForce = 0;
		dx =0; dy = 0;
	}
	
	/// <summary>
	/// Unlike the after-hit reset, this also disarms any pending hit and leaves the component's
	/// enabled state alone.
	/// </summary>
	void resetSwipeVariableBeforeSwipe(){
		ballhitCondflag=false;
		activateControl = false;
		appliedForce = 0;
		appliedDir = Vector3.zero;
		dx =0; dy = 0;
	}
	
	
	/// <summary>
	/// Keeps at most one trail. A destroyed trail compares equal to null in Unity once destruction
	/// completes, so a later call can create a new one.
	/// </summary>
	public void trailgeneration(){
		if(trail==null){
		trail=Instantiate(trailmanager) as GameObject;
		}
	}
	
	public void traildestroy(){
		if(trail !=null){
			Destroy(trail.gameObject);	//removes the trail
		}
	}
	
	/// <summary>
	/// GiveUp and Rematch use this handler too, so they also stop input until Resume or the next
	/// assign.
	/// </summary>
	private void Pause()
    {
        this.enabled = false;
    }

    private void Resume()
    {
        this.enabled = true;
    }

	// The events are static, so a destroyed component must leave them.
	private void OnDestroy()
	{
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		EventManager.GiveUp -= Pause;
		EventManager.Rematch -= Pause;
	}
	
}
