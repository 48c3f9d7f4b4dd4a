/*
 * Judges where the ball lands in AI mode and predicts where the AI can hit it. Each FixedUpdate
 * watches for the ball dropping to limitPointY. The side it checks comes from senderPlayer and the
 * serve rules from eServeOnOffCheck, both set from outside through scoreFind and serveFind. A
 * landing is tested against the court width and the diagonal service boxes, and points, popups and
 * sounds go through ScoreManager and SoundManager. In-court landings flip the vertical velocity
 * and pass predicted hit points and times to AIController. EventManager events freeze, restore or
 * destroy the ball.
 */
using UnityEngine;
using System.Collections;

public class trainingBallScript : MonoBehaviour
{
    
    /// <summary>
    /// Predicted meeting point for the AI on a returned player serve, at the fixed plane z 19.5;
    /// built in positionCalculateAIServe and handed to AIController.aiMovementServe.
    /// </summary>
    private Vector3 hitPosition;

    /// <summary>
    /// Read from Physics.gravity.y, so with downward gravity it is negative; the height formula
    /// therefore adds 0.5*g*t² instead of subtracting it.
    /// </summary>
    float g;//gravity acting on the ball
    float angle;

    float forwardVelocity;
    float ballHight;
    /// <summary>
    /// Set by positionCalculateAIServe; the loop in positionCalculateAI declares its own local t,
    /// which hides this field there.
    /// </summary>
    float t;//time taken to reach the netplane from the drop
    float tdrop;
    float Xposition;

    /// <summary>
    /// The AI player object, fetched once in Start; its rigidbody velocity is reset when a rally
    /// ball is predicted to land short.
    /// </summary>
    GameObject ai;

    Transform ballTransform;

    GameObject texture;

    /// <summary>
    /// Set the first time a rally ball's predicted landing on the AI side is at z 8 or less, so the
    /// AI velocity reset happens at most once per ball.
    /// </summary>
    bool seconddropflag;

    /// <summary>
    /// Once true, the wide-ball fault branches and the z-exit check in FixedUpdate no longer award
    /// points for this ball.
    /// </summary>
    bool scoreflag;

    Vector3 rigidbodyVelocity;

    Vector3 incomingVelocity;
    Vector3 outgoingVelocity;
    Vector3 Xdrop;

    Vector3 XdropPlayer;

    Vector3 vlvector;
    Vector3 hrvector;

    /// <summary>
    /// One slot per entry of expectedHightPos, filled by the same index in positionCalculateAI, so
    /// expectedHightPos must not hold more than five heights or the writes throw.
    /// </summary>
    private Vector3[] hitPosAI = new Vector3[5];
    private float[] hitTimeAI = new float[5];

    public GameObject texturePrefab;

    //RaycastHit structure
    RaycastHit mraycastHit;

    /// <summary>
    /// Set on the first drop below limitPointY so each landing branch runs once for this ball;
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool reflectionflag;

    Vector3 ballpositionAISide;
    /// <summary>
    /// Set when a serve lands in its service box; getScorer only gives the server a point in serve
    /// mode when this is true.
    /// </summary>
    bool servesucess;
    
    //Store the data for the pause/Resume
    Vector3 storedVelocity;
    Vector3 storedAngVelocity;

    //Ball Drop points
    public float limitpointX;
    /// <summary>
    /// limitpointX is the half-width of the court along x (a drop counts as in when -limitpointX
    /// &lt;= x &lt;= limitpointX); limitPointY is the height at or below which the ball counts as
    /// having dropped.
    /// </summary>
    public float limitPointY;

    /// <summary>
    /// serveOn judges the drop against a service box with a two-fault rule; serveOff judges an
    /// ordinary rally shot.
    /// </summary>
    public enum eServeOnOff
    {
        serveOn,
        serveOff
    }
    /// <summary>
    /// Set through serveFind; the branch for the player's side switches it to serveOff after the
    /// AI's serve drops in court, so later drops of the same ball follow rally rules.
    /// </summary>
    public eServeOnOff eServeOnOffCheck;

    public enum eScoreEnum
    {
        scorePlayer,
        scoreAI
    }
    /// <summary>
    /// Set through scoreFind. scorePlayer makes FixedUpdate judge the AI side of the court; scoreAI
    /// makes it judge the player's side.
    /// </summary>
    public eScoreEnum senderPlayer;

    public bool collisionflag;

    /// <summary>
    /// Target heights at which the AI may strike a rally ball; each one yields at most one
    /// candidate hit point and time.
    /// </summary>
    public float[] expectedHightPos;

    /// <summary>
    /// Static, so the count carries over from one ball instance to the next. An odd count means a
    /// first fault and shows the fault popup; an even count is the second fault and gives the point
    /// to the opponent. Example: fault makes it 1, popup; next serve faults, 2, point lost. A good
    /// serve sets it back to 0.
    /// </summary>
    static int faultCountAI;

    static int faultCountPlayer = 0;

    /// <summary>
    /// Ball position at its first drop below limitPointY on each side, read by the z-exit check and
    /// getScorer. A side that never recorded a drop keeps its default (0,0,0), which passes the x
    /// range test.
    /// </summary>
    public Vector3 ballPositionDropAI;
    public Vector3 ballPositionDropPlayer;

    //singelton
    public static trainingBallScript instance;

    /// <summary>
    /// Subscriptions made here are removed in OnDestroy, since EventManager would otherwise keep
    /// calling a destroyed ball.
    /// </summary>
    void Start()
    {
        ballTransform = transform;
     
        instance = this;

        // For Gravity adjustment of the ball
        g = Physics.gravity.y;
        // Read once, so the AI object must already exist in AIManager when the ball starts.
        ai = AIManager.instance.ai;

        //Events from Event Manager
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        // Give up and rematch both destroy the ball, its texture and the shared shadow through
        // removedelegateOnDestroy.
        EventManager.GiveUp += removedelegateOnDestroy;
        EventManager.Rematch += removedelegateOnDestroy;
    }
    
    void FixedUpdate()
    {
        // No judging of any kind happens outside the AI input mode.
        if (userInput.instance.eInputModeType == userInput.eInputMode.aiMode)
        {
            // The ball has left the play area along z (behind -10 or at 25 and beyond). If both
            // recorded drops lie within the court width, getScorer decides the point once, guarded
            // by scoreflag.
            if (ballTransform.position.z < -10f || ballTransform.position.z >= 25f)
            {

                if (ballPositionDropPlayer.x >= -limitpointX && ballPositionDropPlayer.x <= limitpointX && ballPositionDropAI.x >= -limitpointX && ballPositionDropAI.x <= limitpointX && scoreflag == false)
                {

                    getScorer();
                    scoreflag = true;
                }
            }
            /*---------------*AI Side of the floor*--------------*/
            if (senderPlayer == eScoreEnum.scorePlayer)
            {
                /*Fault Collider*/
                if (ballTransform.position.x < -limitpointX || ballTransform.position.x > limitpointX)
                {
                    // First drop outside the court width on the AI side. scoreflag keeps this from
                    // scoring a ball whose point is already decided.
                    if (ballTransform.position.y <= limitPointY && reflectionflag == false && scoreflag == false)
                    {
                        reflectionflag = true;
                        ballPositionDropPlayer = transform.position;

                        //To Remove the Camera movement during the ball drop
                        RemoveCamMoveScript();

                        //Sound Event for Ball bounce
                        SoundManager.instance.BallBounceEvent(ballPositionDropPlayer, (10f / (Camera.main.transform.position - ballTransform.position).magnitude));

                        // A wide serve counts as a fault under the two-fault rule; a wide rally
                        // shot gives the AI the point at once.
                        switch (eServeOnOffCheck)
                        {
                            case (eServeOnOff.serveOn):

                                faultCountPlayer++;

                                //Training Fault condition
                                if (faultCountPlayer % 2 == 0)
                                {
                                    /*position calculation is already done in the previous step*/
                                    BallGenerator.serveCount++;
                                    // Second fault: advancing serveCount makes BallGenerator
                                    // switch the player's serve side, since it picks the side from
                                    // serveCount % 2.
                                    ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
                                }
                                else if (faultCountPlayer % 2 != 0)
                                {
                                    SoundManager.instance.serveUnsucessEvent();
                                    ScoreManager.instance.generatePopUp(ScoreManager.ePopUp.FaultPopUp);
                                }    
                                break;
                            
                            case eServeOnOff.serveOff:

                                ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);


                                break;
                        }

                        // Set after either case so the z-exit check cannot award this ball again.
                        scoreflag = true;


                    }
                }
                // Drop inside the court width on the AI side. This branch does not test scoreflag,
                // only reflectionflag.
                if(ballTransform.position.x >= -limitpointX)
                {
                    if (ballTransform.position.x <= limitpointX)
                    {
                        if (ballTransform.position.y <= limitPointY && reflectionflag == false)
                        {
                            reflectionflag = true;
                            ballPositionDropPlayer = transform.position;

                            //Dropping texture
                            InstantiateTexture();

                            //To Remove the Camera movement during the ball drop
                            RemoveCamMoveScript();

                            //Sound Event for Ball bounce
                            SoundManager.instance.BallBounceEvent(ballPositionDropPlayer, (10f / (Camera.main.transform.position - ballTransform.position).magnitude));

                            switch (eServeOnOffCheck)
                            {
                                case (eServeOnOff.serveOn):

                                    // BallGenerator sets generationPointPosition.x to +1 or -1.
                                    // Serving from +x, the ball must land across the centre line
                                    // at x from -4.25 to 0, and more than 12.5 but no more than
                                    // 17.5 along z past the serve point. Example: serve point z 0
                                    // gives a valid z range of (12.5, 17.5].
                                    if (BallGenerator.instance.generationPointPosition.x > 0)
                                    {
                                        //Service check and fault check
                                        if (ballPositionDropPlayer.x <= 0f && ballPositionDropPlayer.x >= -4.25f && ballPositionDropPlayer.z > BallGenerator.instance.generationPointPosition.z + 12.5f && ballPositionDropPlayer.z <= BallGenerator.instance.generationPointPosition.z + 17.5f)
                                        {
                                            // Good serve: clear the fault count, advance
                                            // serveCount so the next player serve switches sides,
                                            // and predict the AI's return.
                                            faultCountPlayer = 0;
                                            //Conditions return true AI will serve
                                            servesucess = true;
                                            BallGenerator.serveCount++;
                                            positionCalculateAIServe();
                                        }
                                        else
                                        {
                                            faultCountPlayer++;

                                            //Sertvce Failed and wlll give point to AI 
                                            incomingVelocity = rigidbody.velocity;

                                            // Flips only the vertical part of the velocity: v -
                                            // 2(v·up)up. Example: (1, -3, 5) becomes (1, 3, 5), so
                                            // the faulted ball bounces on with the same horizontal
                                            // speed.
                                            rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;

                                            //Training Fault condition
                                            if (faultCountPlayer % 2 == 0)
                                            {
                                                /*position calculation is already done in the previous step*/
                                                BallGenerator.serveCount++;
                                                ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
                                                SoundManager.instance.faultEvent();
                                            }
                                            else if (faultCountPlayer % 2 != 0)
                                            {
                                                SoundManager.instance.serveUnsucessEvent();
                                                ScoreManager.instance.generatePopUp(ScoreManager.ePopUp.FaultPopUp);
                                            }    

                                        }

                                    }

                                    // Mirror of the +x case: serving from -x, the ball must land
                                    // at x from 0 to 4.25 with the same z window.
                                    if (BallGenerator.instance.generationPointPosition.x < 0)
                                    {
                                        if (ballPositionDropPlayer.x >= 0f && ballPositionDropPlayer.x <= 4.25f && ballPositionDropPlayer.z > BallGenerator.instance.generationPointPosition.z + 12.5f && ballPositionDropPlayer.z <= BallGenerator.instance.generationPointPosition.z + 17.5f)
                                        {
                                            faultCountPlayer = 0;
                                            //Conditions return true AI will serve
                                            servesucess = true;
                                            BallGenerator.serveCount++;
                                            positionCalculateAIServe();
                                        }
                                        else
                                        {
                                            faultCountPlayer++;

                                            //Sertvce Failed and wlll give point to AI 
                                            incomingVelocity = rigidbody.velocity;

                                            rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;
                                            //Training Fault condition
                                            if (faultCountPlayer % 2 == 0)
                                            {
                                                /*position calculation is already done in the previous step*/
                                                BallGenerator.serveCount++;
                                                ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
                                                SoundManager.instance.faultEvent();
                                            }
                                            else if (faultCountPlayer % 2 != 0)
                                            {
                                                SoundManager.instance.serveUnsucessEvent();
                                                ScoreManager.instance.generatePopUp(ScoreManager.ePopUp.FaultPopUp);
                                            } 
                                        }
                                    }
                                    break;
                                // Rally shot landing on the AI side. The flat-ground range formula
                                // R = v² sin(2θ) / 9.8 estimates where the ball will come down
                                // next, with θ the angle between the velocity and its horizontal
                                // part. Example: speed 10 at 45° gives 100 * 1 / 9.8 ≈ 10.2 units
                                // along the horizontal direction.
                                case eServeOnOff.serveOff:
                                    if (AIController.instance != null)
                                    {
                                        incomingVelocity = rigidbody.velocity;

                                        Vector3 hLvector = new Vector3(incomingVelocity.x, 0, incomingVelocity.z);

                                        float tetha = Vector3.Angle(incomingVelocity, hLvector);

                                        float speedSquared = incomingVelocity.sqrMagnitude;

                                        float dropDistance = speedSquared * Mathf.Sin(2 * tetha * Mathf.Deg2Rad) / 9.8f;

                                        ballpositionAISide = ballTransform.position + hLvector.normalized * dropDistance;

                                        /*offset for positioning*/
                                        if (ballpositionAISide.z <= 8f && seconddropflag == false)
                                        {
                                            if (AIController.instance != null)
                                            {
                                                // The next landing is predicted at z 8 or less, so
                                                // the AI's velocity is set back to its default.
                                                ai.rigidbody.velocity = AIController.instance.aiDefaultVelocity;
                                            }

                                            seconddropflag = true;
                                        }

                                        // Hit points are only predicted for a drop at z 8 or
                                        // beyond.
                                        if (ballPositionDropPlayer.z >= 8f)
                                        {
                                            positionCalculateAI();
                                        }

                                    }
                                    break;
                            }


                        }
                    }
                }
            }
            /*------------- Player Side of the floor */
            else if (senderPlayer == eScoreEnum.scoreAI)
            {
                /*---------*Fault Collider*------------*/
                if (ballTransform.position.x < -limitpointX || ballTransform.position.x > limitpointX)
                {
                    // Wide drop on the player's side. userInput is switched off first so the
                    // player cannot still strike a ball that has already been judged.
                    if (ballTransform.position.y <= limitPointY && reflectionflag == false && scoreflag == false)
                    {
                        userInput.instance.enabled = false;
                        reflectionflag = true;
                        ballPositionDropAI = transform.position;

                        //To Remove the Camera movement during the ball drop
                        RemoveCamMoveScript();

                        //Sound Event for Ball bounce
                        SoundManager.instance.BallBounceEvent(ballPositionDropAI, (10f / (Camera.main.transform.position - ballTransform.position).magnitude));

                        switch (eServeOnOffCheck)
                        {
                            case (eServeOnOff.serveOn):

                                // Same two-fault rule as the player's serve, applied to AI serves
                                // through faultCountAI and aiserveCount.
                                faultCountAI++;
                                //Training Fault condition
                                if (faultCountAI % 2 == 0)
                                {
                                    /*position calculation is already done in the previous step*/
                                    BallGenerator.aiserveCount++;
                                    ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
                                  SoundManager.instance.faultEvent();
                                }
                                else if (faultCountAI % 2 != 0)
                                {
                                    SoundManager.instance.serveUnsucessEvent();
                                    ScoreManager.instance.generatePopUp(ScoreManager.ePopUp.FaultPopUp);
                                }    
                                break;
                                

                            case eServeOnOff.serveOff:

                                 ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);

                                break;
                        }

                      // Set after either case so the z-exit check cannot award this ball again.
                      scoreflag = true;
                    }
                }
                // Drop inside the court width on the player's side.
                if(ballTransform.position.x >= -limitpointX)
                {
                    if (ballTransform.position.x <= limitpointX)
                    {
                        if (ballTransform.position.y <= limitPointY && reflectionflag == false)
                        {
                            reflectionflag = true;
                            ballPositionDropAI = transform.position;

                            //Dropping texture
                            InstantiateTexture();

                            //To Remove the Camera movement during the ball drop
                            RemoveCamMoveScript();

                            //Sound Event for Ball bounce
                            SoundManager.instance.BallBounceEvent(ballPositionDropAI, (10f / (Camera.main.transform.position - ballTransform.position).magnitude));

                            //Service check and fault check
                            switch (eServeOnOffCheck)
                            {
                                case (eServeOnOff.serveOn):

                                    // The AI's service box mirrors the player's: z less than 12.5
                                    // but at least 17.5 short of aiServePosition.z. Example:
                                    // aiServePosition.z 20 gives a valid z range of [2.5, 7.5).
                                    // BallGenerator shifts aiServePosition.x by aiserveCount,
                                    // which picks which box applies.
                                    if (BallGenerator.instance.aiServePosition.x > 0)
                                    {
                                        //Service check and fault check
                                        if (ballPositionDropAI.x <= 0f && ballPositionDropAI.x >= -4.25f && ballPositionDropAI.z < BallGenerator.instance.aiServePosition.z - 12.5f && ballPositionDropAI.z >= BallGenerator.instance.aiServePosition.z - 17.5f)
                                        {
                                            // Good AI serve: clear the AI fault count, advance
                                            // aiserveCount for the next AI serve's position, and
                                            // bounce the ball toward the player.
                                            faultCountAI = 0;
                                            //Conditions return true AI will serve
                                            servesucess = true;
                                            BallGenerator.aiserveCount++;
                                            positionCalculatePlayer();
                                        }
                                        else
                                        {
                                            faultCountAI++;
                                            //Sertvce Failed and wlll give point to AI 
                                            incomingVelocity = rigidbody.velocity;

                                            // Vertical flip, as in the player-serve fault branch.
                                            rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;
                                            //Training Fault condition
                                            if (faultCountAI % 2 == 0)
                                            {
                                                /*position calculation is already done in the previous step*/
                                                BallGenerator.aiserveCount++;
                                                ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
                                                SoundManager.instance.faultEvent();
                                            }
                                            else if (faultCountAI % 2 != 0)
                                            {
                                                SoundManager.instance.serveUnsucessEvent();
                                                ScoreManager.instance.generatePopUp(ScoreManager.ePopUp.FaultPopUp);
                                            }    
                                        }
                                    }

                                    if (BallGenerator.instance.aiServePosition.x < 0)
                                    {
                                        /*Service check and fault check*/
                                        if (ballPositionDropAI.x >= 0f && ballPositionDropAI.x <= 4.25f && ballPositionDropAI.z < BallGenerator.instance.aiServePosition.z - 12.5f && ballPositionDropAI.z >= BallGenerator.instance.aiServePosition.z - 17.5f)
                                        {
                                            faultCountAI = 0;
                                          //Conditions return true AI will serve
                                          servesucess = true;
                                            BallGenerator.aiserveCount++;
                                            positionCalculatePlayer();
                                            
                                        }
                   
                                        else
                                        {
                                            faultCountAI++;
                                            //Sertvce Failed and wlll give point to AI 
                                            incomingVelocity = rigidbody.velocity;

                                            rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;

                                            //Training Fault condition
                                            if (faultCountAI % 2 == 0)
                                            {
                                                /*position calculation is already done in the previous step*/
                                                BallGenerator.aiserveCount++;
                                                ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
                                                SoundManager.instance.faultEvent();
                                            }
                                            else if (faultCountAI % 2 != 0)
                                            {
                                                SoundManager.instance.serveUnsucessEvent();
                                                ScoreManager.instance.generatePopUp(ScoreManager.ePopUp.FaultPopUp);
                                            }    
                                        }

                                    }

                                    //call aimovemnet only during Training
                                    eServeOnOffCheck = eServeOnOff.serveOff;

                                    // The assignment just above switches to rally rules after any
                                    // AI serve drops in court here, faulted or not.
                                    break;

                                //Calculation after the service has been made (For the Whole Game) 
                                case eServeOnOff.serveOff:
                                    // Rally shot on the player's side: only bounce the ball and
                                    // store its drop point; no AI prediction is needed.
                                    positionCalculatePlayer();
                                    break;
                            }//Switch Service

                        }// Collider position and bounce
                    }
                }//Fault Collider
            }//Score EventEnum
        }
    }
    /// <summary>
    /// Bounces a successful player serve, then predicts the ball's x and height when it reaches z
    /// 19.5 and the time it takes, and passes them with the drop point to
    /// AIController.aiMovementServe.
    /// </summary>
    void positionCalculateAIServe()
    {
        //  velocity reflection , broken due to collision of the net
        incomingVelocity = rigidbody.velocity;

        rigidbody.velocity = Vector3.zero;

        rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;

        outgoingVelocity = rigidbody.velocity;

        Xdrop = ballTransform.position;

        // horizontal and verticle components of the velocity
        vlvector = rigidbody.velocity;

        hrvector = new Vector3(vlvector.x, 0, vlvector.z);

        // Elevation of the bounced velocity above the horizontal plane, in degrees.
        angle = Vector3.Angle(vlvector, hrvector);

        //magnitude of the horizontal propulsion
        forwardVelocity = Mathf.Sqrt((vlvector.x * vlvector.x) + (vlvector.z * vlvector.z));

        // The time to reach z 19.5 is the remaining z distance divided by the horizontal speed.
        // This assumes travel along +z. A zero horizontal speed makes this an
        // infinite value.
        t = (19.5f - Xdrop.z) / forwardVelocity;

        //net Drop time
        tdrop = ((vlvector.y - userInput.instance.ballVelocity.y) / g);

        // The x at the hit plane is projected with the x speed from userInput.ballVelocity, not
        // with the rigidbody's current velocity.
        Xposition = (userInput.instance.ballVelocity.x * t) + Xdrop.x;

        // Height above the bounce point, since Xdrop.y is not added: |v|·sinθ·t + ½gt². Example:
        // speed 10, θ 30°, t 1 gives 5 + 0.5·(-9.81) ≈ 0.095.
        ballHight = (rigidbody.velocity.magnitude * Mathf.Sin(angle * Mathf.Deg2Rad) * t) + ((0.5f * g) * (t * t));

        hitPosition = new Vector3(Xposition, ballHight, 19.5f);

        if (AIController.instance != null)
        {

            AIController.instance.aiMovementServe(hitPosition, t, Xdrop);
        }
    }
    // velocity correctioness , rayhit to predict the x value of the ball , check y value of the after several interva of the velocity
    void positionCalculateAI()
    {
        // A ball at rest gives no trajectory to predict, so nothing is reflected or sent to the
        // AI.
        if (rigidbody.velocity.magnitude <= 0)
        {
            return;
        }

        //  velocity reflection , broken due to collision of the net
        incomingVelocity = rigidbody.velocity;

        // Bounce the ball before reading its velocity, so the prediction uses the outgoing path.
        rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;

        outgoingVelocity = rigidbody.velocity;

        Xdrop = ballTransform.position;

        // horizontal and verticle components of the velocity
        vlvector = rigidbody.velocity;

        hrvector = new Vector3(vlvector.x, 0, vlvector.z);

        angle = Vector3.Angle(vlvector, hrvector);

        // expected heights values  to hit the ball and the corresponding time and position
        if (AIController.instance != null)
        {
            // The candidate lists are cleared first so hits from an earlier prediction are not
            // mixed in.
            AIController.instance.selectedhitPos.Clear();
            AIController.instance.selectedhitTime.Clear();
        }
        
        // Upward speed, |v|·sin(angle); for a bounced ball this equals v.y.
        float verticalvelocity = (vlvector.magnitude * Mathf.Sin(angle * Mathf.Deg2Rad));



        for (int i = 0; i < expectedHightPos.Length; i++)
        {
            // For each target height h, this solves h = v t − ½|g| t² for t, taking the root with
            // the minus sign: the earlier crossing, while the ball is still rising. A height the
            // ball never reaches gives NaN, which the z check below leaves out.
            float t = Mathf.Abs((verticalvelocity - Mathf.Sqrt(((verticalvelocity * verticalvelocity) - (2 * Mathf.Abs(Physics.gravity.y) * expectedHightPos[i])))) / Physics.gravity.y);

            // Horizontal distance covered by time t. The candidate point lies that far from the
            // current position along the horizontal direction, with its y forced to the target
            // height. Example: height 1 with upward speed 6 gives t ≈ (6 - √(36 - 19.62)) / 9.81 ≈
            // 0.2 s.
            float s = hrvector.magnitude * t;

            Vector3 displacement = ballTransform.position + hrvector.normalized * s;

            displacement = new Vector3(displacement.x, expectedHightPos[i], displacement.z);

            hitPosAI[i] = displacement;

            hitTimeAI[i] = t;

              /*offset for hitting the ball in the proper frame is done in the below if condition*/
            if (hitPosAI[i].z < 25f && hitPosAI[i].z >= 8f)
            {
              
                // Only points with z from 8 up to but not including 25 are kept, the same span the
                // AI side uses elsewhere.
                AIController.instance.selectedhitPos.Add(hitPosAI[i]);
                AIController.instance.selectedhitTime.Add(hitTimeAI[i]);
            }
        }

        if (AIController.instance != null)
        {
            if (AIController.instance.selectedhitPos.Count != 0 && AIController.instance.selectedhitTime.Count != 0)
            {
                // The AI is moved only when at least one candidate survived. The lists are then
                // cleared, so AIController must read them during this call.
                AIController.instance.aimovementBall(Xdrop);

                AIController.instance.selectedhitPos.Clear();

                AIController.instance.selectedhitTime.Clear();
            }
        }
    }

    //ball position calculation for the true service
    void positionCalculatePlayer()
    {
        //  velocity reflection , broken due to collision of the net
        incomingVelocity = rigidbody.velocity;

        // Vertical flip for a rally or good serve landing on the player's side; the drop point is
        // stored in XdropPlayer.
        rigidbody.velocity = incomingVelocity - 2 * Vector3.Dot(Vector3.up, incomingVelocity) * Vector3.up;

        XdropPlayer = ballTransform.position;
    }

    void InstantiateTexture()
    {
        // Marks the landing at height 0.17, the same y the shadow uses, and removes the mark after
        // 0.5 s; the field keeps only the latest one.
        texture = Instantiate(texturePrefab, new Vector3(ballTransform.position.x,0.17f,ballTransform.position.z), texturePrefab.transform.rotation) as GameObject;
        Destroy(texture.gameObject, 0.5f);
    }

    //Serve function calling for serve
    public void serveFind(eServeOnOff eServeOnOffVar)
    {
        // Chooses between serve rules and rally rules for the next drop; FixedUpdate itself
        // switches this only after an AI serve.
        eServeOnOffCheck = eServeOnOffVar;
    }

    //ScoringPlayer Calling for player
    public void scoreFind(eScoreEnum scoringPlayer)
    {
        // Chooses which side of the court FixedUpdate judges.
        senderPlayer = scoringPlayer;
    }

   void Pause()
    {
        // A ball that is already at rest is not paused. storedVelocity then stays zero, as the last
        // Resume left it, so Resume leaves the ball at rest.
        if (ballTransform.gameObject.rigidbody.velocity != new Vector3(0, 0, 0) && transform != null)
        {
            // Disabling the script also stops FixedUpdate judging while the ball is frozen;
            // kinematic with no gravity holds the ball in place.
            this.enabled = false;
            storedVelocity = rigidbody.velocity;
            storedAngVelocity = rigidbody.angularVelocity;
            rigidbody.isKinematic = true;
            rigidbody.useGravity = false;
        }
    }
    void Resume()
    {
        // Without a stored nonzero velocity the ball is left as it is.
        if (storedVelocity != new Vector3(0, 0, 0) && transform != null)
        {
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.velocity = storedVelocity;
            rigidbody.angularVelocity = storedAngVelocity;
            this.enabled = true;
            storedVelocity = Vector3.zero;
        }
    }
    
    //Remove delegate subscription
    public void removedelegateOnDestroy()
    {
        // Destroys the last landing mark, the shadow owned by ShadowScript, and the ball itself;
        // destroying the ball triggers OnDestroy, which drops the event subscriptions.
        if (texture != null)
        {
            Destroy(texture);
        }
        if (ShadowScript.instance.shadow != null)
        {
            Destroy(ShadowScript.instance.shadow);
        }
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        //Unsubscription
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.Rematch -= removedelegateOnDestroy;
        EventManager.GiveUp -= removedelegateOnDestroy;
    }

    //called from Event Listener
    public void BallGenerationCalling()
    {
        // Order: move the AI back, ask BallGenerator to start the next ball, then destroy this
        // one. BallGenerator only spawns the new ball after its camera move finishes in a later
        // Update.
        AIController.instance.resetaiPosition();
        BallGenerator.instance.BallGeneration();
        removedelegateOnDestroy();
    }

    /// <summary>
    /// Called once the ball leaves the play area along z. In serve mode the server scores only if
    /// servesucess is set; otherwise nobody scores here. In rally mode the last hitter scores if
    /// their shot's drop lay in the opposite court, and the opponent scores otherwise. The opposite
    /// court is z -4.5 to 8 for AI shots and z 8 to 20 for player shots, both within ±limitpointX.
    /// </summary>
    void getScorer()
    {
        /*to get the scoring counters*/
        switch (senderPlayer)
        {
            case eScoreEnum.scoreAI:

                switch (eServeOnOffCheck)
                {
                    case (eServeOnOff.serveOn):

                        if (servesucess == true)
                        {
                            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
                        }
                        break;
                    case (eServeOnOff.serveOff):
                        if (ballPositionDropAI.x >= -limitpointX && ballPositionDropAI.x <= limitpointX && ballPositionDropAI.z <= 8f && ballPositionDropAI.z >= -4.5f)
                        {
                            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
                        }
                        else
                        {
                            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
                        }
                        break;
                }
                break;
                /*-------------AI Player----------------*/
            case eScoreEnum.scorePlayer:

                switch (eServeOnOffCheck)
                {
                    case (eServeOnOff.serveOn):

                        if (servesucess == true)
                        {
                            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
                        }
                        break;

                    case (eServeOnOff.serveOff):
                        if (ballPositionDropPlayer.x >= -limitpointX && ballPositionDropPlayer.x <= limitpointX && ballPositionDropPlayer.z >= 8f && ballPositionDropPlayer.z <= 20f)
                        {
                            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
                        }
                        else
                        {
                            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
                        }
                        break;
                }
                break;
        }
    }

    
    void OnCollisionEnter(Collision collision)
    {

        // Counted once per ball through collisionflag, and only in AI input mode.
        if (collision.collider.tag == "net" && collisionflag == false && userInput.instance.eInputModeType == userInput.eInputMode.aiMode)
        {
            if (GameManager.instance.NetObj != null)
            {
                // The ball's x picks the net animation: at -3 or less LeftMost, between -3 and -1
                // LeftMiddle, from -1 up to 1 Middle, from 1 up to 3 RightMiddle, at 3 or more
                // RightMost. Example: x 0.5 plays Middle.
                if (ballTransform.position.x <= -3)
                {
                    GameManager.instance.NetObj.animation.CrossFade("LeftMost");
                }
                else if (ballTransform.position.x > -3 && ballTransform.position.x < -1)
                {
                    GameManager.instance.NetObj.animation.CrossFade("LeftMiddle");
                }
                else if (ballTransform.position.x >= -1 && ballTransform.position.x < 1)
                {
                    GameManager.instance.NetObj.animation.CrossFade("Middle");
                }
                else if (ballTransform.position.x >= 1 && ballTransform.position.x < 3)
                {
                    GameManager.instance.NetObj.animation.CrossFade("RightMiddle");
                }

                if (ballTransform.position.x >= 3)
                {
                    GameManager.instance.NetObj.animation.CrossFade("RightMost");
                }
            }

                // Sound event
                SoundManager.instance.BallHitNetEvent(this.transform.position, 1.0f);

                collisionflag = true;
                // The ball is stopped at the net and the AI is told through
                // SetAppliedSpeedCollision; the point is decided half a second later.
                transform.rigidbody.velocity = new Vector3(0, 0, 0);
                if (AIController.instance != null)
                {
                    AIController.instance.SetAppliedSpeedCollision();
                }
                StartCoroutine(getCollisionScore());
        }



    }

    IEnumerator getCollisionScore()
    {
        yield return new WaitForSeconds(0.5f);
        // After the wait, a ball at z 8 or less, the player's side as judged elsewhere in this
        // class, gives the AI the point; otherwise the player scores.
        if (ballTransform.position.z <= 8f)
        {
            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.AI);
        }
        else
        {
            ScoreManager.instance.scoreCalculation(ScoreManager.eScorer.Player);
        }
    }

    void BallJumpOutside()
    {
        StartCoroutine(ballJump(0.5f));
    }

    /// <summary>
    /// Waits delaytime seconds, then puts the ball on layer 18.
    /// </summary>
    IEnumerator ballJump(float delaytime)
    {
        yield return new WaitForSeconds(delaytime);
        ballTransform.gameObject.layer = 18;
    }

    /// <summary>
    /// Only calls MoveCamera's singleton when the main camera actually carries a MoveCamera
    /// component.
    /// </summary>
    void RemoveCamMoveScript()
    {
        if (Camera.main.GetComponent<MoveCamera>() != null)
        {
            MoveCamera.instance.RemoveCameraScript();
        }
    }
}
