using UnityEngine;

/// <summary>
/// Spawns serve balls and glides the main camera to the serving side; when the glide ends, the ball
/// goes to the player or to the AI.
/// </summary>
public class BallGenerator : MonoBehaviour
{
    public GameObject trainingBall;
    GameObject ball;
    public Transform generationPoint;
    public Vector3 generationPointPosition;
    userInput user_Input;
    GUICamRot scrGUICamRot;
    public Vector3 camPosition;
    public GameObject cameraMain;

    Vector3 camPositionServe;

    public static int serveCount;

    public Vector3 camPositionGame;

    public int serveChange = 0;

    float camSpeed;
    float mfTimeReqiured=1;

    bool cameraMove;

    Vector3 cameraMoveTarget;

    float mfDistance;

    float mfStartTime;

    public Transform generationPointAI;

    public Vector3 aiServePosition;
    public static int aiserveCount;

    //singelton
    public static BallGenerator instance = null;

    void Start()
    {
        // Overwritten on every Start, so the last BallGenerator to start is the one other scripts
        // reach through instance.
        instance = this;
        
        //component references
        user_Input = this.gameObject.GetComponent<userInput>();
        scrGUICamRot = Camera.main.GetComponent<GUICamRot>();
        camPosition = scrGUICamRot.getInitialCamPos();
        // Both camera positions begin at the same initial camera position; camPosition stays fixed
        // as the base, while camPositionServe gets its x shifted by one unit per serve.
        camPositionServe = scrGUICamRot.getInitialCamPos();

        generationPointPosition = generationPoint.position;
        aiServePosition = generationPointAI.position;

        serveCount = 0;
        aiserveCount = 0;
        //Events from Event Manager
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        // Rematch and GiveUp re-enable this script as well, so a game that ends while paused does
        // not leave serve generation switched off.
        EventManager.Rematch += Resume;
        EventManager.GiveUp += Resume;
    }


    void Update()
    {
        // Refreshed every frame, even while no move is running, so the next move measures its
        // distance from where the camera actually is.
        camPositionGame = cameraMain.transform.position;
        // check the testmove flag to start the camera movemnt
        if (cameraMove)
        {
            // perform the camera movement 
            cameraMain.transform.position = Vector3.MoveTowards(cameraMain.transform.position, cameraMoveTarget, camSpeed * Time.deltaTime);

            //Generate the ball after the camera reaches the target position
            if (Time.time - mfStartTime >= mfTimeReqiured || cameraMain.transform.position == cameraMoveTarget)
            {
                //stop the camera movement
                cameraMove = false;

                // An even serveChange means the player serves and an odd one means the AI serves;
                // BallGeneration uses the same rule.
                if (serveChange % 2 == 0)
                {
                    GenerateBallPlayerServe();
                }
                else if (instance.serveChange % 2 != 0)
                {
                    //call the aiserve function in the respective script
                    CallAIserve();
                }
            }
        }
    }
    
    // Generate Ball Training
    void generateBallTraining()
    {
        //Change the side of the ball generation 
        generationPointPosition.x = serveCount % 2 == 0 ? -1f : 1f;

        //Change the side the camera
        camPositionServe.x = serveCount % 2 == 0 ? camPosition.x - 1f : camPosition.x + 1f;
        // Only x alternates; y and z always come from the initial camera position, so the camera
        // returns to its starting height and depth.
        cameraMoveTarget = new Vector3(camPositionServe.x, camPosition.y, camPosition.z);

        //Camera move on
        cameraMove = true;

        /*Distance for camera movement*/
        mfDistance = Vector3.Distance(camPositionGame, cameraMoveTarget);
        // The speed is chosen so the move covers its distance in mfTimeReqiured seconds. For
        // example, a 2 unit move over 1 second gives 2 units per second.
        camSpeed = mfDistance / mfTimeReqiured;
        mfStartTime = Time.time;
    }

    //Player Serves the ball
    void GenerateBallPlayerServe()
    {
        // Destroys any previous clone by its runtime name first, so only one training ball is in
        // the scene at a time.
        Destroy(GameObject.Find("trainingBall(Clone)"));
        ball = Instantiate(trainingBall, generationPointPosition, Quaternion.identity) as GameObject;
        user_Input.assignBallServe(ball);
    }

    //AI Serve the ball
    void generateBallaiServe(AIController aiScript)
    {
        /*Generate ball for AI*/
        Destroy(GameObject.Find("trainingBall(Clone)"));

        // On even AI serve counts the ball spawns 2 units left of the AI point; on odd counts it
        // spawns on the point.
        aiServePosition.x = aiserveCount % 2 == 0 ? generationPointAI.position.x - 2f : generationPointAI.position.x;
        ball = Instantiate(trainingBall, aiServePosition, Quaternion.identity) as GameObject;
        /*end*/
        camPositionServe.x = aiserveCount % 2 == 0 ? camPosition.x + 1f : camPosition.x - 1f;

        cameraMoveTarget = new Vector3(camPositionServe.x, camPosition.y, camPosition.z);

        //Camera move on
        cameraMove = true;

        /*Distance for camera movement*/
        mfDistance = Vector3.Distance(camPositionGame, cameraMoveTarget);
        camSpeed = mfDistance / mfTimeReqiured;
        mfStartTime = Time.time;

        // To identify the AI serving position with respected to the ball generation position
        aiScript.setaiservePosition(aiServePosition);
    }

    //AI Serve
    void CallAIserve()
    {
        AIController.instance.aiServe(ball);
    }

    public void BallGeneration()
    {
        // Any running MoveCamera script is removed first, so it does not compete with the serve
        // camera move.
        RemoveCamMoveScript();
        if (serveChange % 2 == 0)
        {
            // On the player's turn only the camera move starts here; Update spawns the ball once
            // the move ends.
            generateBallTraining();
        }
        else if (instance.serveChange % 2 != 0)
        {
            generateBallaiServe(AIManager.instance.ai.GetComponent<AIController>());
        }
    }

    void Pause()
    {
        // Disabling the component stops Update, which freezes any camera move in progress until
        // Resume.
        this.enabled = false;
    }
    void Resume()
    {
        this.enabled = true;
    }

    // The events are static, so a destroyed generator must leave them.
    void OnDestroy()
    {
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.Rematch -= Resume;
        EventManager.GiveUp -= Resume;
    }

    void RemoveCamMoveScript()
    {
        if (Camera.main.GetComponent<MoveCamera>() != null)
        {
            MoveCamera.instance.RemoveCameraScript();
        }
    }
}
