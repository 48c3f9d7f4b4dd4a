using UnityEngine;

/// <summary>
/// An item on a screen. A tap on it (the first mouse button pressed and released over it) hands it
/// to its manager's OnSelectedEvent while that manager takes input; a swipe that only ends over it
/// is no tap.
/// </summary>
public class GUIItem : MonoBehaviour
{
    internal GUIItemsManager mManager;
    bool mbPressed;

    void Update()
    {
        GUIElement element = guiTexture != null ? (GUIElement)guiTexture : guiText;
        if (Input.GetMouseButtonDown(0))
            mbPressed = element != null && element.HitTest(Input.mousePosition);
        if (mManager == null || !Input.GetMouseButtonUp(0) || !mManager.takesInput || !mbPressed)
            return;
        if (element != null && element.HitTest(Input.mousePosition))
            mManager.OnSelectedEvent(this);
    }
}
