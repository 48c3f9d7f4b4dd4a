using UnityEngine;

/// <summary>
/// An item on a screen. A tap on it (the first mouse button released over it) hands it to its
/// manager's OnSelectedEvent while that manager takes input.
/// </summary>
public class GUIItem : MonoBehaviour
{
    internal GUIItemsManager mManager;

    void Update()
    {
        if (mManager == null || !Input.GetMouseButtonUp(0) || !mManager.takesInput)
            return;
        GUIElement element = guiTexture != null ? (GUIElement)guiTexture : guiText;
        if (element != null && element.HitTest(Input.mousePosition))
            mManager.OnSelectedEvent(this);
    }
}
