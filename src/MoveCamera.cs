/*
 * Slides its camera along a set direction until it is within 0.1 units of a target point. It
 * pauses and resumes with the game events and removes itself on rematch or give-up.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public float speed; //speed of Camera
    public Vector3 targetPos; //position where camera should reach
    public Vector3 dir; //direction of movement
    public static MoveCamera instance;
    void Start()
    {
        instance = this;
        EventManager.Pause += Pause;
        EventManager.Resume += Resume;
        EventManager.Rematch += RemoveCameraScript;
        EventManager.GiveUp += RemoveCameraScript;
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(targetPos, transform.position) > 0.1f)
        {
            transform.Translate(dir * speed * Time.deltaTime);
            if (transform.position.z > -5)
            {
                if (transform.position.z < -11.5f)
                    speed = 0;
            }
        }
    }

    void Pause()
    {
        // Disabling the component stops Update, so the camera stays put while paused.
        if (this != null)
            this.enabled = false;
    }

    void Resume()
    {
        if (this != null)
            this.enabled = true;
    }

    /// <summary>
    /// Unsubscribes from all four static events before Destroy, so the events keep no handler for a
    /// destroyed component.
    /// </summary>
    public void RemoveCameraScript()
    {
        speed = 0;
        dir = Vector3.zero;
        EventManager.Pause -= Pause;
        EventManager.Resume -= Resume;
        EventManager.Rematch -= RemoveCameraScript;
        EventManager.GiveUp -= RemoveCameraScript;
        Destroy(this);
    }
}
