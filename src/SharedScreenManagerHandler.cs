using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Decides which screen managers take input: those whose group was named in the last call, and
/// any manager created since.
/// </summary>
public class SharedScreenManagerHandler : MonoBehaviour
{
    public static SharedScreenManagerHandler Instance;

    List<ScreenManager> mScreenManagers = new List<ScreenManager>();

    void Awake()
    {
        Instance = this;
    }

    public void addScreenManager(ScreenManager screenManager)
    {
        mScreenManagers.RemoveAll(manager => manager == null);
        mScreenManagers.Add(screenManager);
    }

    public void SetActiveScreenManagerGroup(string[] groupNames)
    {
        mScreenManagers.RemoveAll(manager => manager == null);
        foreach (ScreenManager manager in mScreenManagers)
        {
            manager.takesInput = System.Array.IndexOf(groupNames, manager.groupName) >= 0;
        }
    }
}
