/*
 * Orbits a camera around an ellipse while enabled, always turning it toward a fixed point, and
 * lets callers stop the orbit and return the camera to its scene pose.
 */
using UnityEngine;

public class GUICamRot : MonoBehaviour
{
    public Transform myTransform;
    private Vector3 startposition;
    private Vector3 ellipseCenter;
    private Vector3 mVCamInitialpos;
    private float startAngle;
    private Quaternion mQCamInitialRotation;
    float camSpeed = 7.0f;

    void Awake()
    {
        mVCamInitialpos = myTransform.transform.position;
        mQCamInitialRotation = myTransform.transform.rotation;
        startposition = new Vector3(0, 0.7f, -3);
        startAngle = 0;
        ellipseCenter = new Vector3(0, 0.7f, 0);
        myTransform.position = startposition;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so the angle grows by 7 degrees
        // per simulated second and wraps to 0 past 360.
        startAngle += camSpeed * Time.deltaTime;
        if (startAngle > 360.0f)
            startAngle = 0;

        Vector3 dir = Quaternion.Euler(5, startAngle, 1) * Vector3.right;
        // The distance 30 / sqrt((6 cos θ)² + (5 sin θ)²) traces an ellipse: it is 5 units at 0°
        // and 6 units at 90°.
        myTransform.position = ellipseCenter + (dir * (30.0f / Mathf.Sqrt(6.0f * Mathf.Cos(Mathf.Deg2Rad * startAngle) * (6.0f * Mathf.Cos(Mathf.Deg2Rad * startAngle)) + 5.0f * Mathf.Sin(Mathf.Deg2Rad * startAngle) * (5.0f * Mathf.Sin(Mathf.Deg2Rad * startAngle)))));
        myTransform.rotation = Quaternion.LookRotation(new Vector3(0, 0.5f, 10) - myTransform.position);
    }

    /// <summary>
    /// Passing false disables the orbit and restores the pose recorded in Awake; passing true
    /// re-enables the orbit from the current angle.
    /// </summary>
    public void CamBGMovement(bool mbMove)
    {
        this.enabled = mbMove;
        if (!mbMove)
        {
            myTransform.transform.position = mVCamInitialpos;
            myTransform.transform.rotation = mQCamInitialRotation;
        }
    }

    public Vector3 getInitialCamPos()
    {
        return mVCamInitialpos;
    }
}
