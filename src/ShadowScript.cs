using UnityEngine;

/// <summary>
/// Keeps a shadow object under the ball, following its x and z at a fixed floor height.
/// </summary>
public class ShadowScript : MonoBehaviour
{
    public GameObject shadow;
    public GameObject shadowPrefab;
    Vector3 shadowPos;

    public static ShadowScript instance;

    // Use this for initialization
    void Start()
    {
        /*Destroy if the Prefab is already Clone
         Because Start gets called twice when the scene is reloaded*/
        Destroy(GameObject.Find("Shadow(Clone)"));

        instance = this;
        shadow = Instantiate(shadowPrefab) as GameObject;
        shadowPos = shadow.transform.position;
        // The y value is set once here and never changes; Update only copies x and z.
        shadowPos.y = 0.17f;
    }

    // Update is called once per frame
    void Update()
    {
        // The shadow can be destroyed by the ball script on rematch or give up, so the check keeps
        // Update from using a destroyed object.
        if (shadow != null)
        {
            shadowPos.x = this.transform.position.x;
            shadowPos.z = this.transform.position.z;

            shadow.transform.position = shadowPos;
        }

    }
}
