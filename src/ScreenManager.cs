using UnityEngine;

/// <summary>
/// Loads screens from its prefabs by name, one at a time: the current screen exits, then the named
/// one is instantiated and enters. Its group name decides when it takes input.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public delegate void SubScreenDelegate(GUIItem item);

    public GameObject[] _screens = new GameObject[0];
    public string defaultScreen = string.Empty;
    public string groupName = string.Empty;
    public string userdata = string.Empty;
    public GUIItemsManager mcurGUIItemsManager;
    public SubScreenDelegate subScreenDelegate;

    internal bool takesInput = true;
    GameObject mgNextScreen;
    bool mbClosing;

    void Start()
    {
        SharedScreenManagerHandler.Instance.addScreenManager(this);
        if (defaultScreen != string.Empty)
            LoadScreen(defaultScreen);
    }

    /// <summary>
    /// An unknown name is reported and changes nothing. A second call while the current screen is
    /// still exiting replaces the screen that follows it.
    /// </summary>
    public void LoadScreen(string screenName)
    {
        GameObject screen = null;
        foreach (GameObject prefab in _screens)
        {
            if (prefab.name == screenName)
                screen = prefab;
        }
        if (screen == null)
        {
            Debug.Log("No screen named " + screenName);
            return;
        }
        mgNextScreen = screen;
        if (mcurGUIItemsManager == null)
            showNextScreen();
        else
            mcurGUIItemsManager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
    }

    /// <summary>
    /// The current screen exits, then the manager goes.
    /// </summary>
    public void closeScreenManager()
    {
        mbClosing = true;
        mgNextScreen = null;
        if (mcurGUIItemsManager == null)
            Destroy(gameObject);
        else
            mcurGUIItemsManager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
    }

    internal void screenExited(GUIItemsManager manager)
    {
        if (manager != mcurGUIItemsManager)
            return;
        Destroy(manager.gameObject);
        mcurGUIItemsManager = null;
        if (mbClosing)
            Destroy(gameObject);
        else if (mgNextScreen != null)
            showNextScreen();
    }

    void showNextScreen()
    {
        GameObject screen = Instantiate(mgNextScreen) as GameObject;
        mgNextScreen = null;
        mcurGUIItemsManager = screen.GetComponent<GUIItemsManager>();
        mcurGUIItemsManager._screenManager = this;
    }
}
