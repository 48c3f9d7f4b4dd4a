/*
 * Drives the computer opponent in a ball game: it serves by launching the ball at a speed solved
 * for a fixed angle, chases a hit point picked by weighted random from lists other code fills, and
 * returns the ball when it enters its trigger. The movement calls (aiMovementServe, aiMovement,
 * aimovementBall) set shared fields that FixedUpdate reads each step: hitPositionAI, timeAI,
 * followTime, appliedAISpeed and aiTranslate. They also set p and xtargetPosAI, which
 * OnTriggerEnter reads to aim the return. Low stamina lowers the applied speed, so a long chase
 * can turn into a miss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AIController : MonoBehaviour {
	
	/// <summary>
	/// Movement mode FixedUpdate applies: outside and inside chase hitPositionAI at a fixed speed,
	/// missinside chases with a speed that drains each step, and backatinitialposition heads for
	/// aiDefaultPosition.
	/// </summary>
	private enum Translate{
		outside,
		inside,
		missinside,
		backatinitialposition
	}
	
	float camPositionAI;
	float xtargetPosAI;
	float timeTaken;
	float followTime;
	float distance;
	float aiSpeed;
	float timeAI;
	float mftimeAI;
	float mffollowTime;
	Translate aiTranslate;
	public Vector3 aiDefaultPosition;
	public Vector3 aiDefaultVelocity;
	userInput msuserInput;
	public string AIName;
	public Vector3 ballvelocity1;
	public Vector3 cameraMoveZpos;
	Vector3 targetPositionAI;
	Vector3 horzPositionAI;
	Vector3 tiltDir;
	public Vector3 dropBallPositionServePos1;
	public Vector3 dropBallPositionServePos2;
	Vector3 horzDir;
	Vector3 velocityDir;
	Vector3 ballpositionAISide;
	Vector3 hitPositionAI;
	Vector3 dropPositionAi;	
	Vector3 aiPosition;
	float dirAngleAI;
	float disAItoTargetPosition;
	float NumeratorSpeedAI;
	float DenominatorSpeedAI;
	float speedValueAI;
	float xRotation;
	float disCurnttoInitialPosition;
	float alphaAngle;
	float zPosition;
	
	public float[] shotSelctionProbability;
	public float[] shotVariationProbability;
	public float[] throwAngle;
	public float[] zPositiontarget;
	public float rotationAngleServe;
	public float aimoveSpeedServe;
	bool aimoveServeFlag;
	bool triggerflag;
	public float dropPositionBallMin;
	public float dropPositionBallMax;
	/// <summary>
	/// Stamina for the current point; the movement calls use full speed when pointStamina/5 reaches
	/// speedCutOff and otherwise scale speed by pointStamina/100.
	/// </summary>
	public float pointStamina;
	public float AIStamina;
	public float InitialAIStamina;
	public float speedCutOff;
	public float distanceCutOff;
	public float resetSpeed;
	public float staminaReducingFact;
	public float appliedAISpeed;
	
	/// <summary>
	/// p is the shot index set by aimovementBall, or fixed at 5 by aiMovementServe, and read by
	/// OnTriggerEnter to pick zPositiontarget and throwAngle.
	/// </summary>
	int i, j, k, p;
	float maxXpos, minXpos, maxXpos1, maxXpos2, minXpos1, minXpos2, wrongXmax, wrongXmin, wrongX;
	
	List <float>selectedShotVariation = new List<float>();
	public List<Vector3> selectedhitPos = new List<Vector3>();
	public List<Vector3> selectedhitPosUserInput = new List<Vector3>();
	public List<float> selectedhitTime = new List<float>();
	public List<float> selectedhitTimeUserInput = new List<float>();
	
	public Texture AIphoto;
	trainingBallScript mScrBallHandler;
	/// <summary>
	/// Set in Start to the last controller started; aiServe does nothing while it is null.
	/// </summary>
	public static AIController instance;
	// Use this for initialization
	void Start () {
		msuserInput = GameObject.FindGameObjectWithTag("GameController").GetComponent("userInput") as userInput;
		instance = this;
		// These handlers are removed in OnDestroy so the static events never call into a destroyed
		// controller.
		EventManager.Pause += Pause;
		EventManager.Resume += Resume;
		EventManager.Rematch += Rematch;
		EventManager.GiveUp += GiveUp;
	}
	
	void FixedUpdate () {		
		
		// The serve repositioning started by setaiPositionplayerServe runs for mffollowTime
		// seconds, independently of the chase below.
		if(aimoveServeFlag){		
			transform.position = Vector3.MoveTowards(transform.position, aiPosition,aimoveSpeedServe*Time.deltaTime);
			if(Time.time - mftimeAI >= mffollowTime){
				aimoveServeFlag = false;
			}
		}
		
		// Movement only runs for followTime seconds after timeAI, and each movement call resets
		// both; inside FixedUpdate, Time.deltaTime is the fixed step.
		if(Time.time - timeAI < followTime){
			switch(aiTranslate){
			case Translate.outside :
				transform.position = Vector3.MoveTowards(transform.position, hitPositionAI,appliedAISpeed*Time.deltaTime);			
				break;
			case Translate.missinside :
				// Speed drops by one unit per second of elapsed time until it reaches zero, so the
				// AI stops short of hitPositionAI; starting at 3, it moves for about 3 seconds if
				// followTime allows.
				if(appliedAISpeed > 0){
					transform.position = Vector3.MoveTowards(transform.position, hitPositionAI,appliedAISpeed*Time.deltaTime);		
					appliedAISpeed -= Time.deltaTime;
				}			
				break;
			case Translate.inside :
				transform.position = Vector3.MoveTowards(transform.position, hitPositionAI,appliedAISpeed*Time.deltaTime);			
				break;
			case Translate.backatinitialposition :
				transform.position = Vector3.MoveTowards(transform.position, aiDefaultPosition,appliedAISpeed*Time.deltaTime);			
				break;
			}
		}
	}
	
	public void aiServe(GameObject ballInSceneServe){
		if(ballInSceneServe.gameObject != null && instance != null)
		{
			transform.GetChild(0).animation.CrossFade("Hit");
			
			trainingBallScript.instance.serveFind(trainingBallScript.eServeOnOff.serveOn);
			// Alternates between the two serve targets on the parity of the AI serve count.
			targetPositionAI = BallGenerator.aiserveCount % 2 == 0 ? dropBallPositionServePos1 : dropBallPositionServePos2;
			tiltDir = (targetPositionAI - ballInSceneServe.transform.position).normalized;
			horzPositionAI = new Vector3(ballInSceneServe.transform.position.x, 0.2f,ballInSceneServe.transform.position.z);							
			horzDir = (targetPositionAI - horzPositionAI).normalized;
			// dirAngleAI is the unsigned angle between the flat direction and the straight line to
			// the target, as seen from the ball.
			dirAngleAI = Vector3.Angle(horzDir, tiltDir);		
			disAItoTargetPosition = Vector3.Distance(targetPositionAI,ballInSceneServe.transform.position);
			// Launch speed at angle α = rotationAngleServe reaching a point d away along a line at
			// angle β: v = sqrt(d·g·cos²β / (sin(2α+β) + sin β)). With α 45, β 0, d 10 and g 9.81,
			// this gives sqrt(98.1) ≈ 9.9.
			NumeratorSpeedAI = disAItoTargetPosition*Mathf.Abs(Physics.gravity.y)*Mathf.Cos(dirAngleAI*Mathf.Deg2Rad)*Mathf.Cos(dirAngleAI*Mathf.Deg2Rad);
			DenominatorSpeedAI = Mathf.Sin((2*rotationAngleServe + dirAngleAI)*Mathf.Deg2Rad)+Mathf.Sin(dirAngleAI*Mathf.Deg2Rad);
			speedValueAI = Mathf.Sqrt(NumeratorSpeedAI/DenominatorSpeedAI);		
			// Signed yaw from world forward to the flat direction; the sign of the cross product's
			// y tells which side horzDir lies on.
			xRotation = Vector3.Angle(Vector3.forward, horzDir);
			xRotation = Vector3.Cross(Vector3.forward, horzDir).y > 0 ? xRotation : -xRotation;
			// Pitches forward up by the launch angle first, then yaws it, so the velocity heads
			// toward the target at the chosen elevation.
			velocityDir = Quaternion.Euler(-rotationAngleServe, 0, 0) * Vector3.forward;		
			velocityDir = Quaternion.Euler(0, xRotation, 0) * velocityDir;		
			// The ball is switched to a dynamic body so the new velocity and gravity take effect.
			ballInSceneServe.rigidbody.useGravity = true;
			ballInSceneServe.rigidbody.isKinematic = false;
			ballInSceneServe.rigidbody.velocity = velocityDir * speedValueAI;
			trainingBallScript.instance.reflectionflag = false;
			msuserInput.assignBallGamePlay(ballInSceneServe);
			trainingBallScript.instance.scoreFind(trainingBallScript.eScoreEnum.scoreAI);
		}
	}
	
	/// <summary>
	/// Starts a chase toward hitPosition, reached in time seconds, and prepares the return x. p is
	/// fixed at 5, so zPositiontarget and throwAngle need at least six entries for the serve reply.
	/// </summary>
	public void aiMovementServe(Vector3 hitPosition, float time, Vector3 dropPosition){
		triggerflag = false;
		timeAI = Time.time;
		selectedShotVariation.Clear();
		camPositionAI = BallGenerator.instance.camPositionGame.x;
		
		// Candidate return x values depend on which band the camera x is in; a camera x of exactly
		// 1 matches none of the three bands and leaves the values from the previous call.
		if(camPositionAI < -1f){
			maxXpos = Random.Range(3.0f,4.2f);
			minXpos = Random.Range(0.0f,3f);
			wrongX = Random.Range(4.3f,5);
		}
		
		if(camPositionAI < 1f && camPositionAI >= -1f){
			maxXpos1 = Random.Range(3.0f,4.2f);
			maxXpos2 = Random.Range(-3.0f,-4.2f);
			maxXpos = Random.Range(maxXpos1, maxXpos2);
			minXpos1 = Random.Range(1.0f,3f);
			minXpos2 = Random.Range(-1.0f,-3f);
			minXpos = Random.Range(minXpos2, minXpos1);
			wrongXmax = Random.Range(4.3f,5);
			wrongXmin = Random.Range(-5f,-4.3f);
			wrongX = Random.Range(wrongXmin, wrongXmax);
		}
		
		if(camPositionAI > 1f){
			minXpos = Random.Range(1.0f,4.2f);
			maxXpos = Random.Range(-3.0f,-4.2f);
			wrongX = Random.Range(-5f,4.3f);
		}
		
		
		// Order matters, because shotVariationProbability weights index 0 maxXpos, 1 minXpos, 2
		// the camera x and 3 wrongX.
		selectedShotVariation.Add(maxXpos);
		selectedShotVariation.Add(minXpos);
		selectedShotVariation.Add(camPositionAI);
		selectedShotVariation.Add(wrongX);
		hitPositionAI = hitPosition;
		dropPositionAi = dropPosition;
		timeTaken = time;
		followTime = timeTaken;
		distance = Vector3.Distance(hitPositionAI,transform.position);
		// Speed needed to arrive just as the time runs out; for example, 6 units over 1.5 s gives
		// 4.
		aiSpeed = distance/timeTaken;
		appliedAISpeed = aiSpeed;
		
		p = 5;
		
		// Tilts the body 90° about z toward the side of the hit point. When the x values are equal
		// both branches run and −90 wins; resetAIafterHit straightens the body again.
		if(transform.position.x >= hitPositionAI.x){
			transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
		}
		if(transform.position.x <= hitPositionAI.x){
			transform.rotation = Quaternion.AngleAxis(-90f, Vector3.forward);	
		}
		
		j = Choose(shotVariationProbability);
		xtargetPosAI = selectedShotVariation[j];
				
		// Because appliedAISpeed was just set to aiSpeed, a serve within reach always takes the
		// inside branch; otherwise the AI moves in outside mode at the same speed.
		if((distance <= distanceCutOff && dropPositionAi.x >= dropPositionBallMin) || (distance <= distanceCutOff && dropPositionAi.x <= dropPositionBallMax))
		{
			if(appliedAISpeed >= aiSpeed)
				aiTranslate = Translate.inside;
			else if(appliedAISpeed < aiSpeed)
				aiTranslate = Translate.missinside;			
		}
		else
		{
			aiTranslate = Translate.outside;
		}
	}
	
	/// <summary>
	/// Picks one hit point from selectedhitPosUserInput by weighted random and chases it;
	/// shotSelctionProbability must hold at least as many entries as that list.
	/// </summary>
	public void aiMovement(Vector3 dropPosition){
		triggerflag = false;
		selectedShotVariation.Clear();
		dropPositionAi = dropPosition;
		int numberAI = selectedhitPosUserInput.Count;
		float[] selectShotProbalityAI = new float[numberAI];
		float totalProbability = 0;
		
		camPositionAI = BallGenerator.instance.camPositionGame.x;
		
		if(camPositionAI < -1f){
			maxXpos = Random.Range(3.0f,4.2f);
			minXpos = Random.Range(0.0f,3f);
			wrongX = Random.Range(4.3f,5);
		}
		
		if(camPositionAI < 1f && camPositionAI >= -1f){
			maxXpos1 = Random.Range(3.0f,4.2f);
			maxXpos2 = Random.Range(-3.0f,-4.2f);
			maxXpos = Random.Range(maxXpos1, maxXpos2);
			minXpos1 = Random.Range(1.0f,3f);
			minXpos2 = Random.Range(-1.0f,-3f);
			minXpos = Random.Range(minXpos2, minXpos1);
			wrongXmax = Random.Range(4.3f,5);
			wrongXmin = Random.Range(-5f,-4.3f);
			wrongX = Random.Range(wrongXmin, wrongXmax);
		}
		
		if(camPositionAI > 1f){
			minXpos = Random.Range(1.0f,4.2f);
			maxXpos = Random.Range(-3.0f,-4.2f);
			wrongX = Random.Range(-5f,4.3f);
		}		
		
		selectedShotVariation.Add(maxXpos);
		selectedShotVariation.Add(minXpos);
		selectedShotVariation.Add(camPositionAI);
		selectedShotVariation.Add(wrongX);
		
		j = Choose(shotVariationProbability);
		xtargetPosAI = selectedShotVariation[j];
		
		for (i = 0; i < selectShotProbalityAI.Length; i++) {
			totalProbability += shotSelctionProbability[i];
		}
		// With no positive weight the method returns before timeAI is reset, so FixedUpdate keeps
		// the previous movement, if any.
		if(totalProbability <= 0)
			return;

		
		for (i = 0; i < selectShotProbalityAI.Length; i++){
			selectShotProbalityAI[i] = shotSelctionProbability[i] / totalProbability;
		}
		
		k = Choose(selectShotProbalityAI);
		
		timeAI = Time.time;
		hitPositionAI = selectedhitPosUserInput[k];
		timeTaken = selectedhitTimeUserInput[k];
		followTime = timeTaken;
		distance = Vector3.Distance(hitPositionAI,transform.position);
		aiSpeed = distance/timeTaken;
		// Stamina gate: with speedCutOff 12, pointStamina 80 gives 16 ≥ 12 and full speed, while
		// 50 gives 10 and half speed, which leads to missinside.
		appliedAISpeed = pointStamina/5 >= speedCutOff ? aiSpeed : (aiSpeed)*(pointStamina/100);

		if(transform.position.x >= hitPositionAI.x){
			transform.rotation = Quaternion.AngleAxis(90f, Vector3.forward);
		}
		if(transform.position.x <= hitPositionAI.x){
			transform.rotation = Quaternion.AngleAxis(-90f, Vector3.forward);	
		}
		
		// A drop x inside [dropPositionBallMin, dropPositionBallMax] counts as in play. For an out
		// ball the AI only drifts: speed is halved if it is at most 1 and set to 0.5 otherwise
		// (0.8 becomes 0.4, and 3 becomes 0.5).
		if(dropPositionAi.x >= dropPositionBallMin && dropPositionAi.x <= dropPositionBallMax){
			if(appliedAISpeed >= aiSpeed)
				aiTranslate = Translate.inside;
			else if(appliedAISpeed < aiSpeed)
				aiTranslate = Translate.missinside;			
		}
		else{
			aiTranslate = Translate.outside;
			if(appliedAISpeed <= 1)
			{
				appliedAISpeed = appliedAISpeed / 2;
			}
			else
			{
				appliedAISpeed = 0.5f;
			}			
		}		
	}
	
	/// <summary>
	/// Weighted random index; the weights need not sum to 1. With weights {1,3} the total is 4, and
	/// Random.value 0.5 gives randomPoint 2. That is not below 1, so it drops to 1, which is below
	/// 3, giving index 1. Random.value can return 1, which falls through to the last index; an
	/// empty array returns −1.
	/// </summary>
	int Choose (float[] probArray)
	{
  		float total = 0;
		foreach(float elem in probArray) 
		{
    		total += elem;
		}

		float randomPoint = Random.value * total;
		for (int i= 0; i < probArray.Length; i++) 
		{
    		if (randomPoint < probArray[i]) 
			{
    			return i; 
			}
    		else 
			{
    			randomPoint -= probArray[i];
    		}
		}
		return probArray.Length - 1;
	}
	
	/// <summary>
	/// Rally version of aiMovement, using selectedhitPos and selectedhitTime. It stores the chosen
	/// index in p for OnTriggerEnter and drains point stamina for balls in play.
	/// </summary>
	public void aimovementBall(Vector3 dropPosition){
		transform.GetChild(0).animation.CrossFade("Hit");
		timeAI = Time.time;
		int length = selectedhitPos.Count;
		float[] selectShotProbality = new float[length];
		float totalProbability = 0;
		for (i = 0; i < selectShotProbality.Length; i++) {
			totalProbability += shotSelctionProbability[i];
		}
		if(totalProbability <= 0)
			return;

		
		for (i = 0; i < selectShotProbality.Length; i++){
			selectShotProbality[i] = shotSelctionProbability[i] / totalProbability;
		}
		
		if(selectShotProbality.Length <= 0)
			return;
		
		p = Choose(selectShotProbality);

		hitPositionAI = selectedhitPos[p];
		timeTaken = selectedhitTime[p];		
		followTime = timeTaken;
		distance = Vector3.Distance(hitPositionAI,transform.position);
		aiSpeed = distance/timeTaken;
		
		appliedAISpeed = pointStamina/5 >= speedCutOff ? aiSpeed : (aiSpeed)*(pointStamina/100);
		dropPositionAi = dropPosition;
		
		
		if(dropPositionAi.x >= dropPositionBallMin && dropPositionAi.x <= dropPositionBallMax){
			// Stamina cost grows with the distance run; distance 4 with staminaReducingFact 50
			// removes 2. The speed above was already computed from the stamina before this cost.
			pointStamina = pointStamina - distance*staminaReducingFact/100;
			if(appliedAISpeed >= aiSpeed)
				aiTranslate = Translate.inside;
			else if(appliedAISpeed < aiSpeed)
				aiTranslate = Translate.missinside;
		}
		else{
			aiTranslate = Translate.outside;
			if(appliedAISpeed <= 1)
			{
				appliedAISpeed = appliedAISpeed / 2;
			}
			else
			{
				appliedAISpeed = 0.5f;
			}				
		}		
	}
	
	void OnTriggerEnter(Collider other){
		// triggerflag allows one return per ball until a movement call clears it, and no return
		// happens while the score manager is handling a point.
		if(other.collider.tag == "Ball" && !triggerflag && !ScoreManager.instance.ScorecalledBoolean){
			triggerflag = true;
			RemoveCamMoveScript();
			zPosition = zPositiontarget[p];
			alphaAngle = throwAngle[p];
			// The target lies at height 0.2, the same height used for horzPositionAI, so horzDir
			// stays flat.
			targetPositionAI = new Vector3(xtargetPosAI,0.2f,zPosition);
			horzPositionAI = new Vector3(other.rigidbody.position.x, 0.2f,other.rigidbody.position.z);			
			tiltDir = (targetPositionAI - other.rigidbody.position).normalized;						
			horzDir = (targetPositionAI - horzPositionAI).normalized;
			dirAngleAI = Vector3.Angle(horzDir, tiltDir);		
			disAItoTargetPosition = Vector3.Distance(targetPositionAI,other.rigidbody.position);
			// Same launch-speed formula as aiServe, with the per-shot throwAngle as the launch
			// angle.
			NumeratorSpeedAI = disAItoTargetPosition*Mathf.Abs(Physics.gravity.y)*Mathf.Cos(dirAngleAI*Mathf.Deg2Rad)*Mathf.Cos(dirAngleAI*Mathf.Deg2Rad);
			DenominatorSpeedAI = Mathf.Sin((2*alphaAngle + dirAngleAI)*Mathf.Deg2Rad)+Mathf.Sin(dirAngleAI*Mathf.Deg2Rad);
			speedValueAI = Mathf.Sqrt(NumeratorSpeedAI/DenominatorSpeedAI);		
			xRotation = Vector3.Angle(Vector3.forward, horzDir);
			xRotation = Vector3.Cross(Vector3.forward, horzDir).y > 0 ? xRotation : -xRotation;
			velocityDir = Quaternion.Euler(-alphaAngle, 0, 0) * Vector3.forward;		
			velocityDir = Quaternion.Euler(0, xRotation, 0) * velocityDir;		
			other.rigidbody.velocity = velocityDir * speedValueAI;
			// After the hit the AI walks back to aiDefaultPosition at resetSpeed, and followTime
			// is chosen so the trip just fits; 3 units at speed 2 gives 1.5 s.
			disCurnttoInitialPosition = Vector3.Distance(aiDefaultPosition,this.transform.position);
			followTime = disCurnttoInitialPosition/resetSpeed;
			appliedAISpeed = resetSpeed;			
			timeAI = Time.time;
			aiTranslate = Translate.backatinitialposition;
			trainingBallScript.instance.reflectionflag = false;
			trainingBallScript.instance.serveFind(trainingBallScript.eServeOnOff.serveOff);
			trainingBallScript.instance.scoreFind(trainingBallScript.eScoreEnum.scoreAI);
			ballvelocity1 = other.rigidbody.velocity;
			transform.GetChild(0).animation.CrossFade("Idle");
			StartCoroutine(resetAIafterHit(0.5f));
			Vector3 HitPositionint = other.rigidbody.position;
			Vector3 velocity1 = other.rigidbody.velocity;
			// Running the speed formula backward with the applied velocity gives the straight-line
			// distance to the target again, so ballpositionAISide estimates where the ball lands;
			// the camera is aimed at its x.
			float num = velocity1.sqrMagnitude * (Mathf.Sin((2 * alphaAngle + dirAngleAI) * Mathf.Deg2Rad) + Mathf.Sin(dirAngleAI * Mathf.Deg2Rad));
			float deno = Mathf.Abs(Physics.gravity.y) * (Mathf.Cos(dirAngleAI * Mathf.Deg2Rad) * Mathf.Cos(dirAngleAI * Mathf.Deg2Rad));
			float lineDistance = num/deno;
			ballpositionAISide = HitPositionint + tiltDir.normalized*lineDistance;
			
			// Deeper targets (z ≥ 3) place the camera at z −6 instead of −11.
			if(zPosition < 3)
				cameraMoveZpos = new Vector3(ballpositionAISide.x, 2.5f, -11f);
			else if(zPosition >= 3)
				cameraMoveZpos = new Vector3(ballpositionAISide.x, 2.5f, -6f);
			
			// The speed is set to the length of the gap and dir to its unit vector; any earlier
			// MoveCamera was removed at the start of the hit by RemoveCamMoveScript.
			if(ballvelocity1.magnitude > 0){
				Camera.main.gameObject.AddComponent<MoveCamera>();
				MoveCamera mv = Camera.main.gameObject.GetComponent<MoveCamera>();
				mv.speed = (cameraMoveZpos - Camera.main.transform.position).magnitude;
				mv.dir =(cameraMoveZpos - Camera.main.transform.position).normalized;
				mv.targetPos = cameraMoveZpos;
			}
			msuserInput.assignBallGamePlay(other.gameObject);
		}
	}
	
	/// <summary>
	/// Snaps back to the default spot, clears rotation and velocity, then starts the one-second
	/// walk to the receiving x.
	/// </summary>
	public void resetaiPosition(){
		transform.position = aiDefaultPosition;
		gameObject.rigidbody.rotation = Quaternion.AngleAxis(0f, Vector3.forward);
		gameObject.rigidbody.velocity = new Vector3 (0f, 0f, 0f);
		setaiPositionplayerServe();
	}
	
	/// <summary>
	/// The receiving x is 2.5 or −2.5 by serve count parity; speed is distance over one second, so
	/// FixedUpdate's serve move ends within mffollowTime.
	/// </summary>
	public void setaiPositionplayerServe(){
		aiPosition = new Vector3(transform.position.x,aiDefaultPosition.y,transform.position.z);
		aiPosition.x = BallGenerator.serveCount % 2 == 0 ? 2.5f : -2.5f;
		float dis = Vector3.Distance(transform.position, aiPosition);
		mffollowTime = 1f;
		aimoveSpeedServe = dis/mffollowTime;
		mftimeAI = Time.time;
		aimoveServeFlag = true;
	}
	
	public void setaiservePosition(Vector3 aiposServe){
		// Places the AI one unit beyond the given point along z.
		aiPosition = new Vector3(aiposServe.x, aiposServe.y, aiposServe.z + 1f);
		transform.position = aiPosition;
	}
	
	/// <summary>
	/// Half a second after a hit, restores height 1.3 and clears the 90° tilt set during the chase.
	/// </summary>
	private IEnumerator resetAIafterHit(float lagTime)
	{
		yield return new WaitForSeconds(lagTime);
		transform.position = new Vector3(transform.position.x, 1.3f, transform.position.z);
		gameObject.rigidbody.rotation = Quaternion.AngleAxis(0f, Vector3.forward);
	}
	
	public bool triggerFlagStatus{
		get{return triggerflag;}
		set{triggerflag = value;}
	}
	
	void Pause(){
		enabled = false;
	}
	
	void Resume(){
		// Unity's overloaded null check skips a controller that has already been destroyed.
		if(this != null)
		{
			enabled = true;
		}
	}
	
	/// <summary>
	/// Re-enables a paused controller and resets the position and both stamina values.
	/// </summary>
	void Rematch(){
		enabled = true;
		transform.position = aiDefaultPosition;
		CalculateRemainingStaminaSet();
	}
	
	void GiveUp()
	{
		Destroy(gameObject);
	}
	
	void OnDestroy(){
		EventManager.Pause -= Pause;
		EventManager.Resume -= Resume;
		EventManager.Rematch -= Rematch;
		EventManager.GiveUp -= GiveUp;
	}
	
	/// <summary>
	/// Run between points. A spent point stamina counts as 10, AIStamina moves 1% of the way toward
	/// it, and the next point starts from the result; AIStamina 100 and pointStamina 80 give 99.8
	/// for both.
	/// </summary>
	public void calculateRemainingPointStamina(){
		if(pointStamina <= 0)
		{
			pointStamina = 10f;
		}
		AIStamina = AIStamina - ((AIStamina - pointStamina)/100);
		pointStamina = AIStamina;
	}
	
	public void CalculateRemainingStaminaSet(){
		AIStamina = InitialAIStamina;
		pointStamina = AIStamina;
	}
	
	void RemoveCamMoveScript()
	{
		if(Camera.main.GetComponent<MoveCamera>() != null)
		{
			MoveCamera.instance.RemoveCameraScript();
		}
	}
	
	/// <summary>
	/// Zero speed freezes any chase mode until the next movement call; missinside also stops
	/// because it only moves while speed is above zero.
	/// </summary>
	public void SetAppliedSpeedCollision()
	{
		appliedAISpeed = 0;
	}
}
