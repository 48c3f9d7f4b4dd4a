/*
 * Draws a mouse or touch trail. On press the object jumps 10 units along the camera ray under the
 * pointer and enables its TrailRenderer. It follows the pointer while the button is held, and on
 * release it stops and is destroyed after one second.
 */
using UnityEngine;
 
public class TrailTest : MonoBehaviour
{
Ray ray;
Transform myTransform;
Transform mainCamera;
TrailRenderer trail;
 
// Use this for initialization
void Start ()
{
myTransform = transform;
mainCamera = Camera.main.transform;
trail = GetComponent<TrailRenderer>();
}
 
// Update is called once per frame
void Update ()
{
if (Input.GetMouseButtonDown(0))
{
ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
myTransform.position = ray.GetPoint(10);
trail.enabled = true;
}
 
        if (Input.GetMouseButton(0))
{
            ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
            myTransform.position = ray.GetPoint(10);
}
 
        if (Input.GetMouseButtonUp(0))
{
            enabled = false;
            // The one-second delay gives the trail time to fade before the object is removed.
            Destroy(gameObject, 1.0f);
}
}
}
