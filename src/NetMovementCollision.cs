using UnityEngine;

/// <summary>
/// Gives the net a short wobble after a hit: it turns one way for 0.7 s, back for 0.3 s, then snaps
/// to its original rotation.
/// </summary>
public class NetMovementCollision : MonoBehaviour
{
    private Quaternion mqrotatiom;
    float timer;

    // Use this for initialization
    void Start()
    {
        mqrotatiom = transform.rotation;
        timer = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(timer <= 0.7f)
        {
            // 10 degrees per second, about 7 degrees over the first phase.
            transform.Rotate(0.0f,10.0f * Time.deltaTime ,0.0f);
        }
        else if (timer > 0.7f && timer <= 1.0f)
        {
            transform.Rotate(0.0f, -10.0f * Time.deltaTime, 0.0f);
        }
        else if(timer > 1.0f)
        {
            // Restoring the stored rotation removes any drift left over from the
            // frame-rate-dependent turning.
            transform.rotation = mqrotatiom;
        }
        timer += Time.deltaTime;
    }

    public void init()
    {
        // The timer starts again, so each hit plays the whole wobble.
        timer = 0.0f;
        this.enabled = true;
    }
}
