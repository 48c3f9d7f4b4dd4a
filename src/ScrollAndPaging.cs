using UnityEngine;

/// <summary>
/// A screen with its own scroll camera, made from _scrollCameraPrefab when the screen starts and
/// removed when it has exited.
/// </summary>
public class ScrollAndPaging : GUIItemsManager
{
    public GameObject _scrollCameraPrefab;
    GameObject mgScrollCamera;

    public void InitScroll()
    {
        Init();
        mgScrollCamera = Instantiate(_scrollCameraPrefab) as GameObject;
    }

    public override void OnExitAnimationCompleted()
    {
        Destroy(mgScrollCamera);
    }
}
