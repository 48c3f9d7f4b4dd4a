/*
 * Wraps Unity PlayerPrefs in string and int save and read calls. In Awake it checks a stored
 * "firstTime" flag to decide whether this is the first launch, and other components read the
 * result in their Start.
 */
using UnityEngine;

public class DataSaveDevice : MonoBehaviour
{

    #region Public Variables

    public static DataSaveDevice instance;

    public int firstTime; //set it to one when game is launch across the device

    #endregion

    #region MonoBehaviours

    void Awake()
    {
        instance = this;
        // PlayerPrefs.GetInt returns 0 for a missing key, so the first launch sets firstTime to 0
        // and stores 1, and every later launch reads 1.
        if (getIntDataFromDevice("firstTime") != 1)
        {
            firstTime = 0;
            saveIntDataInDevice("firstTime", 1);
        }
        else if (getIntDataFromDevice("firstTime") == 1)
        {
            firstTime = 1;
        }
    }
    #endregion

    #region Public Functions
    public void saveDataInDevice(string key, string id)
    {
        PlayerPrefs.SetString(key, id);
    }

    public void saveIntDataInDevice(string key, int id)
    {
        PlayerPrefs.SetInt(key, id);
    }

    public int getIntDataFromDevice(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public string getStringDataFromDevice(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    #endregion
}
