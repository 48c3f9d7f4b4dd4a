/*
 * Slides its item toward _EndPos while the parent screen is Exiting, at a speed fixed on the first
 * exiting frame so that the trip takes about _fAnimationTime.
 */
using UnityEngine;

/// <summary>
/// Moves its item to _EndPos while the item's screen exits.
/// </summary>
public class MenuItemExitAnim : MonoBehaviour
{
    public Vector3 _EndPos;
    GUIItemsManager mManager;
    float mfSpeed = -1;

    void Start()
    {
        mManager = GetComponentInParent<GUIItemsManager>();
    }

    void Update()
    {
        if (mManager == null || mManager.meState != eGUI_ITEMS_MANAGER_STATE.Exiting)
            return;
        // For example, 3 units at 0.3 s gives 10 units per second, and that speed is kept for the
        // rest of the exit.
        if (mfSpeed < 0)
            mfSpeed = Vector3.Distance(transform.position, _EndPos) / mManager._fAnimationTime;
        transform.position = Vector3.MoveTowards(transform.position, _EndPos, mfSpeed * Time.deltaTime);
    }
}
