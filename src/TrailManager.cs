/*
 * On each left mouse press, spawns the swipe-trail prefab 10 units along the camera ray through
 * the cursor, then logs a message.
 */
using UnityEngine;

public class TrailManager : MonoBehaviour
{
    public GameObject swipeTrailPrefab;
    private Transform swipeObjInScene;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {

            Instantiate(swipeTrailPrefab, Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10), Quaternion.identity);
            Debug.Log("called");
        }
    }
}
