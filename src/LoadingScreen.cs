/*
 * Hides banner ads, initializes the screen and loads the home screen, then sends the Initialize
 * request once its exit animation finishes.
 */
using UnityEngine;

public class LoadingScreen : GUIItemsManager
{
    void Start()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        Init();
        _screenManager.LoadScreen("HomeScreenButton");
    }

    public override void OnExitAnimationCompleted()
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
    }
}
